using UnityEngine;
using System.Collections;

public class NBWaitingForHelp : MonoBehaviour {

	//Init variables
	GameObject[] nanobotsHelpers;
	private NBProperties nbProperties;
	NBAnimationControl nbAnimationControl;
	public string outputRepaired;
	LogicLevel logicLevel;
	//Minimum distance to RePairNanobot
	public float distanceToHelp = 5f;	
	
	// Use this for initialization
	void Start () {
	
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		nbProperties = gameObject.GetComponent(typeof(NBProperties)) as NBProperties;
		
		//Find Animation Control
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		if(nbAnimationControl.haveBroken)
		{
				nbAnimationControl.isBroken = true;
		}
		StartCoroutine(CheckHelp());
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	
	/// <summary>
	/// The while never repeats. Each waiting pass starts a fresh CheckHelp after one second and
	/// ends the current one, so one check runs at a time.
	/// </summary>
	IEnumerator CheckHelp(){
		while(true)
		{		
		//Access Nanobost with Tag nanobotTag
		nanobotsHelpers = GameObject.FindGameObjectsWithTag("nanobotTag");		
		
		//Find a nanobot not averiated
		foreach (GameObject nanobotsHelper in nanobotsHelpers) {
			
			NBProperties nbPropertiesHelp = nanobotsHelper.GetComponent(typeof(NBProperties)) as NBProperties;
			
			//Find a Nanobot for Repair;
			if(nbPropertiesHelp.isAveriated == false)
			{
				//Check if help is nearby
				if(NanobotRescued(nanobotsHelper.transform.position))
				{
					nbProperties.isAveriated = false;
					break;
				}
			}
		
		}
		
		//Check if helped was given
		if(nbProperties.isAveriated)
		{
			yield return new WaitForSeconds(1);
			//Wait a moment and check again
			StartCoroutine(CheckHelp());
			
		}
		else
		{
			// The component is disabled after repair, so no new check starts.
			RepairNanobot();
			//disable this component
			this.enabled = false;
		}
		
		yield break;
		}
		
	}
	
	//Check if nanoibot rescued
	private bool NanobotRescued(Vector3 liveNanobotPosition)
	{
		bool nanobotRescued = false;
		
		float distance = Vector3.Distance(this.transform.position,liveNanobotPosition);
		//Check  distance of helping
		if(distance < distanceToHelp)
		{
			nanobotRescued = true;
		}
		
		return nanobotRescued;
	}
	
	private void RepairNanobot(){
		
		//Set component tag of breken to nanobotTag and activate components
		this.gameObject.tag = "nanobotTag";
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"), this.gameObject);
		
		//Deactive broken flag 
		nbAnimationControl.isIdle = true;
		NBOnMouse nbOnMouse = this.gameObject.GetComponent(typeof(NBOnMouse)) as NBOnMouse;
		NBSelection nbSelection = this.gameObject.GetComponent(typeof(NBSelection)) as NBSelection;
		NBUbication nbUbication = this.gameObject.GetComponent(typeof(NBUbication)) as NBUbication;
		NBSmoothMove nbSmoothMove = this.gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		
		
		// Turns hover, selection, movement and NBUbication back on.
		nbOnMouse.enabled = true;
		nbSelection.enabled = true;
		nbSmoothMove.enabled = true;
		nbUbication.enabled = true;
		
		//Destroy sound
		GameObject sound = this.transform.FindChild("NB_Averiated_snd(Clone)").gameObject;
		sound.audio.Stop();
		sound.audio.enabled = false;
		DestroyImmediate(sound);
		
		//Play repaired sound
		SoundsUtils.Play("NB_Repaired_snd");
		
		GameObject smoke = this.transform.FindChild("smoke_prefab(Clone)").gameObject;
		DestroyImmediate(smoke);
		
		GameObject spark = this.transform.FindChild("spark_prefab(Clone)").gameObject;
		DestroyImmediate(spark);
		
		GameObject halo = this.transform.FindChild("halo(Clone)").gameObject;
		DestroyImmediate(halo);
		
		//Active halo in nanobot if have
		GameObjectsUtils.ActiveHaloGameObjects(this.gameObject,true);
		
		// Empty, one-space or two-space values send no logic event.
		if(outputRepaired != "" && outputRepaired != " "  && outputRepaired != "  "){
			logicLevel.dLOGIC_GAME(outputRepaired);
		}
		
	}
}
