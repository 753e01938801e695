/*
 * Spawns a wave of viruses on request. Setting startAppear launches a coroutine that clones the
 * path template for each virus, places the virus just outside the path's start, and sets up its
 * movement, multiplication, wave index and life points. It then waits a random delay before the
 * next one. Each clone and its path are recorded so that setting breakInvasion can destroy them
 * all, together with this component. When the loop finishes, the wave controller on "VirusesGO" is
 * told the wave has ended.
 */
using UnityEngine;
using System.Collections;

public class AppearVirus : MonoBehaviour {

	public int quantity = 25;
	public float maxDelay = 3.0f;
	public float minDelay = 1.0f;
	public float pathDuration = 120;
	public int virLifePoints = 50; //50is = 8s
	
	public bool startAppear= false;
	
	public GameObject virus;
	public GameObject pathWay;
	public GameObject inversePathWay;
	
	
	public int oleadaIndex;
	
	private GameObject virusParent;
	private GameObject wayParents;
	
	public bool breakInvasion;
	private bool bIsInvasionBreaked;
	
	//References...
	public ArrayList virusesReferencesArray = new ArrayList();
	public ArrayList waysReferencesArray = new ArrayList();
	
	// Use this for initialization
	void Start () {
		virus = GameObject.Find("Virus_1");
		virusParent = GameObject.Find ("Viruses_1");
		
		wayParents = GameObject.Find ("WaysVirus");
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
		
		if( startAppear ){
			// The coroutine receives copies of the current field values, so changing quantity or
			// the delays afterwards does not affect a wave already running; clearing the flag
			// starts one wave per request.
			StartCoroutine( StartInvasion ( virus, pathWay, quantity, maxDelay, minDelay, pathDuration, virLifePoints, oleadaIndex ) );
			startAppear = false;
		}//end  if.
		
		
		// bIsInvasionBreaked makes the teardown run only once, even though breakInvasion stays
		// true.
		if(breakInvasion && !bIsInvasionBreaked){
			BreakInvasion();
			
			bIsInvasionBreaked = true;
		}//end if.
	}//end void Update().
	
	
	
	IEnumerator SpawnViruses()
	{	
		yield return new WaitForSeconds( maxDelay+1 );
		
		StartCoroutine ( StartInvasion ( virus, pathWay, quantity, maxDelay, minDelay, pathDuration, virLifePoints, oleadaIndex ) );		
		
	}//end IEnumerator SpawnViruses ().
	
	IEnumerator StartInvasion ( GameObject virusLocal, GameObject pathWayLocal, int quantityLocal, float maxDelayLocal, float minDelayLocal, float pathDurationLocal, int virLifePointsLocal, int indexOleadaLocal ){
		
		SplinePathInverseRelated splinePathInverseRelated = pathWayLocal.GetComponent( typeof(SplinePathInverseRelated) ) as SplinePathInverseRelated;
		
		while( quantityLocal>0 ){

			// This is checked before each spawn, so a break request stops the wave without
			// creating more viruses, and the code after the loop still runs.
			if(breakInvasion){ break; }//end  if.
			
			quantityLocal -=1;
			
			GameObject newWay = Instantiate( pathWayLocal, pathWayLocal.transform.position, pathWayLocal.transform.rotation ) as GameObject;
			
			
			GameObject sphere00 = newWay.transform.FindChild("Sphere00").gameObject;
			GameObject sphere01 = newWay.transform.FindChild("Sphere01").gameObject;
			
			
			// The virus spawns 100 units beyond Sphere00, on the side away from Sphere01: with
			// Sphere00 at (0,0,0) and Sphere01 at (10,0,0) it appears at (-100,0,0) and then
			// glides in.
			GameObject newVirus = Instantiate( virusLocal, sphere00.transform.position+((sphere00.transform.position-sphere01.transform.position).normalized*100), sphere00.transform.rotation ) as GameObject;
			
			SplineController splineController = newVirus.GetComponent(typeof(SplineController)) as SplineController;
			VIRMoveSmoothInit virMoveSmoothInit = (VIRMoveSmoothInit) newVirus.GetComponent(typeof(VIRMoveSmoothInit));
			
			
			VIRMultiply virMultiply = (VIRMultiply) newVirus.GetComponent(typeof(VIRMultiply));
			VIROleadaIndex virOleadaIndex = (VIROleadaIndex) newVirus.GetComponent(typeof(VIROleadaIndex));

			
			
			
			// VIRMoveSmoothInit moves the virus to Sphere00 and then enables the spline
			// components, so the spline fields set below must be in place before it arrives.
			virMoveSmoothInit.goToFollow = sphere00.transform.position;
			virMoveSmoothInit.firstPos = sphere00;
			
			virMoveSmoothInit.enabled = true;
			
			//APPEAR(DURATION) / VELOCIDAD
			splineController.SplineRoot = newWay;
			splineController.Duration = pathDurationLocal;
			
			splineController.multiStart = true;
			
			virMultiply.pathWayInverse = splinePathInverseRelated.wayRelated;
			
			virMultiply.appearVirusReference = this;
			
			virOleadaIndex.oleadaIndex = indexOleadaLocal;
			
			//RESISTENCIA
			BGProperties bgProperties = newVirus.GetComponent(typeof(BGProperties)) as BGProperties;
			bgProperties.lifePoints = virLifePointsLocal;
			
			//Padres Viruses
			newWay.transform.parent = wayParents.transform;
			newVirus.transform.parent = virusParent.transform;
			newVirus.tag = "badGuyTag";
			// The name uses the count left after decrementing: with quantity 25 the first virus is
			// named "virus(clone)_24" and the last "virus(clone)_0".
			newVirus.name = "virus(clone)_"+quantityLocal;
			
			GameObjectsUtils.SetGOAndChildrensToLayer( LayerMask.NameToLayer("BadGuys"), newVirus );
			
			GameObjectsUtils.SetGOAndChildrensToLayer( LayerMask.NameToLayer("Invisible"), newWay );
			
			
			virusesReferencesArray.Add(newVirus);
			waysReferencesArray.Add(newWay);
			
			//INTERVALO
			float delay = Random.Range( minDelayLocal, maxDelayLocal );
			yield return new WaitForSeconds(delay);
			
		}//end  while( quantityLocal>0 ).
		
		OleadasVirusControll tempOleada = GameObject.Find( "VirusesGO" ).GetComponent( typeof(OleadasVirusControll) ) as OleadasVirusControll;
		tempOleada.endOleada = true;

	}//end IEnumerator StartInvasion ().
	
	void BreakInvasion(){
		
		
		//DESTRUYE REFERENCIAS REALES DE LOS VIRUS.
		foreach( GameObject virus in virusesReferencesArray ){ Destroy(virus); }//end  foreach.
		
		//DESTRUYE REFERENCIAS REALES DE LOS WAYS DE VIRUS.
		foreach( GameObject way in waysReferencesArray ){ Destroy(way); }//end  foreach.
		
		//DAR ORDEN A SPAWNN VIRUS QUE SE DESTRUYA ELMISMO SCRIPT...
		Destroy(this);
	}//end  void BreakInvasion().
	
}//end public class AppearVirus.
