/*
 * Turns right-clicks into move orders for the selected nanobots and relays work orders to them. A
 * click is raycast from the main camera; the hit point picks the nearest AirNode, which is handed
 * to DijkstraAirSelbevel as a path goal, and the NBAirMove each selected nanobot follows receives
 * that node, a goal position and the retrieved flag that starts its search. Clicks on the command
 * center collider are redirected to a spot near its closest anchor point. The Call* methods set
 * task components on selected nanobots of a given family, and each frame the click mask gains the
 * Moleculas layer while visor 3 is selected.
 */
using System;
using UnityEngine;
using System.Collections;

public class MoveNanobots  : MonoBehaviour {
	
	//-----COMMON COMPONENTS-----//
	//-------------------//

	GameObject[] cloneNanobotsGroup;
	/// <summary>
	/// Mask for the right-click ray; Start sets it and CheckVisorToSwitchLayerMask rebuilds it when
	/// the visor changes.
	/// </summary>
	LayerMask layerMask;
	DijkstraAirSelbevel dijkstraAirSelbevel;
	public bool dijkstraClickCalculed;
	GameObject commandCenterCollider;
	/// <summary>
	/// Children of commandcenter_points in child order; SetCommandCenterPosition reads indices 0 to
	/// 2, so at least three are needed.
	/// </summary>
	GameObject[] commandCenterPoints;
	VisorControl visorControl;
	/// <summary>
	/// Last visor whose mask was applied; it starts at 0, so the mask is rebuilt only when the
	/// selection changes.
	/// </summary>
	int currentVisor;
	LogicLevel logicLevel;
    Camera mainCamera;
	
	
	//-----LOCAL COMPONENTS-----//
	//-------------------//
	
	LayerMask maskExceptions;
	
	
	
	//-----CLASS METHODS-----//
	//-------------------//
	
	// Use this for initialization
	void Start () {
		// These scene objects are found by name once; if one is missing, Find returns null and the
		// later accesses on it throw.
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		dijkstraAirSelbevel = GameObject.Find("PathFinding").GetComponent(typeof(DijkstraAirSelbevel)) as DijkstraAirSelbevel;
		
		cloneNanobotsGroup = null;
		
		// Each term shifts 1 by a layer index and the ORs join them, so the ray can hit any of
		// these six layers.
		layerMask = (1 << LayerMask.NameToLayer("Navigation") | 
				   1 << LayerMask.NameToLayer("ATPGroup") |
				   1 << LayerMask.NameToLayer("GlucosaGroup") |
				   1 << LayerMask.NameToLayer("Membrana") |
				   1 << LayerMask.NameToLayer("BadGuys") |
				   1 << LayerMask.NameToLayer("CommandCenter"));
		
		maskExceptions = (1 << LayerMask.NameToLayer("BadGuys") |
				   1 << LayerMask.NameToLayer("CommandCenter") |
				   1 << LayerMask.NameToLayer("OrganelleDamaged"));
		
		
		//Command center collider
		commandCenterCollider = GameObject.Find("commandcenter_collider");
		
		//Command center points
		GameObject localCcPoints = GameObject.Find("commandcenter_points");
		// Sized from the child count so the loop below copies every child once.
		commandCenterPoints = new GameObject[localCcPoints.transform.childCount];

        for (int i = 0; i < commandCenterPoints.Length; i++)
        {
			commandCenterPoints[i] = localCcPoints.transform.GetChild(i).gameObject;
        }
		
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;

        // Cached once; the click ray and the marker's screen position both use this camera.
        mainCamera = Camera.mainCamera;
            


	}
	
	
	// Update is called once per frame
	void Update () {
		// Button 1 is the right mouse button; one order is issued per press, not per held frame.
		if (Input.GetMouseButtonDown(1))
		{
			CheckNodeOnClick();
		}
		
		// Runs every frame, independent of clicks.
		CheckVisorToSwitchLayerMask();
	}
	
	
	public void CheckNodeOnClick(){
        
		
		Ray raySelection = mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitSelection = new RaycastHit();
		// Unlimited length; only the first hit on the masked layers is used.
		if (Physics.Raycast(raySelection, out hitSelection, Mathf.Infinity, layerMask))
		{
			if (hitSelection.collider != null){
				SearchAndAirMoveNanobots(hitSelection,raySelection);
			}			
		}
		
	}
	
	/// <summary>
	/// Normal move order: besides the shared path setup it cancels recycling, spawns the animated
	/// marker, plays a sound and reports "movenanobots" to LogicLevel.
	/// </summary>
	public void SearchAndAirMoveNanobots(RaycastHit mouseHit,Ray mouseRay)
	{
		//Raycast For NavNode
		LayerMask layerMask = (1 << LayerMask.NameToLayer("Navigation"));
		// The node is searched on the Navigation layer only, at the clicked point; its id becomes
		// the path goal.
		AirNode localNode = GameObjectsUtilsOnGame.RetrieveAirNode(mouseHit.point,layerMask);
		
		// Call PathFinding to calc the path
		cloneNanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		// One path request is made for the whole group before the per-bot loop.
		CallPathFindingToCalc(localNode.id,cloneNanobotsGroup);
		
		//para action
		bool paraAction = false;
		
		//Seek the NB Group selected
		NBSelection nanoBotSelectParameter;

		//Air Move
		NBAirMove airMoveToFollow;
		NBSmoothMove smoothMove;
		NBAttack nBAttack;
		NBProperties nBProperties;
		NBRecycle nBRecycle;
		NBGroupSystem nBGroupSystem;
		
		ArrayList nanoBotsToSetTarget = new ArrayList();
		// GET NUMER OF NB SELECTED
		int numberOfNbSelected = 0;
		// First pass only counts selected nanobots; the count chooses how the goal position is
		// picked.
		for (int i = 0; i< cloneNanobotsGroup.Length; i++)
		{
			nanoBotSelectParameter = cloneNanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nanoBotSelectParameter.nanoBotSelected)
			{
				numberOfNbSelected++;
			}
		}
		
		Vector3 vectorToTarget = new Vector3();
		
		for (int i = 0; i< cloneNanobotsGroup.Length; i++)
		{
			nanoBotSelectParameter = cloneNanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nanoBotSelectParameter.nanoBotSelected)
			{
				
				smoothMove = cloneNanobotsGroup[i].GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
				// The order goes to the object each nanobot follows through smoothMove.goToFollow,
				// not to the nanobot itself.
				airMoveToFollow = smoothMove.goToFollow.GetComponent(typeof(NBAirMove)) as NBAirMove;
				
				airMoveToFollow.finalNode = localNode;
				
				// Command-center hits use a point near the closest anchor; any other hit uses a
				// point from InsideUnitCircleOnPlane around the hit.
				if (mouseHit.collider.gameObject == commandCenterCollider)
				{
					airMoveToFollow.finalPosition = SetCommandCenterPosition(mouseHit.point);
				}
				else if (numberOfNbSelected == 1)
				{
					airMoveToFollow.finalPosition =  GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit,0,1);
				}
				else
				{
					airMoveToFollow.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit,0,1);
				}
				// Ends any following and requests a new search; NBAirMove.Update clears
				// stopCheckRay again when it starts that search.
				airMoveToFollow.stopCheckRay = true;
				airMoveToFollow.retrieved = true;
				airMoveToFollow.follow = false;
				// Every selected bot writes the same raw hit point, which later places the marker.
				vectorToTarget = mouseHit.point;
				
				
				nBProperties = cloneNanobotsGroup[i].GetComponent(typeof(NBProperties)) as NBProperties;
				// Family 3 nanobots stop attacking so the move order takes over.
				if (nBProperties.nanofamilyIndex == 3)
				{	
					nBAttack = cloneNanobotsGroup[i].GetComponent(typeof(NBAttack)) as NBAttack;
					nBAttack.canAttack = false;
				}
				
				nBRecycle = cloneNanobotsGroup[i].GetComponent(typeof(NBRecycle)) as NBRecycle;
				// A plain move cancels recycling; the recycle overload leaves NBRecycle untouched.
				nBRecycle.recycleNanobot = false;
				
				nBGroupSystem = cloneNanobotsGroup[i].GetComponent(typeof(NBGroupSystem)) as NBGroupSystem;
				// Hands the click to NBGroupSystem with its clicked flag.
				nBGroupSystem.mouseHit = mouseHit;
				nBGroupSystem.mouseRay = mouseRay;
				
				nBGroupSystem.clicked = true;
					
				paraAction = true;
				//Added for target object
				nanoBotsToSetTarget.Add(cloneNanobotsGroup[i]);
				
			}
		}
		
		// Sound, marker and logic event fire only when at least one nanobot took the order.
		if (paraAction)
		{

			// Integer Range(0,2) yields 0 or 1, so fx_moveNanobot needs at least two entries.
			SoundsFXUtil.fx_moveNanobot[UnityEngine.Random.Range(0,2)].audio.Play();
			//Local method

			SetTargetAnimated(vectorToTarget);
			
			logicLevel.dLOGIC_GAME("movenanobots");
			
		}
	}
	
	/// <summary>
	/// Recycle order: same setup, but a multi-bot selection passes 2 instead of 0 to
	/// InsideUnitCircleOnPlane, NBRecycle is left alone, no marker is spawned and "gotorecycle" is
	/// reported. The bool argument is not read.
	/// </summary>
	public void SearchAndAirMoveNanobots(RaycastHit mouseHit,Ray rayLocal, bool recycle)
	{
		//Raycast For NavNode
		LayerMask layerMask = (1 << LayerMask.NameToLayer("Navigation"));
		AirNode localNode = GameObjectsUtilsOnGame.RetrieveAirNode(mouseHit.point,layerMask);
		
		// Call PathFinding to calc the path
		cloneNanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		CallPathFindingToCalc(localNode.id,cloneNanobotsGroup);
		
		//para action
		bool paraAction = false;
		
		//Seek the NB Group selected
		NBSelection nanoBotSelectParameter;

		//Air Move
		NBAirMove airMoveToFollow;
		NBSmoothMove smoothMove;
		NBAttack nBAttack;
		NBProperties nBProperties;
		NBGroupSystem nBGroupSystem;

		ArrayList nanoBotsToSetTarget = new ArrayList();
		// GET NUMER OF NB SELECTED
		int numberOfNbSelected = 0;
		for (int i = 0; i< cloneNanobotsGroup.Length; i++)
		{
			nanoBotSelectParameter = cloneNanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nanoBotSelectParameter.nanoBotSelected)
			{
				numberOfNbSelected++;
			}
		}
		
		
		for (int i = 0; i< cloneNanobotsGroup.Length; i++)
		{
			nanoBotSelectParameter = cloneNanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nanoBotSelectParameter.nanoBotSelected)
			{
				smoothMove = cloneNanobotsGroup[i].GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
				airMoveToFollow = smoothMove.goToFollow.GetComponent(typeof(NBAirMove)) as NBAirMove;
				
				airMoveToFollow.finalNode = localNode;
				if (mouseHit.collider.gameObject == commandCenterCollider)
				{
					airMoveToFollow.finalPosition = SetCommandCenterPosition(mouseHit.point);
				}
				else if (numberOfNbSelected == 1)
				{
					airMoveToFollow.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit,0,1);				
				}
				else
				{
					airMoveToFollow.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit,2,1);
				}
				
				airMoveToFollow.stopCheckRay = true;
				airMoveToFollow.retrieved = true;
				airMoveToFollow.follow = false;
				
				nBProperties = cloneNanobotsGroup[i].GetComponent(typeof(NBProperties)) as NBProperties;
				if (nBProperties.nanofamilyIndex == 3)
				{	
					nBAttack = cloneNanobotsGroup[i].GetComponent(typeof(NBAttack)) as NBAttack;
					nBAttack.canAttack = false;
				}
				
				nBGroupSystem = cloneNanobotsGroup[i].GetComponent(typeof(NBGroupSystem)) as NBGroupSystem;
				nBGroupSystem.mouseHit = mouseHit;
				nBGroupSystem.mouseRay = rayLocal;
				
				nBGroupSystem.clicked = true;
					
				paraAction = true;
				//Added for target object
				nanoBotsToSetTarget.Add(cloneNanobotsGroup[i]);
				
			}
		}
		
		if (paraAction)
		{

			SoundsFXUtil.fx_moveNanobot[UnityEngine.Random.Range(0,2)].audio.Play();
			logicLevel.dLOGIC_GAME("gotorecycle");
		}
	}	
	
	/// <summary>
	/// If any nanobot in the array is selected, sets the goal node and the calculateAPath flag
	/// once; break keeps it to a single request per order.
	/// </summary>
	private void CallPathFindingToCalc(int nodeObjetive,GameObject[] nanobotsLocal)
	{
		//Seek the NB Group selected
		NBSelection nanoBotSelectParameter;
		
		for (int i = 0; i< cloneNanobotsGroup.Length; i++)
		{
			nanoBotSelectParameter = nanobotsLocal[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nanoBotSelectParameter.nanoBotSelected)
			{
				dijkstraAirSelbevel.nodeToCalculate = nodeObjetive;
				dijkstraAirSelbevel.calculateAPath = true;	
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Clones the scene object TargetSprite_anim at the point and gives the copy its screen
	/// coordinates.
	/// </summary>
	private void SetTargetAnimated(Vector3 targetPosition)
	{
		GameObject targetObjLocal = GameObject.Find("TargetSprite_anim");
		
		GameObject targetSpriteClone = GameObject.Instantiate(targetObjLocal, targetPosition, targetObjLocal.transform.rotation) as GameObject;
		
		TargetSpriteAnimated newTargetClass = targetSpriteClone.GetComponent(typeof(TargetSpriteAnimated)) as TargetSpriteAnimated;
		
		Vector3 cameraPositionOnScreen = mainCamera.WorldToScreenPoint(targetPosition);
		
		newTargetClass.posLeft = cameraPositionOnScreen.x;
		// WorldToScreenPoint counts y up from the bottom, so this turns it into a distance from
		// the top: height 600 and y 100 give 500.
		newTargetClass.posTop = mainCamera.pixelHeight-cameraPositionOnScreen.y;
		
		//Play the animation
		newTargetClass.enabled = true;
	}
	
	/// <summary>
	/// Places a marker parented to the clicked object and links it to the given nanobots. A hit
	/// from the mouse ray on the exception layers replaces parentTarget; for the command center,
	/// bad guys and damaged organelles no marker is made and each nanobot's targetRelated is
	/// cleared.
	/// </summary>
	private void SetTargetSprite(Vector3 targetPosition,ArrayList nanobotsToTarget,GameObject parentTarget)
	{
		int i = 0;
		NBProperties nbProperties;
		
		//Masked for exceptions
		Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, maskExceptions))
		{
			if (hit.collider != null){
				parentTarget = hit.collider.gameObject;				
			}			
		}
		
		//CommandCenter collider => No create the target
		if (parentTarget == commandCenterCollider ||
			parentTarget.transform.parent.gameObject.tag == "badGuyTag" ||
			parentTarget.transform.parent.gameObject.tag == "organelleDamagedTag"
		   ){
			foreach (GameObject nanobotRelated in nanobotsToTarget)
			{
			 	nbProperties = nanobotRelated.GetComponent(typeof(NBProperties)) as NBProperties;
				nbProperties.targetRelated = null;
				i++;
			}
			return;
		}
		
		GameObject targetObj2 = GameObject.Find("TargetNBSprite");
		
		GameObject targetSpriteClone = GameObject.Instantiate(targetObj2, targetPosition, targetObj2.transform.rotation) as GameObject;
		
		TargetSpriteNanobots newTargetClass = targetSpriteClone.GetComponent(typeof(TargetSpriteNanobots)) as TargetSpriteNanobots;
		
		newTargetClass.onScreen = true;
		
		// Parented to the clicked object so the marker moves with it.
		targetSpriteClone.transform.parent = parentTarget.transform;
		
		newTargetClass.nanobotsRelateds = new GameObject[nanobotsToTarget.Count];
		
		foreach (GameObject nanobotRelated in nanobotsToTarget)
		{
		    newTargetClass.nanobotsRelateds[i] = nanobotRelated;
			
			nbProperties = nanobotRelated.GetComponent(typeof(NBProperties)) as NBProperties;
			nbProperties.targetRelated = targetSpriteClone;
			
			i++;
		}
	}
	
	/// <summary>
	/// Picks the anchor nearest the hit; with distances 3, 5 and 1 the third anchor wins, and a tie
	/// keeps the earlier one. The result is then passed to InsideUnitCircleOnPlane with the plane
	/// through anchors 0 to 2 and the value 2.
	/// </summary>
	private Vector3 SetCommandCenterPosition(Vector3 colliderPosition)
	{
		
		float minDistance = Mathf.Infinity;
		
		Vector3 minVector = new Vector3();
		
		for (int i = 0; i < commandCenterPoints.Length; i++)
		{
			if (Vector3.Distance(colliderPosition,commandCenterPoints[i].transform.position) < minDistance)
			{
				minDistance = Vector3.Distance(colliderPosition,commandCenterPoints[i].transform.position);
				minVector  = commandCenterPoints[i].transform.position;
			}
		}
		
		// now get the best point inside an unit circle on a plane
		minVector = GameObjectsUtils.InsideUnitCircleOnPlane(minVector,commandCenterPoints[0].transform.position
																		,commandCenterPoints[1].transform.position
																		,commandCenterPoints[2].transform.position
																		,2);
		
		// Draws a green line from the click to the chosen point.
		DebugUtils.DebugLineDraw(colliderPosition, minVector, Color.green);
		
		return minVector;
		
	}
	
	/// <summary>
	/// Returns at once when toWork is false; otherwise selected family 2 nanobots get collectATP
	/// set and the ATP group stored.
	/// </summary>
	public void CallNanoBotsSelectedsToCollectATP(bool toWork, GameObject atpGroupRelated)
	{
		if (!toWork)
		{
			return;
		}
		
		GameObject[] nanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		//Checar que este seleccionado
		NBProperties nBProperties;
		NBSelection nBSelection;
		
		NBToCollectATP nBToCollectATP;
		
		for (int i = 0; i< nanobotsGroup.Length; i++)
		{
			nBSelection = nanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nBSelection.nanoBotSelected)
			{
				nBProperties = nanobotsGroup[i].GetComponent(typeof(NBProperties)) as NBProperties;
				
				if (nBProperties.nanofamilyIndex == 2)
				{
					nBToCollectATP = nanobotsGroup[i].GetComponent(typeof(NBToCollectATP)) as NBToCollectATP;

					if (toWork)
					{
						nBToCollectATP.collectATP = true;
						nBToCollectATP.atpGroupRelated = atpGroupRelated;
					}
					else
					{
						nBToCollectATP.collectATP = false;	
						nBToCollectATP.atpGroupRelated = atpGroupRelated;
					}
				}	
					
			}
			
		}
	}
	
	/// <summary>
	/// Same pattern as the ATP order, for glucose groups and family 2 nanobots.
	/// </summary>
	public void CallNanoBotsSelectedsToCollectGlucosa(bool toWork, GameObject glucosaGroupLocal)
	{
		if (!toWork)
		{
			return;
		}
		
		GameObject[] nanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		//Checar que este seleccionado
		NBProperties nBProperties;
		NBSelection nBSelection;
		
		NBToCollectGlucosa nBToCollectGlucosa;
		
		for (int i = 0; i< nanobotsGroup.Length; i++)
		{
			nBSelection = nanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nBSelection.nanoBotSelected)
			{
				nBProperties = nanobotsGroup[i].GetComponent(typeof(NBProperties)) as NBProperties;
				
				if (nBProperties.nanofamilyIndex == 2)
				{
					nBToCollectGlucosa = nanobotsGroup[i].GetComponent(typeof(NBToCollectGlucosa)) as NBToCollectGlucosa;

					if (toWork)
					{
						nBToCollectGlucosa.collectGlucosa = true;
						nBToCollectGlucosa.glucosaGroupRelated = glucosaGroupLocal;
					}
					else
					{
						nBToCollectGlucosa.collectGlucosa = false;	
						nBToCollectGlucosa.glucosaGroupRelated = glucosaGroupLocal;
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// true points each selected nanobot's followed mover and its NBAttack at the enemy; false
	/// clears both and disables attacking. NBAirMove starts following the target when its current
	/// search ends.
	/// </summary>
	public void CallNanobotsToAttack(bool toAttack, GameObject localCurrentEnemie)
	{
		GameObject[] nanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
			
        // Checar que este seleccionado
        NBSelection nBSelection;
        NBAirMove nBAirMove;
        NBSmoothMove nBSmoothMove;
        NBAttack nBAttack;

        for (int i = 0; i < nanobotsGroup.Length; i++)
        {
            nBSelection = nanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;

            if (nBSelection.nanoBotSelected)
            {
			    nBSmoothMove = nanobotsGroup[i].GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
			    nBAirMove = nBSmoothMove.goToFollow.GetComponent(typeof(NBAirMove)) as NBAirMove;

				nBAttack = nanobotsGroup[i].GetComponent(typeof(NBAttack)) as NBAttack;
				
				
				if (toAttack)
				{
					// An exception in these assignments is ignored, and the loop goes on to the
					// next nanobot.
					try{
						nBAirMove.dynamicTarget = localCurrentEnemie;

						nBAttack.myCurrentEnemie = localCurrentEnemie;
					}
					catch{
					}
				}
				else
				{
					try{
						nBAirMove.dynamicTarget = null;
						
						nBAttack.canAttack = false;
					
						nBAttack.myCurrentEnemie = null;
					}
					catch{
					}
				}
            }

        }
    }
	
	/// <summary>
	/// Gives selected family 1 nanobots the damaged organelle to repair; returns at once when
	/// toWork is false.
	/// </summary>
	public void CallNanobotsToRepair(bool toWork,GameObject localOrgDamaged)
	{
		if (!toWork)
		{
			return;
		}
		
		GameObject[] nanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		//Checar que este seleccionado
		NBProperties nBProperties;
		NBSelection nBSelection;
		
		NBRepairOrganelle nbRepairOrganelle;
		
		for (int i = 0; i< nanobotsGroup.Length; i++)
		{
			nBSelection = nanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nBSelection.nanoBotSelected)
			{
				nBProperties = nanobotsGroup[i].GetComponent(typeof(NBProperties)) as NBProperties;
				
				if (nBProperties.nanofamilyIndex == 1)
				{
					nbRepairOrganelle = nanobotsGroup[i].GetComponent(typeof(NBRepairOrganelle)) as NBRepairOrganelle;

					if (toWork)
					{
						nbRepairOrganelle.orgDamagedRelated = localOrgDamaged;
					}
					else
					{
						nbRepairOrganelle.orgDamagedRelated = localOrgDamaged;
					}
				}	
					
			}
			
		}
	}
	
	/// <summary>
	/// Same pattern as the ATP order, for molecule groups and family 2 nanobots.
	/// </summary>
	public void CallNanoBotsSelectedsToCollectMolecules(bool toWork, GameObject moleculesGroupLocal)
	{
		if (!toWork)
		{
			return;
		}
		
		GameObject[] nanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		//Checar que este seleccionado
		NBProperties nBProperties;
		NBSelection nBSelection;
		
		NBtoCollectMolecules nBToCollectMolecules;
		
		for (int i = 0; i< nanobotsGroup.Length; i++)
		{
			nBSelection = nanobotsGroup[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if (nBSelection.nanoBotSelected)
			{
				nBProperties = nanobotsGroup[i].GetComponent(typeof(NBProperties)) as NBProperties;
				
				if (nBProperties.nanofamilyIndex == 2)
				{
					nBToCollectMolecules = nanobotsGroup[i].GetComponent(typeof(NBtoCollectMolecules)) as NBtoCollectMolecules;

					if (toWork)
					{
						nBToCollectMolecules.collectMolecules = true;
						nBToCollectMolecules.moleculesGroupRelated = moleculesGroupLocal;
					}
					else
					{
						nBToCollectMolecules.collectMolecules = false;	
						nBToCollectMolecules.moleculesGroupRelated = moleculesGroupLocal;
					}
				}	
					
			}
			
		}
	}
	
	/// <summary>
	/// Visor 3 adds the Moleculas layer so molecule groups become clickable; any other visor
	/// restores the six-layer mask from Start.
	/// </summary>
	private void CheckVisorToSwitchLayerMask()
	{
		//If Visor = 3, the layer Moleculas is enabled
		if (visorControl.visorSelected == 3)
		{
			// Rebuilds only on a change, so a steady visor costs one comparison per frame.
			if (currentVisor != visorControl.visorSelected)
			{
				currentVisor = visorControl.visorSelected;
				
				layerMask = (1 << LayerMask.NameToLayer("Navigation") | 
				   1 << LayerMask.NameToLayer("ATPGroup") |
				   1 << LayerMask.NameToLayer("GlucosaGroup") |
				   1 << LayerMask.NameToLayer("Membrana") |
				   1 << LayerMask.NameToLayer("BadGuys") |
				   1 << LayerMask.NameToLayer("CommandCenter") |
				   1 << LayerMask.NameToLayer("Moleculas"));
				
			}
		}
		else if (visorControl.visorSelected != 3)
		{
			if (currentVisor != visorControl.visorSelected)
			{
				currentVisor = visorControl.visorSelected;
				
				layerMask = (1 << LayerMask.NameToLayer("Navigation") | 
				   1 << LayerMask.NameToLayer("ATPGroup") |
				   1 << LayerMask.NameToLayer("GlucosaGroup") |
				   1 << LayerMask.NameToLayer("Membrana") |
				   1 << LayerMask.NameToLayer("BadGuys") |
				   1 << LayerMask.NameToLayer("CommandCenter"));
				
			}
		}
	}
	
	
	
}
