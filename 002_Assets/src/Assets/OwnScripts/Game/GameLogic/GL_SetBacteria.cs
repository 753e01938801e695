/*
 * Spawns a bacterium enemy when its input event arrives, either directly on one of six loop paths
 * inside the cell or through a timed entry from outside. Each spawn clones a template bacterium
 * plus its own copy of a spline path and an invisible flyer; SplineController moves the flyer
 * along the path, and BACMoveSmooth makes the bacterium follow it. The outside entry chains
 * coroutines that first ride an entry path, then switch to a bacteria ball and the membrane
 * animation, and finally hand the bacterium to its loop path. Output is forwarded at once, before
 * the staged entry completes.
 */
using UnityEngine;
using System.Collections;

public class GL_SetBacteria : GameLogic {
	
	/// <summary>
	/// False spawns straight onto a loop path; true plays the outside entry first.
	/// </summary>
	public bool outOfCell;
	/// <summary>
	/// Selects fly_bac_system_1 to 6; values outside 1..6 are reset to 1 and stored back.
	/// </summary>
	public int wayLoopNumber;
	/// <summary>
	/// Given to SplineController.Duration for the loop path.
	/// </summary>
	public float loopDuration;
	/// <summary>
	/// Sets BGProperties.lifePoints and both the current and maximum energy of the bar.
	/// </summary>
	public int lifePoints;
	
	private GameObject membrana;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		membrana = GameObject.Find("CellMembranas");	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			if(!outOfCell){
				SetInCellBacteria();
			}else{
				// The coroutine runs synchronously up to its final yield, so the bacterium exists
				// before output is sent; the entry movement follows later.
				StartCoroutine(SetOutCellBacteria());
			}
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		}
		
	}
	
	private void SetInCellBacteria(){
		
		if(wayLoopNumber<1 || wayLoopNumber>6){
			wayLoopNumber = 1;	
		}
		
		GameObject goBacteria;//this var is used for both cases
		
		GameObject parentBacterias = GameObject.Find("Bacterias_1");
		GameObject parentWays = GameObject.Find("WaysBacterias");
		GameObject parentFlyers = GameObject.Find("FlyerBacterias");
		
		GameObject bacteriaInCellPrefab = GameObject.Find("Bacteria_1");
		// The flyer and path are children of the selected loop system and act as templates; they
		// are cloned below, so each bacterium gets its own moving target while the originals stay
		// in place.
		GameObject flySystemLoop = GameObject.Find("fly_bac_system_"+wayLoopNumber);
		GameObject pathWay = flySystemLoop.transform.FindChild("SplineWayBact").gameObject;
		GameObject flyer = flySystemLoop.transform.FindChild("flyer").gameObject;
	
		goBacteria = Instantiate(bacteriaInCellPrefab, flyer.transform.position, flyer.transform.rotation)as GameObject;
		if(MasterGame.LOW_MODE){
			goBacteria.AddComponent(typeof(SetLowMaterialOnInstantiated));
		}
		goBacteria.transform.parent = parentBacterias.transform;
		goBacteria.tag = "badGuyTag";
		GameObject goSndMovement = goBacteria.transform.FindChild("BacMovement_snd").gameObject;
		goSndMovement.audio.Play();
		// Layer BadGuys is applied to the whole hierarchy, while the helper path and flyer go on
		// Invisible.
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), goBacteria);

		GameObject clonePath = Instantiate(pathWay) as GameObject;
		clonePath.transform.parent = parentWays.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), clonePath);

		GameObject cloneFlyer = Instantiate(flyer) as GameObject;
		cloneFlyer.transform.parent = parentFlyers.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), cloneFlyer);

		SplineInterpolator splineInterpolator = cloneFlyer.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		splineInterpolator.enabled = true;

		SplineController splineController = cloneFlyer.GetComponent(typeof(SplineController)) as SplineController;
		// The cloned flyer travels along the cloned path; the bacterium follows the flyer through
		// BACMoveSmooth instead of being on the spline itself.
		splineController.SplineRoot = clonePath;
		splineController.Duration = loopDuration;
		splineController.enabled = true;

		BACMoveSmooth bacMoveSmooth = goBacteria.GetComponent(typeof(BACMoveSmooth)) as BACMoveSmooth;
		bacMoveSmooth.goToFollow = cloneFlyer;
		
		BGProperties bgProperties = goBacteria.GetComponent(typeof(BGProperties)) as BGProperties;
		bgProperties.lifePoints = lifePoints;
		BACEnergyBar energyBar = goBacteria.GetComponent(typeof(BACEnergyBar)) as BACEnergyBar;
		// energy equals maxEnergy, so the bar starts full.
		energyBar.energy = lifePoints;
		energyBar.maxEnergy = lifePoints;
		energyBar.enabled = true;
		
	}
	
	IEnumerator SetOutCellBacteria(){
		
		if(wayLoopNumber<1 || wayLoopNumber>6){
			wayLoopNumber = 1;	
		}
		
		// Maps the six loop numbers onto three entry points: 1 and 4 use entry 1, 2 and 5 entry 2,
		// 3 and 6 entry 3. The same number picks the membrane clip, the Bac_PathInit object and
		// the bacteria ball; for example, way 5 uses mitosis2, Bac_PathInit_2 and bacteria_ball_2.
		int flyOutRelated = 1;
		if(wayLoopNumber==1 || wayLoopNumber==4){
			flyOutRelated = 1;	
		}else if(wayLoopNumber==2 || wayLoopNumber==5){
			flyOutRelated = 2;
		}else if(wayLoopNumber==3 || wayLoopNumber==6){
			flyOutRelated = 3;
		}else{
			flyOutRelated = 1;
		}
		
		string clipEndocitocis;
		if(flyOutRelated==1){
			clipEndocitocis = "mitosis1";
		}else if(flyOutRelated==2){
			clipEndocitocis = "mitosis2";
		}else if(flyOutRelated==3){
			clipEndocitocis = "mitosis3";
		}else{
			clipEndocitocis = "mitosis1";
		}
		
		GameObject flySystemLoop = GameObject.Find("fly_bac_system_"+wayLoopNumber);
		GameObject flySystemInit = GameObject.Find("Bac_PathInit_"+flyOutRelated);
		
		GameObject flyers = flySystemInit.transform.FindChild("bac_reference_init").gameObject;
		GameObject pathsWays = flySystemInit.transform.FindChild("bac_wayinit").gameObject;
		GameObject bacteria_balls = GameObject.Find("bacteria_ball_"+flyOutRelated);
		
		// With a delay of 1 second, the entry path starts at 0 s, the membrane clip at 1 s and the
		// tail animation at 4 s.
		SetBacteriaEnter(flyers, pathsWays, clipEndocitocis, 1, flySystemLoop, bacteria_balls);
		
		yield return 1;
	}
	
	/// <summary>
	/// Builds the outside-entry bacterium and its helpers, then starts four coroutines that run
	/// side by side, all timed from this call.
	/// </summary>
	private void SetBacteriaEnter(GameObject flyer, GameObject pathWay, string clipEndocitosis, float delayEndocitosis, GameObject flySystemLoop, GameObject bacteriaBall){
		
		GameObject parentBacterias = GameObject.Find("Bacterias_1");
		GameObject parentWays = GameObject.Find("WaysBacterias");
		GameObject parentFlyers = GameObject.Find("FlyerBacterias");
		GameObject parentBallsBacterias = GameObject.Find("BallsBacterias");
		
		GameObject goBacteria;//this var is used for both cases
		GameObject bacteriaInCellPrefab = GameObject.Find("Bacteria_1");
		
		goBacteria = Instantiate(bacteriaInCellPrefab, flyer.transform.position, flyer.transform.rotation)as GameObject;
		goBacteria.transform.parent = parentBacterias.transform;
		goBacteria.tag = "badGuyTag";
		GameObject goSndMovement = goBacteria.transform.FindChild("BacMovement_snd").gameObject;
		goSndMovement.audio.Play();
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), goBacteria);

		GameObject clonePath = Instantiate(pathWay) as GameObject;
		clonePath.transform.parent = parentWays.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), clonePath);

		GameObject cloneFlyer = Instantiate(flyer) as GameObject;
		cloneFlyer.transform.parent = parentFlyers.transform;
		// The flyer and ball are cloned with renderers off; the ball is shown later, when the
		// bacterium reaches it.
		GameObjectsUtils.ActivateGORendersIncludeChildrens(cloneFlyer, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), cloneFlyer);
		SplineInterpolator splineInterpolator = cloneFlyer.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		SplineController splineController = cloneFlyer.GetComponent(typeof(SplineController)) as SplineController;

		BACMoveSmooth bacMoveSmooth = goBacteria.GetComponent(typeof(BACMoveSmooth)) as BACMoveSmooth;
		
		GameObject bacteriaBallClone = Instantiate(bacteriaBall) as GameObject;
		bacteriaBallClone.transform.parent = parentBallsBacterias.transform;
		bacteriaBallClone.name = "bacteria_ball";
		GameObjectsUtils.ActivateGORendersIncludeChildrens(bacteriaBallClone, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), bacteriaBallClone);
		
		BGProperties bgProperties = goBacteria.GetComponent(typeof(BGProperties)) as BGProperties;
		bgProperties.lifePoints = lifePoints;
		BACEnergyBar energyBar = goBacteria.GetComponent(typeof(BACEnergyBar)) as BACEnergyBar;
		energyBar.energy = lifePoints;
		energyBar.maxEnergy = lifePoints;
		energyBar.enabled = true;
		
		// Timings with delayEndocitosis 1: entry spline at 0 s, membrane clip at 1 s, ball swap at
		// 0 + 4 + 1.5 = 5.5 s, tail animation at 4 s, loop path at 8 s.
		StartCoroutine(DelayToMoveInitBac(delayEndocitosis-1, splineInterpolator, splineController, bacMoveSmooth, clonePath, cloneFlyer, bacteriaBallClone, goBacteria));
		StartCoroutine(SetEndocitosisAnimation(delayEndocitosis, clipEndocitosis));
		GameObject modelBacteria = goBacteria.transform.FindChild("model").gameObject;
		StartCoroutine(SetAnimationCola(modelBacteria, delayEndocitosis));
		StartCoroutine(DelayToMoveLoop(bacMoveSmooth, flySystemLoop));
	}
	
	/// <summary>
	/// Enables the cloned entry flyer on its path for 4 seconds. Then, 1.5 seconds after the ride
	/// ends, it reveals the ball, moves the bacterium onto it, makes the bacterium follow it, plays
	/// the transition clip and parents the ball to the bacterium before enabling
	/// BACSetPlasmaticLayer.
	/// </summary>
	IEnumerator DelayToMoveInitBac(float delayToMove, SplineInterpolator splineInterpolator, SplineController splineController, BACMoveSmooth bacMoveSmooth, GameObject clonePath, GameObject cloneFlyer, GameObject bacteriaBallClone, GameObject bacteriaClone){
		
		yield return new WaitForSeconds(delayToMove);

		splineInterpolator.enabled = true;

		splineController.SplineRoot = clonePath;
		splineController.Duration = 4;
		splineController.enabled = true;

		bacMoveSmooth.goToFollow = cloneFlyer;
		
		yield return new WaitForSeconds(splineController.Duration+1.5f);
		
		GameObjectsUtils.ActivateGORendersIncludeChildrens(bacteriaBallClone, true);
		bacMoveSmooth.goToFollow = bacteriaBallClone;
		bacteriaBallClone.animation.Play("transition");
		
		bacteriaClone.transform.position = bacteriaBallClone.transform.position;
		bacteriaClone.transform.rotation = bacteriaBallClone.transform.rotation;
		
		// After this the ball moves with the bacterium, even though BACMoveSmooth still targets
		// it.
		bacteriaBallClone.transform.parent = bacteriaClone.transform;
		
		BACSetPlasmaticLayer bacSetPlasmaticLayer = bacteriaClone.GetComponent(typeof(BACSetPlasmaticLayer)) as BACSetPlasmaticLayer;
		bacSetPlasmaticLayer.enabled = true;
		
	}
	
	/// <summary>
	/// Plays the membrane entry clip with a 0.2 s blend, then queues idle to follow it.
	/// </summary>
	IEnumerator SetEndocitosisAnimation(float delayEndocitosis, string clipEndocitosis){
		
		yield return new WaitForSeconds(delayEndocitosis);
		membrana.animation.CrossFade(clipEndocitosis, 0.2f);
		membrana.animation.CrossFadeQueued("idle", 1.0f);
		
	}
	
	/// <summary>
	/// Fades the model's animation to idle2 three seconds after the membrane clip starts.
	/// </summary>
	IEnumerator SetAnimationCola(GameObject modelBacteria, float delayEndocitosis){
		
		yield return new WaitForSeconds(delayEndocitosis+3);
		modelBacteria.animation.CrossFade("idle2", 1.0f);
	
	}
	
	/// <summary>
	/// Prepares a hidden copy of the loop system's flyer and path right away, but only sets it
	/// moving and retargets the bacterium after 8 seconds, by which time the entry sequence at 5.5
	/// s has handed the bacterium to the ball.
	/// </summary>
	IEnumerator DelayToMoveLoop(BACMoveSmooth bacMoveSmooth, GameObject flySystemLoop){
		
		GameObject parentWays = GameObject.Find("WaysBacterias");
		GameObject parentFlyers = GameObject.Find("FlyerBacterias");
		
		GameObject flyer = flySystemLoop.transform.FindChild("flyer").gameObject;
		GameObject pathWay = flySystemLoop.transform.FindChild("SplineWayBact").gameObject;
		
		GameObject clonePath = Instantiate(pathWay) as GameObject;
		clonePath.transform.parent = parentWays.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), clonePath);

		GameObject cloneFlyer = Instantiate(flyer) as GameObject;
		cloneFlyer.transform.parent = parentFlyers.transform;
		GameObjectsUtils.ActivateGORendersIncludeChildrens(cloneFlyer, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), cloneFlyer);
		SplineInterpolator splineInterpolator = cloneFlyer.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		SplineController splineController = cloneFlyer.GetComponent(typeof(SplineController)) as SplineController;
		
		yield return new WaitForSeconds(8);
		
		splineInterpolator.enabled = true;

		splineController.SplineRoot = clonePath;
		splineController.Duration = loopDuration;
		splineController.enabled = true;

		bacMoveSmooth.goToFollow = cloneFlyer;
		
	}
}
