/*
 * Runs an ATP pickup-and-delivery cycle for the object that carries this component. Once
 * collectATP is set and a target group is assigned, Update waits until the object is within
 * distanceToATP of the target and NBSmoothMove reports it is not walking, then starts the eat
 * animation and the Working coroutine. Working drops any charge already held in NBSomeCharge,
 * plays the collect sound, and takes one ATP cost from the shared HealthProperties pool. It then
 * parents the group's ATP child to this object. CheckCommandCenter polls until the object reaches
 * the "CommandCenter" object, which receives the cost into its capped pool. RenewVars then clears
 * the per-cycle flags.
 */
using UnityEngine;
using System.Collections;

public class NBToCollectATP : MonoBehaviour
{
	public bool collectATP;
	public GameObject atpGroupRelated;
	
	private bool initChecked;
	private NBAnimationControl nbAnimationControl;
	private bool startedEatAnimation;
	private bool startWork;
	private GameObject atpClone;
	public bool withATP;
	private NBSomeCharge nbSomeCharge;
	private HealthProperties healthProperties;
	private NBSmoothMove nbSmoothMove;
	private GameObject soundCollect;
	
	public bool canCollectATP = true;
	/// <summary>
	/// Working waits this long twice, so one cycle takes about 6 seconds: 3 before the old charge
	/// is dropped and 3 while the sound plays.
	/// </summary>
	private float secsToEat = 3;
	private float distanceToCommandCenter = 25f;
	private float distanceToATP = 5f;
	
	private LogicLevel logicLevel;
	
	void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		nbSomeCharge = gameObject.GetComponent(typeof(NBSomeCharge)) as NBSomeCharge;
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		
		soundCollect = gameObject.transform.FindChild("NB_Collect_snd").gameObject;
	}
	
	void Update(){
		// While the object is carrying ATP, is barred from collecting, or has no target, the
		// target is cleared every frame, so a new target must be assigned before another cycle can
		// start.
		if(!canCollectATP || atpGroupRelated == null || withATP){ atpGroupRelated = null; return; }
		// Clearing initChecked makes the next request reset the per-cycle flags before it does
		// anything else.
		if(!collectATP){ initChecked = false; return; }
		
		if(!initChecked){
			startedEatAnimation = false; 
			startWork = false;
			initChecked = true;
		}
		
		if(CheckIfIamOnDistanceAndStopped()){
			// The condition stays true on every frame in range, so these flags start the animation
			// and the coroutine only once per cycle.
			if(!startedEatAnimation){ if(!withATP){ nbAnimationControl.isEat = true; } startedEatAnimation = true; }
			if(!startWork){ StartCoroutine(Working()); startWork = true; }
		}
		
	}
	
	private bool CheckIfIamOnDistanceAndStopped(){
		if(!atpGroupRelated){ return false; }
		
		bool toReturn = false;
		
		float distance = Vector3.Distance(transform.position, atpGroupRelated.transform.position);
		// For example, a distance of 4.9 while stopped gives true, and 5.1, or any distance while
		// walking, gives false.
		if(distance <= distanceToATP && !nbSmoothMove.walk){ toReturn = true; }
		
		return toReturn;
	}
	
	IEnumerator Working(){
		yield return new WaitForSeconds(secsToEat);
		
		try{
			if(nbSomeCharge.someCharge != null){ DestroyImmediate(nbSomeCharge.someCharge); }
		}catch{ }
		
		soundCollect.audio.Play();
		
		yield return new WaitForSeconds(secsToEat);
		
		soundCollect.audio.Stop();
		startedEatAnimation = false;
		
		nbAnimationControl.isIdle = true;
		
		// If the pool is at 0 while a target remains, neither branch runs and collectATP stays
		// set. RenewVars then lets Update start another cycle on the next frame in range.
		if(collectATP && !withATP && atpGroupRelated != null && healthProperties.aTPCurrentPoints != 0){
			withATP = true;
			AttachATPToNanobot(atpGroupRelated);
			atpGroupRelated = null;
			
			logicLevel.dLOGIC_GAME(NBActions.recogiatp);
		}else if(collectATP && !withATP && atpGroupRelated == null){
			withATP = false;
			collectATP = false;
		}
		
		RenewVars();
	}
	
	private void AttachATPToNanobot(GameObject localATPGroup){
		if(localATPGroup == null){ return; }
		
		// For example, a pool of 2 with a cost of 5 gives -3, which the next line clamps to 0.
		healthProperties.aTPCurrentPoints -= healthProperties.oneATPCost;
		if(healthProperties.aTPCurrentPoints < 0){ healthProperties.aTPCurrentPoints = 0; }
		

		try{
			atpClone = localATPGroup.transform.FindChild("ATP_GO(Clone)").gameObject;
			if(atpClone == null){ return; }
		
			atpClone.transform.position = gameObject.transform.position;
			atpClone.transform.parent = gameObject.transform;
		
			nbSomeCharge.someCharge = atpClone;
		
			// The coroutine runs only while withATP stays true. The catch above sets it to false
			// when the lookup throws.
			StartCoroutine(CheckCommandCenter(atpClone));
		}catch{ withATP = false; }
	}
	
	IEnumerator CheckCommandCenter(GameObject atpClone){
		while(withATP){
			GameObject commandCenter = GameObject.Find("CommandCenter");
			
			CCProperties ccProperties = commandCenter.GetComponent(typeof(CCProperties)) as CCProperties;
			
			float distance = Vector3.Distance(transform.position, commandCenter.transform.position);
			
			if(distance <= distanceToCommandCenter){
				
				Destroy(atpClone);
				withATP = false;
				
				// For example, a max of 100, a current value of 98 and a cost of 5 give 103, which
				// is clamped to 100.
				ccProperties.aTPCurrentPoints += healthProperties.oneATPCost;
				if(ccProperties.aTPCurrentPoints >= ccProperties.aTPMax){ ccProperties.aTPCurrentPoints = ccProperties.aTPMax; }
				
				logicLevel.dLOGIC_GAME(NBActions.ccreceiveatp);
				
				break;
			}   
			
			// Distance to the command center is checked once a second until delivery.
			yield return new WaitForSeconds(1f);
		}
	}
	
	private void RenewVars(){
		startedEatAnimation = false;
		startWork = false;
	}
	
}
