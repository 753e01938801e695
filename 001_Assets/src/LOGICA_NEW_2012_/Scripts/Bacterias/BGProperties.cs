using UnityEngine;

/// <summary>
/// Per-entity state for viruses (familyIndex 1) and bacteria (familyIndex 2). Death is handled in
/// Update once lifePoints reaches zero or below.
/// </summary>
public class BGProperties: MonoBehaviour {
	
	public string guyName ; //nombre del objeto de bg
	public int guyIndex ; //identifica a cada bg
	
	public string familyName ;
	public int familyIndex ;
	
	public GameObject wayPathRelated ; // waypoint de la entidad
	
	
	
	//propiedades personales del script
	private LogicLevel logicLevel;
	
	public int lifePoints = 15;
	public bool isAlive = true;
	
	/// <summary>
	/// Two explosion sound sources per family; soundExplotion clones one at random.
	/// </summary>
	private GameObject[]  sourceExplosionSoundsBac = new GameObject[2];
	private GameObject[]  sourceExplosionSoundsVir = new GameObject[2];
	
	
	void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		
		//proceso de elementos de sonido de explosion!! depende del tipo de objeto!! podria ser mejor un enroutine y esperar si esta disponible??
		//Virus

		//codigo propio para unity
		if(familyIndex == 2 && gameObject.tag == "badGuyTag"){
		}

		sourceExplosionSoundsBac[0] = GameObject.Find("ExplosionBac1_snd");
		sourceExplosionSoundsBac[1] = GameObject.Find("ExplosionBac2_snd");
		
		sourceExplosionSoundsVir[0] = GameObject.Find("ExplosionVir1_snd");
		sourceExplosionSoundsVir[1] = GameObject.Find("ExplosionVir2_snd");
	}
	
	void Update(){
		
		// This block runs only once, because DestroyImmediate at the end removes the object in the
		// same frame.
		if (lifePoints <= 0) {
			isAlive = false;
			
	
			// The linked waypoint is destroyed together with the entity.
			if(wayPathRelated != null)
				DestroyImmediate (wayPathRelated);
			
			// Any familyIndex other than 1 or 2 gets no explosion, event or sound, but is still
			// destroyed.
			if (familyIndex == 1) {
				// Only virus deaths are counted here.
				DeathRegister();
				GameObject v_explosion = Instantiate(Resources.Load("particles/virus_explosion")) as GameObject;
				v_explosion.transform.position = gameObject.transform.position;
				
				logicLevel.dLOGIC_GAME("viruskilled");
			}
			
			else if (familyIndex == 2) {
				
				GameObject b_explosion = Instantiate(Resources.Load("particles/bac_explosion")) as GameObject;
				b_explosion.transform.position = gameObject.transform.position;
				
				logicLevel.dLOGIC_GAME("bacteriakilled");
			}
			
			soundExplotion() ; //explototion para cada tipo de objeto
			
			// This must stay last, since the explosion and sound above read this transform's
			// position.
			DestroyImmediate(gameObject);
			
		}
	}
	
	void DeathRegister() { //se llamara a este metodo cada vez q el virus muera --> guardaremos en un array algunos datos para la explosion ke saldra en el animator
		
		//guardamos el numero de virus q se moriran en cada oleada!!(para gestionar el gasto de nanobots!!)
		//--> guardamos el id de la oleada
		OleadasVirusControll oleadaVirusControll = GameObject.Find("VirusesGO").GetComponent(typeof(OleadasVirusControll))as OleadasVirusControll;
		oleadaVirusControll.virusesKilledCurrentOleada ++ ;  
		
		
		VIROleadaIndex oleadaVirusInfo = gameObject.GetComponent(typeof(VIROleadaIndex)) as VIROleadaIndex;
		VirusKilleds virusKilleds = GameObject.Find("VirusesGO").GetComponent(typeof(VirusKilleds))as VirusKilleds;
		// oleadaIndex must be a valid index into virusTypeKilled, and every virus needs a
		// VIROleadaIndex component.
		virusKilleds.virusTypeKilled[oleadaVirusInfo.oleadaIndex]++;
		virusKilleds.virusKilled++;
	}
	
	void soundExplotion() { //sonido explotioan segun tipo
		
		if (familyIndex == 1) {
			// Random.Range with int bounds excludes the max, so the index is 0 or 1.
			GameObject v_sound = Instantiate(sourceExplosionSoundsVir[Random.Range(0,2)])as GameObject;
			v_sound.transform.position = gameObject.transform.position;
			//efecto sonoro de explotion!!
			v_sound.audio.Play();
			// The cloned sound object must carry AutoDestructSoundGO. It is enabled only after
			// Play has started.
			AutoDestructSoundGO autoDestructSound_Script = v_sound.GetComponent(typeof(AutoDestructSoundGO))as AutoDestructSoundGO;
			autoDestructSound_Script.enabled = true;
		}
		
		else if (familyIndex == 2) {
			GameObject b_sound = Instantiate(sourceExplosionSoundsBac[Random.Range(0,2)])as GameObject;
			b_sound.transform.position = gameObject.transform.position;
			//efecto sonoro de explotion!!
			b_sound.audio.Play();
			AutoDestructSoundGO autoDestructSound_Script = b_sound.GetComponent(typeof(AutoDestructSoundGO))as AutoDestructSoundGO;
			autoDestructSound_Script.enabled = true;
		}
	}
	//codigo propio para unity
	void AttachToxinas(){
		GameObject toxinasparticle = Instantiate(Resources.Load("particles/toxinas")) as GameObject;
		// Parent first, then position, so the particle follows the entity from its centre.
		toxinasparticle.transform.parent = gameObject.transform;
		toxinasparticle.transform.position = gameObject.transform.position;
	}
}
