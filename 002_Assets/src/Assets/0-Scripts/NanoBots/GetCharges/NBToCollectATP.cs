/*
 * Runs ATP pickup for a nanobot. When collectATP is set with an atpGroupRelated target and the bot
 * stands still within 5 units, it plays the eat animation and starts Working once. After 3 s, if
 * HealthProperties still has ATP, it charges oneATPCost there, reparents the group's
 * "ATP_GO(Clone)" child onto the bot and registers it as NBSomeCharge.someCharge.
 * CheckCommandCenter then adds the same amount to CCProperties once the bot comes within 25 units
 * of CommandCenter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NBToCollectATP : MonoBehaviour {

	public bool collectATP;
	
	public GameObject atpGroupRelated;
	
	public bool canCollectATP = true;

	private float secsToEat = 3.0f;
	
	private bool initChecked = false;

	private NBAnimationControl nbAnimationControl;

	private float distanceToCommandCenter = 25.0f;

	private bool startedEatAnimation;

	private bool startWork;

	private GameObject atpClone;
	
	public bool withATP;

	private NBSomeCharge nbSomeCharge;

	private float distanceToATP = 5.0f;

	private HealthProperties healthProperties;

	private NBSmoothMove nbSmoothMove;

	private GameObject soundCollect;

	private LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;

		healthProperties = GameObject.Find ("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;

		nbSomeCharge = gameObject.GetComponent(typeof (NBSomeCharge)) as NBSomeCharge;

		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;

		soundCollect = gameObject.transform.FindChild("NB_Collect_snd").gameObject;
	}

	void Update ()
	{
		// Any of these conditions clears the target, so a bot that is already carrying ATP or
		// barred from collecting drops new ATP orders.
		if (!canCollectATP || atpGroupRelated == null || withATP) 
		{
			atpGroupRelated = null;
			
			return;
		}
		
		if (!collectATP)
		{
			initChecked = false;
			
			return;
		}
		
		// Resets the one-shot flags once per collect order; initChecked goes back to false
		// whenever collectATP is off.
		if (!initChecked)
		{
			startedEatAnimation = false;
			
			startWork = false;
			
			initChecked = true;
		}
		
		if (CheckIfIamOnDistanceAndStopped ()) 
		{
			if (!startedEatAnimation)
			{
				if (!withATP)
				{
					nbAnimationControl.isEat = true;
				}
				
				startedEatAnimation = true;
			}
			if (!startWork)
			{
				StartCoroutine (Working());
				
				startWork = true;
			}
		}
	}
	
	private bool CheckIfIamOnDistanceAndStopped ()
	{
		if (!atpGroupRelated)
		{
			return false;
		}

		bool correct = false;

		var distance = Vector3.Distance (transform.position, atpGroupRelated.transform.position);
		
		// nbSmoothMove.walk being false is taken to mean the bot has stopped.
		if (distance <= distanceToATP && !nbSmoothMove.walk)
		{
			correct = true;
		}
		return  correct;
	}
	
	private IEnumerator Working ()
	{
		if (nbSomeCharge.someCharge != null) 
		{
			// Any charge already carried is destroyed before collecting, so the bot holds at most
			// one.
			DestroyImmediate(nbSomeCharge.someCharge);
		}

		soundCollect.audio.Play ();

		yield return new WaitForSeconds(secsToEat);

		soundCollect.audio.Stop ();

		startedEatAnimation = false;

		nbAnimationControl.isIdle = true;

		// With zero stock neither branch runs, so the order stays active and Working starts again
		// on the next frame the bot is in range.
		if (collectATP && !withATP && atpGroupRelated != null && healthProperties.aTPCurrentPoints != 0)
		{
			withATP = true;

			AttachATPToNanobot (atpGroupRelated);

			atpGroupRelated = null;

			logicLevel.dLOGIC_GAME ("recogiatp");
		}
		else 
		if (collectATP && !withATP && atpGroupRelated == null)
		{
			withATP = false;
			
			collectATP = false;
		}
		
		RenewVars ();
	}
	
	private void AttachATPToNanobot (GameObject localATPGroup) 
	{
		if (localATPGroup == null)
		{
			return;
		}

		// Example: with 10 points and oneATPCost 3, 7 remain; stock below the cost is clamped to
		// 0.
		healthProperties.aTPCurrentPoints = healthProperties.aTPCurrentPoints - healthProperties.oneATPCost;

		if (healthProperties.aTPCurrentPoints < 0)
		{
			healthProperties.aTPCurrentPoints = 0;
		}
		
		try 
		{
			// A missing child makes .gameObject throw, and the catch resets withATP.
			atpClone = (GameObject)localATPGroup.transform.FindChild("ATP_GO(Clone)").gameObject;
			
			if (atpClone == null) 
			{
				return;
			}
			
			atpClone.transform.position = gameObject.transform.position;
			
			// Parenting makes the clone travel with the bot.
			atpClone.transform.parent = gameObject.transform;
			
			nbSomeCharge.someCharge = atpClone;
			
			StartCoroutine (CheckCommandCenter(atpClone));
		} 
		catch 
		{
			withATP = false;
		}
	}
	
	private IEnumerator CheckCommandCenter (GameObject atpClone)
	{
		GameObject commandCenter = GameObject.Find("CommandCenter");
		
		CCProperties ccProperties = commandCenter.GetComponent(typeof(CCProperties)) as CCProperties;
		
		// Polls once per second while ATP is carried, and ends when withATP is cleared, including
		// by NBSomeCharge after the clone is destroyed.
		while (withATP)
		{
			float distance = Vector3.Distance(transform.position,commandCenter.transform.position);
			
			if (distance <= distanceToCommandCenter)
			{
				Destroy (atpClone);
				
				withATP = false;
				
				// The deposit equals the cost charged at pickup and is capped at aTPMax.
				ccProperties.aTPCurrentPoints = ccProperties.aTPCurrentPoints + healthProperties.oneATPCost;

				if (ccProperties.aTPCurrentPoints >= ccProperties.aTPMax)
				{
					ccProperties.aTPCurrentPoints = ccProperties.aTPMax;
				}

				logicLevel.dLOGIC_GAME("ccreceiveatp");

				break;  
			}
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	/// <summary>
	/// Clearing startWork lets Update start another Working while the order is still active.
	/// </summary>
	private void RenewVars ()
	{
		startedEatAnimation = false;
		
		startWork = false;
		
	}
}
