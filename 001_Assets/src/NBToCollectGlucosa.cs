/*
 * Runs a glucose pickup-and-delivery cycle for the object that carries this component. Update
 * waits until the object is stopped within distanceToGlucosa of the assigned group, then starts
 * the eat animation and the Working coroutine once. Working drops any existing NBSomeCharge
 * charge, raises the glucose info flag and plays the collect sound. It then parents the group's
 * glucose child to this object. CheckMitocondria polls every second for a nearby
 * mitochondria-tagged object whose converter accepts glucose, and reparents the glucose under it.
 * RenewVars clears the per-cycle flags so a later request can run again.
 */
using UnityEngine;
using System.Collections;

public class NBToCollectGlucosa : MonoBehaviour
{
	public bool canCollectGlucosa = true;
	public bool collectGlucosa;
	public GameObject glucosaGroupRelated;
	
	private float secsToEat = 3;
	private float distanceToMitocondria = 25f;
	private float distanceToGlucosa = 5f;
	
	private bool initChecked;
	private Vector3 lastPosition = new Vector3();
	private NBAnimationControl nbAnimationControl;
	private Vector3 positionToWork;
	private bool startedEatAnimation;
	private bool startWork;
	private GameObject glucosaGroup;
	private GameObject glucosaClone;
	public bool withGlucosa;
	private NBSomeCharge nbSomeCharge;
	private NBSmoothMove nbSmoothMove;
	private GameObject soundCollect;
	
	private LogicLevel logicLevel;
	
	void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		nbSomeCharge = gameObject.GetComponent(typeof(NBSomeCharge)) as NBSomeCharge;
		
		soundCollect = gameObject.transform.FindChild("NB_Collect_snd").gameObject;
	}
	
	void Update(){
		
		// Carrying glucose, being barred from collecting, or having no target clears the target
		// every frame, so each new cycle needs a fresh assignment.
		if(!canCollectGlucosa || glucosaGroupRelated == null || withGlucosa){ glucosaGroupRelated = null; return; }
		if(!collectGlucosa){ initChecked = false; return; }
		
		if(!initChecked){
			startedEatAnimation = false; 
			startWork = false;
			initChecked = true;
		}
		
		if(CheckIfIamOnDistance()){
			// These flags keep the animation and the coroutine to one start per cycle while the
			// in-range condition holds across frames.
			if(!startedEatAnimation){ if(!withGlucosa){ nbAnimationControl.isEat = true; } startedEatAnimation = true; }
			if(!startWork){ StartCoroutine(Working()); startWork = true; }
		}
	}
	
	private bool CheckIfIamOnDistance(){
		if(glucosaGroupRelated == null){ return false; }
		
		bool toReturn = false;
		
		float distance = Vector3.Distance(transform.position, glucosaGroupRelated.transform.position);
		// For example, standing still 4 units away passes, while 6 units away or moving does not.
		if(distance <= distanceToGlucosa && !nbSmoothMove.walk){ toReturn = true; }
		
		return toReturn;
	}
	
	IEnumerator Working(){
		yield return new WaitForSeconds(secsToEat);
		try{
			if(nbSomeCharge.someCharge != null){ DestroyImmediate(nbSomeCharge.someCharge); }
		}catch{ }
		
		// The info label flag is raised only when nothing is carried yet.
		if(!withGlucosa){ ActivateDisplayInfo(); }
		
		soundCollect.audio.Play();
		yield return new WaitForSeconds(secsToEat);
		soundCollect.audio.Stop();
		
		startedEatAnimation = false;
		nbAnimationControl.isIdle = true;
		
		if(collectGlucosa && !withGlucosa && glucosaGroupRelated != null){
			withGlucosa = true;
			AttachGlucosaToNanobot(glucosaGroupRelated);
			glucosaGroupRelated = null;
			
			// withGlucosa is checked again because AttachGlucosaToNanobot resets it to false when
			// the group has no glucose child. The collect event therefore fires only when a
			// glucose object was actually attached.
			if(withGlucosa){ logicLevel.dLOGIC_GAME(NBActions.recogiglucosa); }
		}else if(collectGlucosa && !withGlucosa && glucosaGroupRelated == null){
			withGlucosa = false;
			collectGlucosa = false;
		}
		
		RenewVars();
	}
	
	private void AttachGlucosaToNanobot(GameObject localGlucosaGroup){
		if(localGlucosaGroup == null){ return; }
		
		Transform glucosaChild = localGlucosaGroup.transform.FindChild("Glucosa_GO(Clone)");
		// With no glucose child, the carry state is rolled back and no delivery polling starts.
		if(glucosaChild == null){ withGlucosa = false; return; }
		glucosaClone = glucosaChild.gameObject;
		glucosaClone.transform.position = gameObject.transform.position;
		glucosaClone.transform.parent = gameObject.transform;
		
		nbSomeCharge.someCharge = glucosaClone;
		
		StartCoroutine(CheckMitocondria(glucosaClone));
	}
	
	IEnumerator CheckMitocondria(GameObject glucosa){
		while(withGlucosa){
			GameObject[] allMitocondrias = GameObject.FindGameObjectsWithTag("mitocondriaTag");
			
			TransformGlucosaToATP tgToAtp;
			
			// Mitochondria are checked in the order the tag search returns them. The first one
			// that qualifies takes the glucose, and the break stops the search.
			for(int i = 0; i < allMitocondrias.Length; i++){
				
				float distance = Vector3.Distance(gameObject.transform.position, allMitocondrias[i].transform.position);
				
				tgToAtp = allMitocondrias[i].GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP;
				
				// A mitochondrion qualifies only if it is closer than 25 units, its
				// TransformGlucosaToATP is enabled, and its timesPassed is 0 or 1.
				if(distance < distanceToMitocondria && tgToAtp.enabled && tgToAtp.timesPassed < 2){
					glucosa.transform.parent = allMitocondrias[i].transform.FindChild("glucosas");
					// Renderers are switched back on for the glucose and its children so it shows
					// under its new parent.
					GameObjectsUtils.ActivateGORendersIncludeChildrens(glucosa, true);
					
					withGlucosa = false;
					
					nbSomeCharge.someCharge = null;
					
					break;	
				}
			}
			
			// The wait also follows a delivery. The loop condition, now false, is checked again
			// after one second.
			yield return new WaitForSeconds(1f);
		}
	}
	
	private void RenewVars(){
		startedEatAnimation = false;
		startWork = false;
	}
	
	private void ActivateDisplayInfo(){
		InfoLabelController iLController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		iLController.entradaGlucosa = true;
	}
	
}
