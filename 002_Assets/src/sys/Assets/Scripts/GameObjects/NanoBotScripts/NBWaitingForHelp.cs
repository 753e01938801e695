/*
 * Keeps a broken (isAveriated) nanobot waiting until a working one comes within distanceToHelp,
 * then restores it. Start shows the broken animation if haveBroken is set and starts CheckHelp.
 * CheckHelp scans every "nanobotTag" object once; if no rescue is found, it waits a second and
 * starts a fresh copy of itself. On rescue, RepairNanobot re-tags the object, puts it and its
 * children on the Nanobots layer, re-enables its control components, removes the attached effect
 * clones and plays the repair sound, and then this component disables itself.
 */
using UnityEngine;
using System.Collections;

public class NBWaitingForHelp : MonoBehaviour
{
	
	GameObject[] nanobotsHelpers;
	
	NBProperties nbProperties;
	
	public float distanceToHelp = 5.0f;
	
	NBAnimationControl nbAnimationControl;
	
	public string outputRepaired;
	
	LogicLevel logicLevel;
	
	
	void Start (){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		nbProperties = gameObject.GetComponent (typeof(NBProperties)) as NBProperties;
		
		nbAnimationControl = gameObject.GetComponent (typeof(NBAnimationControl)) as NBAnimationControl;
		
		if(nbAnimationControl.haveBroken){
			nbAnimationControl.isBroken = true;
		}
		
		StartCoroutine("CheckHelp");
	}
	
	
	void Update (){
		
	}
	
	
	IEnumerator CheckHelp (){
		nanobotsHelpers = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		for (int i = 0; i < nanobotsHelpers.Length; i++) {
			NBProperties nbPropertiesHelper = nanobotsHelpers[i].GetComponent(typeof(NBProperties)) as NBProperties;
			
			// A helper counts only if it is not broken itself.
			if(!nbPropertiesHelper.isAveriated){
				if(NanobotRescued(nanobotsHelpers[i].transform.position)){
					nbProperties.isAveriated = false;
					break;
				}
			}
		}
		
		if(nbProperties.isAveriated){
			yield return new WaitForSeconds (1);
			// The current coroutine ends after starting the new one, so only one check runs at a
			// time.
			StartCoroutine("CheckHelp");
		}else{
			RepairNanobot();
			enabled = false;
		}
	}
	
	
	bool NanobotRescued (Vector3 liveNanobotPosition){
		bool isRescued = false;
		
		float currentDistance = Vector3.Distance(transform.position, liveNanobotPosition);
		
		// Strictly closer than distanceToHelp (5 units).
		if(currentDistance < distanceToHelp){
			isRescued = true;
		}
		
		return isRescued;
	}
	
	
	void RepairNanobot (){
		gameObject.tag = "nanobotTag";
		
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"), gameObject);
		
		nbAnimationControl.isIdle = true;
		
		NBOnMouse nbOnMouse = gameObject.GetComponent(typeof(NBOnMouse)) as NBOnMouse;
		
		NBSelection nbSelection = gameObject.GetComponent(typeof(NBSelection)) as NBSelection;
		
		NBUbication nbUbication = gameObject.GetComponent(typeof(NBUbication)) as NBUbication;
		
		NBSmoothMove nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		
		nbOnMouse.enabled = true;
		
		nbSelection.enabled = true;
		
		nbSmoothMove.enabled = true;
		
		nbUbication.enabled = true;
		
		// Each of these clone children must exist; a missing one makes .gameObject throw and stops
		// the repair at that step.
		GameObject averiatedSound = transform.FindChild("NB_Averiated_snd(Clone)").gameObject;
		
		averiatedSound.audio.Stop();
		
		averiatedSound.audio.enabled = false;
		
		DestroyImmediate(averiatedSound);
		
		SoundsUtils.Play("NB_Repaired_snd");
		
		GameObject smokeParticle = transform.FindChild("smoke_prefab(Clone)").gameObject;
		
		DestroyImmediate(smokeParticle);
		
		GameObject sparkParticle = transform.FindChild("spark_prefab(Clone)").gameObject;
		
		DestroyImmediate(sparkParticle);
		
		GameObject haloGameObject = transform.FindChild("halo(Clone)").gameObject;
		
		DestroyImmediate(haloGameObject);
		
		GameObjectsUtils.ActiveHaloGameObjects(gameObject, true);
		
		// The output is sent to LogicLevel only when it is not empty and not one or two spaces.
		if(outputRepaired != string.Empty && outputRepaired != " " && outputRepaired != "  "){
			logicLevel.dLOGIC_GAME(outputRepaired);
		}
		
	}
}
