/*
 * Spawns a copy of the scene object "Bacteria_1" when its event arrives and sets it moving along a
 * spline, by one of two routes chosen by outOfCell. The in-cell route clones the flyer and path of
 * loop system wayLoopNumber and starts the loop at once. The out-of-cell route picks one of three
 * entry paths, then hands timing to four coroutines that drive the entry path, the membrane clip,
 * the model clip and the later switch to the loop. Start must run before HandlerEvent, since it
 * caches the LogicLevel that receives output and the membrane that plays the entry clips.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class GL_SetBacteria : GameLogic
{

	/// <summary>
	/// Selects the route: false spawns the bacteria straight onto the loop, true runs the timed
	/// entry through the membrane first.
	/// </summary>
	public bool outOfCell = false;
	/// <summary>
	/// Index N of the loop system "fly_bac_system_N"; any value outside 1 to 6 is rewritten to 1 in
	/// this field itself before use, so the change persists.
	/// </summary>
	public int wayLoopNumber = 0;
	/// <summary>
	/// Seconds per run of the loop spline, copied to SplineController.Duration on the loop flyer
	/// clone by both routes.
	/// </summary>
	public float loopDuration = 0.0f;

	/// <summary>
	/// Copied into BGProperties.lifePoints and used as both energy and maxEnergy, so each new
	/// bacteria starts with a full bar.
	/// </summary>
	public int lifePoints = 0;

	/// <summary>
	/// Cached in Start; SetEndocitosisAnimation plays its entry clips.
	/// </summary>
	GameObject membrana;

	LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

		membrana = GameObject.Find("CellMembranas");
	}

	void Update () 
	{
		
	}
	
	/// <summary>
	/// Acts only when the event matches input and this logic has not fired yet; output is sent on
	/// unless it is empty or one or two spaces, and with loop false the logic fires only once.
	/// </summary>
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && active_gl == false)
		{

			if(outOfCell == false)
			{
				SetInCellBacteria();
			}
			else
			{

				// Started as a coroutine, but all its spawn work comes before its single yield, so
				// it runs within this call.
				StartCoroutine(SetOutCellBacteria());
			}

		
			if(output != "" && output != " " && output != "  ")
			{
				logicLevel.dLOGIC_GAME(output);
			}

			if(loop == false)
			{
				active_gl = true;
			}
		}

	}

	void SetInCellBacteria()
	{

		// Example: 0 or 7 becomes 1, so the loop system "fly_bac_system_1" is used.
		if(wayLoopNumber < 1 || wayLoopNumber > 6)
		{
			wayLoopNumber = 1;
		}


		GameObject objInstan;
		GameObject refGo = GameObject.Find("Bacterias_1");
		GameObject waysBaco = GameObject.Find("WaysBacterias");
		GameObject flyerBaco = GameObject.Find("FlyerBacterias");
		GameObject bacteria = GameObject.Find("Bacteria_1");
		

		// Both templates are children of the chosen loop system; only the clones made below are
		// given movement, so the scene templates are not moved.
		GameObject ways = GameObject.Find("fly_bac_system_" + wayLoopNumber).transform.FindChild("SplineWayBact").gameObject;
		GameObject flyer = GameObject.Find("fly_bac_system_" + wayLoopNumber).transform.FindChild("flyer").gameObject;

		
		// The bacteria starts at the template flyer's position and rotation.
		objInstan =  Instantiate(bacteria,flyer.transform.position,flyer.transform.rotation) as GameObject;

		if(MasterGame.LOW_MODE)
			objInstan.AddComponent(typeof(SetLowMaterialOnInstantiated));

		// The bacteria is parented under "Bacterias_1", tagged and put with all its children on
		// the BadGuys layer, while the path and flyer clones go on the Invisible layer.
		objInstan.transform.parent = refGo.transform;
		objInstan.tag = "badGuyTag";


		GameObject model= objInstan.transform.FindChild("BacMovement_snd").gameObject;
		model.audio.Play();
		
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), objInstan);
			
		GameObject road =  Instantiate(ways) as GameObject;
		road.transform.parent = waysBaco.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), road);
			
		// The flyer clone carries the spline components; enabling them with the path clone as root
		// and loopDuration as Duration sets it moving, and BACMoveSmooth makes the bacteria follow
		// it.
		GameObject fly =  Instantiate(flyer) as GameObject;
		fly.transform.parent = flyerBaco.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), fly);
			
		SplineInterpolator bezier = (SplineInterpolator)fly.GetComponent(typeof(SplineInterpolator));
		bezier.enabled = true;
			
		SplineController ss = (SplineController)fly.GetComponent(typeof(SplineController));
		ss.SplineRoot = road;
		ss.Duration = loopDuration;
		ss.enabled = true;
			
		BACMoveSmooth bg_move = (BACMoveSmooth)objInstan.GetComponent(typeof(BACMoveSmooth));
		bg_move.goToFollow = fly;
			
		BGProperties bg_ptys = (BGProperties)objInstan.GetComponent(typeof(BGProperties));
		bg_ptys.lifePoints = lifePoints;
		
		BACEnergyBar hbar =  (BACEnergyBar)objInstan.GetComponent(typeof(BACEnergyBar));
		hbar.energy = lifePoints;
		hbar.maxEnergy  = lifePoints;
		hbar.enabled = true;
	}

	IEnumerator SetOutCellBacteria()
	{

		if(wayLoopNumber < 1 || wayLoopNumber > 6)
		{
			wayLoopNumber = 1;
		}

		int i;
		
		// Folds the six loop systems onto three entry paths: 1 and 4 use entry 1, 2 and 5 use
		// entry 2, 3 and 6 use entry 3. Example: wayLoopNumber 5 gives i = 2, so clip "mitosis2",
		// "Bac_PathInit_2" and "bacteria_ball_2", while the loop still uses "fly_bac_system_5".
		if(wayLoopNumber == 1 || wayLoopNumber == 4)
		{
			i = 1;
		}
		else if(wayLoopNumber == 2 || wayLoopNumber == 5)
		{
			i = 2;
		}
		else if(wayLoopNumber == 3 || wayLoopNumber == 6)
		{
			i= 3;
		}
		else
		{
			i = 1;
		}


		string clip = "";


		if(i == 1)
		{
			clip = "mitosis1";
		}
		else if(i == 2)
		{
			clip = "mitosis2";
		}
		else if(i == 3)
		{
			clip = "mitosis3";
		}
		else
		{
			clip = "mitosis1";
		}

		
		GameObject systemFlyObj = GameObject.Find("fly_bac_system_" + wayLoopNumber);

		GameObject bac_PathGo = GameObject.Find("Bac_PathInit_" + i);


		GameObject flyer = bac_PathGo.transform.FindChild("bac_reference_init").gameObject;
		GameObject pathWay = bac_PathGo.transform.FindChild("bac_wayinit").gameObject;


		GameObject bacteriaBall = GameObject.Find("bacteria_ball_" + i);


		// Passes 1 as the entry delay, which sets the timeline traced in SetBacteriaEnter.
		this.SetBacteriaEnter(flyer, pathWay, clip, 1, systemFlyObj, bacteriaBall);

		yield return 1;
	}

	/// <summary>
	/// Spawns the bacteria at the entry flyer, makes hidden clones of the entry path, flyer and
	/// ball, then starts four coroutines on one clock. With delayEndocitosis = 1: the entry spline
	/// starts at 0 s and runs 4 s, the membrane clip plays at 1 s, the model fades to "idle2" at 4
	/// s, the ball shows and is followed at 5.5 s, and the loop takes over at 8 s.
	/// </summary>
	void SetBacteriaEnter(GameObject flyer, GameObject pathWay, string clipEndocitosis, float delayEndocitosis, GameObject flySystemLoop, GameObject bacteriaBall)
	{
		GameObject refGo = GameObject.Find("Bacterias_1");
		GameObject waysBaco = GameObject.Find("WaysBacterias");
		GameObject flyerBaco = GameObject.Find("FlyerBacterias");
		GameObject ballsBaco = GameObject.Find("BallsBacterias");
		GameObject objInstan;
		GameObject bacteria = GameObject.Find("Bacteria_1");


		objInstan =  Instantiate(bacteria, flyer.transform.position, flyer.transform.rotation) as GameObject;
		objInstan.transform.parent = refGo.transform;
		objInstan.tag = "badGuyTag";


		GameObject model= objInstan.transform.FindChild("BacMovement_snd").gameObject;
		model.audio.Play();

		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), objInstan);


		GameObject road =  Instantiate(pathWay) as GameObject;
		road.transform.parent = waysBaco.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), road);


		// Renderers of the flyer and ball clones are turned off; DelayToMoveInitBac shows the ball
		// again.
		GameObject fly =  Instantiate(flyer) as GameObject;
		fly.transform.parent = flyerBaco.transform;
		GameObjectsUtils.ActivateGORendersIncludeChildrens(fly, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), fly);

		// Fetched but not enabled here; DelayToMoveInitBac turns them on after its delay.
		SplineInterpolator bezier = (SplineInterpolator)fly.GetComponent(typeof(SplineInterpolator));

		SplineController ss = (SplineController)fly.GetComponent(typeof(SplineController));
		BACMoveSmooth bg_move = (BACMoveSmooth)objInstan.GetComponent(typeof(BACMoveSmooth));


		GameObject bal =  Instantiate(bacteriaBall) as GameObject;
		bal.transform.parent = ballsBaco.transform;
		bal.name = "bacteria_ball";
		GameObjectsUtils.ActivateGORendersIncludeChildrens(bal, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), bal);

		
		BGProperties bg_ptys= (BGProperties)objInstan.GetComponent(typeof(BGProperties));
		bg_ptys.lifePoints = lifePoints;
		
		BACEnergyBar hbar =  (BACEnergyBar)objInstan.GetComponent(typeof(BACEnergyBar));
		hbar.energy = lifePoints;
		hbar.maxEnergy  = lifePoints;
		hbar.enabled = true;


		// Waits delayEndocitosis - 1 seconds, which is 0 for the value passed by
		// SetOutCellBacteria.
		StartCoroutine(DelayToMoveInitBac(delayEndocitosis - 1, bezier, ss, bg_move, road, fly, bal, objInstan));


		StartCoroutine(SetEndocitosisAnimation(delayEndocitosis, clipEndocitosis));

		GameObject modelGO = objInstan.transform.FindChild("model").gameObject;
		StartCoroutine(SetAnimationCola(modelGO, delayEndocitosis));

		// Its 8 s wait is counted from this call, not from the end of the entry path.
		StartCoroutine(DelayToMoveLoop(bg_move, flySystemLoop));
	}

	/// <summary>
	/// Follows the entry flyer along a fixed 4 s path, then after Duration + 1.5 = 5.5 s shows the
	/// ball, moves the bacteria onto the ball's position and rotation, and parents the ball under
	/// it, so the ball then moves with the bacteria.
	/// </summary>
	IEnumerator DelayToMoveInitBac(float delayToMove, SplineInterpolator splineInterpolator, SplineController splineController, BACMoveSmooth bacMoveSmooth, GameObject clonePath, GameObject cloneFlyer, GameObject bacteriaBallClone, GameObject bacteriaClone)
	{
		yield return new WaitForSeconds(delayToMove);

		splineInterpolator.enabled = true;

		splineController.SplineRoot = clonePath;
		splineController.Duration = 4.0f;
		splineController.enabled = true;

		bacMoveSmooth.goToFollow = cloneFlyer;

		yield return new WaitForSeconds(splineController.Duration + 1.5f);

		GameObjectsUtils.ActivateGORendersIncludeChildrens(bacteriaBallClone,true);

		bacMoveSmooth.goToFollow = bacteriaBallClone;

		bacteriaBallClone.animation.Play("transition");

		bacteriaClone.transform.position = bacteriaBallClone.transform.position;
		bacteriaClone.transform.rotation = bacteriaBallClone.transform.rotation;

		bacteriaBallClone.transform.parent = bacteriaClone.transform;

		BACSetPlasmaticLayer setPlasma =  (BACSetPlasmaticLayer)bacteriaClone.GetComponent(typeof(BACSetPlasmaticLayer));
		setPlasma.enabled = true;

		yield break;
	}

	/// <summary>
	/// Cross-fades the membrane into the entry clip over 0.2 s, then queues a return to "idle" with
	/// a 1 s fade once that clip ends.
	/// </summary>
	IEnumerator SetEndocitosisAnimation(float delayEndocitosis, string clipEndocitosis)
	{
		yield return new WaitForSeconds(delayEndocitosis);

		membrana.animation.CrossFade(clipEndocitosis, 0.2f);
		membrana.animation.CrossFadeQueued("idle", 1.0f);

		yield break;
	}

	/// <summary>
	/// Waits 3 s longer than the membrane clip before fading the bacteria's "model" child into
	/// "idle2" over 1 s.
	/// </summary>
	IEnumerator SetAnimationCola(GameObject modelBacteria, float delayEndocitosis)
	{
		yield return new WaitForSeconds(delayEndocitosis + 3.0f);
		
		modelBacteria.animation.CrossFade("idle2", 1.0f);
		
		yield break;
	}

	/// <summary>
	/// The clones are made at once, because a coroutine runs up to its first yield when started;
	/// only the switch to the loop waits 8 s.
	/// </summary>
	IEnumerator DelayToMoveLoop(BACMoveSmooth bacMoveSmooth, GameObject flySystemLoop)
	{
		GameObject waysBaco = GameObject.Find("WaysBacterias");
		GameObject flyerBaco = GameObject.Find("FlyerBacterias");

		GameObject flyer = flySystemLoop.transform.FindChild("flyer").gameObject;
		GameObject ways = flySystemLoop.transform.FindChild("SplineWayBact").gameObject;


		GameObject road =  Instantiate(ways) as GameObject;
		road.transform.parent = waysBaco.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), road);

		GameObject fly =  Instantiate(flyer) as GameObject;
		fly.transform.parent = flyerBaco.transform;
		GameObjectsUtils.ActivateGORendersIncludeChildrens(fly, false);


		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), fly);
		

		SplineInterpolator bezier = (SplineInterpolator)fly.GetComponent(typeof(SplineInterpolator));

		SplineController ss = (SplineController)fly.GetComponent(typeof(SplineController));

		// After this wait goToFollow moves from the ball to the loop flyer, whose spline starts a
		// run of loopDuration seconds.
		yield return new WaitForSeconds(8.0f);

		bezier.enabled = true;

		ss.SplineRoot = road;
		ss.Duration = this.loopDuration;
		ss.enabled = true;

		bacMoveSmooth.goToFollow = fly;


		yield break;
	}


}
