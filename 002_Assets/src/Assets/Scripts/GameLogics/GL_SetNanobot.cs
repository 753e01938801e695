using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GL que nos permitirá crear nanobots atendiendo a los parámetros puestos en él.
/// </summary>
public class GL_SetNanobot : GameLogic 
{	
	/// <summary>
	/// Type mapping used below: 1 uses family 2, 2 uses family 3, 3 uses family 1. Any other value
	/// falls back to family 2.
	/// </summary>
	public int type; //tipo de nanobot 1 - rojo, 2 - amarillo, 3 - azul
	
	/// <summary>
	/// Position 0 is handled by AppearInitNanobots. Positions 1 to 4 clone at fixed spawn points.
	/// </summary>
	public int position; //posición del nanobot atendiendo a: 0-aparición inicial, 1-nucleo, 2-rugoso, 3-golgi, 4-mitocondria
	
	public int quantity; //cantidad de nanobots a crear
	
	public bool averiated; //si el nanobot está estropeado o no
	
	public bool arrow; //si el nanobot tiene una flecha indicadora
	
	public string outputOnRepair;
	
	private AppearInitNanobots appearInitNanobots;
	
	private LogicLevel logicLevel;
	
	void Start ()
	{	
		//Conseguimos el script de LogicLevel
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	void Update ()
	{
		
	}
	
	//----------------------------------------------------------//
	
	/// <summary>
	/// Almacenamos el evento lanzado desde el Level que produce el gameLogic, tambien relanzamos un evento maquetado
	/// para los gameLogic subsecuentes si es que existen
	/// </summary>
	/// <param name='eventInput'>
	/// Event input.
	/// </param>
	//----------------------------------------------------------//
	public void HandlerEvent(string eventInput) 
	{
		// Output is sent on this same frame, before the delayed SetNanobot has created anything.
		if (eventInput == input && !active_gl)
		{
			StartCoroutine(SetNanobotDelay()); //Para atrasar la acción un frame y que podamos esperar entre nanobots
			
			if (output != string.Empty && output != " " && output != "  ") //Si el string lanzado en el evento tiene contenido..
			{
				//..invocamos el evento cuyo nombre es el string que el gameLogic tiene en su atributo.
				logicLevel.dLOGIC_GAME(output); 
			}
			
			if (!loop) 
			{	
				active_gl = true;
			}
		}
	}
	
	/// <summary>
	/// Coroutine que atrasa un frame la creación del nanobot.
	/// </summary>
	/// <returns>
	/// The nanobot delay.
	/// </returns>
	IEnumerator SetNanobotDelay() 
	{
		// Yielding a plain value such as 10 waits a single frame, not ten.
		yield return 10;
		
		SetNanobot();
	}
	
	/// <summary>
	/// Creación del nanobot atendiendo a los parámetros del editor puestos por el level.
	/// </summary>
	private void SetNanobot()
	{		
		appearInitNanobots = GameObject.Find("Nanobots").GetComponent(typeof(AppearInitNanobots)) as AppearInitNanobots;
		
		// Position 0 hands the work to AppearInitNanobots and returns. averiated and
		// outputOnRepair are not applied in that case.
		if (position == 0)
		{
			if (type == 1)
			{
				appearInitNanobots.familyIndex = 2;
			}
			else if (type == 2)
			{
				appearInitNanobots.familyIndex = 3;
			}
			else if (type == 3)
			{
				appearInitNanobots.familyIndex = 1;
			}
			else 
			{
				appearInitNanobots.familyIndex = 2;
			}
			
			appearInitNanobots.initQuantity = quantity;
			
			appearInitNanobots.withArrow = arrow;
			
			appearInitNanobots.makeNanobots = true;
			
			return;
		}
		
		GameObject NB;
		
		GameObject NBfamiliy;
		
		// This uses the same type mapping as the position-0 branch, choosing the template to clone
		// and the family object that receives the clones.
		if (type == 1)
		{	
			NB =  GameObject.Find("Nanobot_2");
			
			NBfamiliy =  GameObject.Find("Nanobots_2");
		}
		else if (type == 2)
		{	
			NB =  GameObject.Find("Nanobot_3");
			
			NBfamiliy =  GameObject.Find("Nanobots_3");
		}
		else if (type == 3)
		{	
			NB =  GameObject.Find("Nanobot_1");
			
			NBfamiliy =  GameObject.Find("Nanobots_1");
		}
		else 
		{
			NB =  GameObject.Find("Nanobot_2");
			
			NBfamiliy =  GameObject.Find("Nanobots_2");
		}
			
		GameObject NBPositions =  GameObject.Find("Position_Nanobots");
			
		// Spawn points are indexed by position - 1, so position must be 1 to 4 here. Any other
		// value indexes outside this array.
		Vector3[] cloneDefinitePositions = new Vector3[4];
			
		cloneDefinitePositions[0] = NBPositions.transform.FindChild("pos_nb_1").position;
			
		cloneDefinitePositions[1] = NBPositions.transform.FindChild("pos_nb_2").position;
			
		cloneDefinitePositions[2] = NBPositions.transform.FindChild("pos_nb_3").position;
			
		cloneDefinitePositions[3] = NBPositions.transform.FindChild("pos_nb_4").position;
		
		// A quantity of 0 or less creates nothing. All clones from one call spawn on the same
		// point.
		for (int i = 0; i < quantity; i++)
		{
						
			GameObject nanobot = Instantiate(
							NB,
							cloneDefinitePositions[position - 1],
							NB.transform.rotation) as GameObject;
				
				
				
			NBProperties NBPro = nanobot.GetComponent(typeof(NBProperties)) as NBProperties;
				

			// Numbering comes from the family's child count before the clone is attached. For
			// example, a family with 3 children names the new clone Nanobot_2(Clone)_4.
			int co = NBfamiliy.transform.childCount + 1;
			nanobot.name = NB.name + "(Clone)_" + co;
			nanobot.transform.parent = NBfamiliy.transform;
			nanobot.tag = "nanobotTag";
				
			NBPro = nanobot.GetComponent(typeof(NBProperties)) as NBProperties;
				
			NBPro.isAveriated = averiated;
				
			if (position == 1)
			{
				NBPro.initCellPositionName = "nucleo";
			}
			else if (position == 2)
			{
				NBPro.initCellPositionName = "rugoso";
			}
			else if (position == 3)
			{
				NBPro.initCellPositionName = "golgi";
			}
			else if (position == 4)
			{
				NBPro.initCellPositionName = "mitocondria";
			}
				
			// Order matters here. SetAveriatedCondition puts the clone on the Navigation layer,
			// and the Nanobots layer is applied only to working clones, so a damaged one keeps
			// Navigation.
			if (averiated) SetAveriatedCondition(nanobot);
					
					
			if (arrow) SetHelper3D(nanobot);
			
			if (!averiated)	GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"), nanobot);

		}
	}
		
	/// <summary>
	/// Affectar el script de selccionamiento, coloreado y cambio de posición de los nanobots convirtiéndolos en nanobots estropeados
	/// que sólo pueden destruirse al hacer doble click (al ser seleccionados).
	/// </summary>
	/// <param name='averiatedNanobot'>
	/// Averiated nanobot.
	/// </param>
	private void SetAveriatedCondition(GameObject averiatedNanobot)
	{
		// Disabling these four components takes the clone out of mouse handling, selection and
		// movement. The new tag keeps it out of nanobotTag lookups.
		NBOnMouse nbOnMouse = averiatedNanobot.GetComponent(typeof(NBOnMouse)) as NBOnMouse;
			
		NBSelection nbSelect = averiatedNanobot.GetComponent(typeof(NBSelection)) as NBSelection;
			
		NBUbication nbUbication = averiatedNanobot.GetComponent(typeof(NBUbication)) as NBUbication;
			
		NBSmoothMove nbSmoothMove = averiatedNanobot.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
			
		nbOnMouse.enabled = false;
			
		nbSelect.enabled = false;
			
		nbUbication.enabled = false;
			
		nbSmoothMove.enabled = false;
			
		averiatedNanobot.tag = "nanobotAveriatedTag";
			
		// NB_Averiated_snd must exist in the scene as a template. Each damaged clone gets its own
		// playing copy, parented so it follows the clone.
		GameObject NB_Averiated_snd_ob = GameObject.Find("NB_Averiated_snd");
			
		GameObject NB_Averiated_snd = Instantiate(
							NB_Averiated_snd_ob,
							averiatedNanobot.transform.position,
							averiatedNanobot.transform.rotation) as GameObject;
			
		NB_Averiated_snd.transform.parent = averiatedNanobot.transform;
		
		NB_Averiated_snd.audio.Play();
			
			
			
		// The smoke, spark and halo effects are loaded from Resources on every call and parented
		// to the clone.
		GameObject smokePart = Instantiate(
							Resources.Load("particles/smoke_prefab"),
							averiatedNanobot.transform.position,
							averiatedNanobot.transform.rotation) as GameObject;
			
		smokePart.transform.parent = averiatedNanobot.transform;
			
		GameObject sparkPart = Instantiate(
							Resources.Load("particles/spark_prefab"),
							averiatedNanobot.transform.position,
							averiatedNanobot.transform.rotation) as GameObject;
			
		sparkPart.transform.parent = averiatedNanobot.transform;
			
		GameObject halo = Instantiate(
							Resources.Load("halo_green"),
							averiatedNanobot.transform.position,
							averiatedNanobot.transform.rotation) as GameObject;
			
		halo.transform.parent = averiatedNanobot.transform;
			
		halo.name = "halo(Clone)";
		
		halo.AddComponent(typeof(NBFlickerHalo));
			
		GameObjectsUtils.ActiveHaloGameObjects(averiatedNanobot, true);
			
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Navigation"), averiatedNanobot);
		
		NBWaitingForHelp nbWaitingForHelp = (NBWaitingForHelp) averiatedNanobot.AddComponent(typeof(NBWaitingForHelp));
		// A blank outputOnRepair (empty, one or two spaces) leaves outputRepaired at whatever
		// NBWaitingForHelp starts with.
		if (outputOnRepair != string.Empty && outputOnRepair != " " && outputOnRepair != "  ") //Si el string lanzado en el evento tiene contenido..
		{
			//..indicamos el evento que se lanzará cuando el nanobot sea reparado.
			nbWaitingForHelp.outputRepaired = outputOnRepair; 
		}
	}
		
	/// <summary>
	/// Creación de el Helper que señala la flecha hacia abajo en el nanobot estropeado
	/// </summary>
	/// <param name='cloneNanobot'>
	/// Clone nanobot.
	/// </param>
	private void SetHelper(GameObject cloneNanobot)
	{
		// GUIHArrowDown must exist in the scene. It is cloned and parented to the nanobot, and
		// ArrowGUIH is enabled only on the copy.
		GameObject helper = GameObject.Find("GUIHArrowDown");
		ArrowGUIH helperScript;
			
		GameObject helperInst = Instantiate(
							helper,
							cloneNanobot.transform.position,
							cloneNanobot.transform.rotation) as GameObject;
		helperInst.name = "GUIHArrowDown(Clone)";
		helperInst.tag = "arrowDownTag";
			
		helperInst.transform.parent = cloneNanobot.transform;
			
		helperScript = helperInst.GetComponent(typeof(ArrowGUIH)) as ArrowGUIH;
		helperScript.enabled = true;
	}
		
	/// <summary>
	/// Creación de el Helper que señala con una flecha 3D el nanobot
	/// </summary>
	/// <param name='cloneNanobot'>
	/// Clone nanobot.
	/// </param>
	private void SetHelper3D(GameObject cloneNanobot)
	{
		// GUIHArrow3D must exist in the scene. It is cloned and parented to the nanobot, and
		// Arrow3DGUIH is enabled only on the copy.
		GameObject helper = GameObject.Find("GUIHArrow3D");
		Arrow3DGUIH helperScript;
			
		GameObject helperInst = Instantiate(
							helper,
							cloneNanobot.transform.position,
							cloneNanobot.transform.rotation) as GameObject;
		helperInst.name = "GUIHArrow3D(Clone)";
		helperInst.tag = "arrow3DTag";
			
		helperInst.transform.parent = cloneNanobot.transform;
			
		helperScript = helperInst.GetComponent(typeof(Arrow3DGUIH)) as Arrow3DGUIH;
		helperScript.enabled = true;
	}
	
	
}
