using System.Collections;

using System;


using UnityEngine;

using System.Xml.Serialization;
using System.Xml.XPath;


[Serializable]

public class MoveNanobots : MonoBehaviour 
{
	private GameObject[] cloneNanobotsGroup;
	private LayerMask layerMask;
	
	private DijkstraAirSelbevel dijkstraAirSelbevel;
	public bool dijkstraClickCalculed;

	private GameObject commandCenterCollider;
	private GameObject[] commandCenterPoints;
	
	private VisorControl visorControl;
	private int currentVisor;

	private Camera mainCamera;
	
	private LayerMask maskExceptions;
	
	private LogicLevel logicLevel;

	public MoveNanobots()
	{}

    // usado para iniciar algum objeto durante o inicio da aplica??o...
    void Start()
    {
        // These scene objects must exist by name when Start runs, or later calls on the fields
        // fail.
        logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

        dijkstraAirSelbevel = GameObject.Find("PathFinding").GetComponent(typeof(DijkstraAirSelbevel)) as DijkstraAirSelbevel;

        // Group with all nanobots instantiated on game
        cloneNanobotsGroup = null;

        // Check the layer mask to only clicked on allowed layer...
        layerMask = (1 << LayerMask.NameToLayer("Navigation")) | (1 << LayerMask.NameToLayer("ATPGroup")) | (1 << LayerMask.NameToLayer("GlucosaGroup")) | (1 << LayerMask.NameToLayer("Membrana")) | (1 << LayerMask.NameToLayer("BadGuys")) | (1 << LayerMask.NameToLayer("CommandCenter"));
		// This mask is used only by SetTargetSprite to detect targets that should not get a
		// marker.
		maskExceptions = (1 << LayerMask.NameToLayer("BadGuys")) | (1 << LayerMask.NameToLayer("CommandCenter")) | (1 << LayerMask.NameToLayer("OrganelleDamaged"));

		// Get the command center object...
		commandCenterCollider = GameObject.Find("commandcenter_collider");
		
		// Get the command center points...
		GameObject commandCenterPointsGO = GameObject.Find("commandcenter_points");
		// The points are copied once in Start in child order. Children added later are not seen,
		// and SetCommandCenterPosition relies on the first three.
		commandCenterPoints = new GameObject[commandCenterPointsGO.transform.childCount];
		for(int i = 0;i < commandCenterPoints.Length;i++)
		{
			commandCenterPoints[i] = commandCenterPointsGO.transform.GetChild(i).gameObject;
		}

		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;

		mainCamera = Camera.mainCamera;
	}

	// Use this for update each game time interaction.
	void Update () 
	{
		// Mouse button 1 is the right button; the order is checked only on the frame it is
		// pressed.
		if(Input.GetMouseButtonDown(1))
			CheckNodeOnClick();

		// This runs after click handling, so a visor change affects clicks from the next frame on.
		CheckVisorToSwitchLayerMask();
	}
	
	// Use isso para fazer algumas checagens e validações para depois fazer os nanobots se moverem pela tecla direito do mouse
	public void CheckNodeOnClick()
	{
        // Create a ray from the mouse position...
		Ray mouseRay = mainCamera.ScreenPointToRay(Input.mousePosition);

		RaycastHit mouseHit;

        // Bitwise layerMask, so other layers used on screen field collision...
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMask))
        {
			// A true Raycast already sets the collider, so this only repeats that guarantee.
			if(mouseHit.collider != null)
				SearchAndAirMoveNanobots(mouseHit, mouseRay);
		}
	}
	
	// Procura todos os nanobots no jogo e caminha com eles pelo array AirNodes...
	public void SearchAndAirMoveNanobots(RaycastHit mouseHit, Ray mouseRay)
	{
		// Bitwise only curretly navigation nodes
		LayerMask airLayerMask = 1 << LayerMask.NameToLayer("Navigation");
		
        // The objective node is resolved against the Navigation layer only, whatever layer the
        // click actually hit.
        AirNode objetiveNode = GameObjectsUtilsOnGame.RetrieveAirNode(mouseHit.point, airLayerMask);
		
		// The tagged list is fetched again on every order, so nanobots spawned or destroyed since
		// the last click are included.
		cloneNanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");		
		
		CallPathFindingToCalc(objetiveNode.id, cloneNanobotsGroup);

		NBSelection nano_selected_sel;
		NBAirMove targetLogic;
		NBSmoothMove nano_selected_move;
		NBAttack nano_selected_atk;
		NBProperties nano_selected_sisprop;
		NBRecycle nano_selected_recy;
		NBGroupSystem nano_selected_groupsystem;
		bool onMove = false;
		ArrayList myNanobotsSelected = new ArrayList();
		int qtdNanobotsSelected = 0;
		Vector3 clickPosition = Vector3.zero;
		
		foreach (var nano_selected in cloneNanobotsGroup) 
		{
			nano_selected_sel = nano_selected.GetComponent(typeof(NBSelection)) as NBSelection;
			
			// The selected count is taken in a full pass before any nanobot is changed. The branch
			// below needs the total, not a running count.
			if(nano_selected_sel.nanoBotSelected)
				qtdNanobotsSelected++;
		}
			
		foreach (var nano_selected in cloneNanobotsGroup) 
		{
			nano_selected_sel = nano_selected.GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nano_selected_sel.nanoBotSelected)  
			{			
                nano_selected_move = nano_selected.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
				
				// The NBAirMove lives on the goToFollow object, not on the nanobot itself.
				targetLogic = nano_selected_move.goToFollow.GetComponent(typeof(NBAirMove)) as NBAirMove;
				// Coloca o travar de final node que é ultimo nó do air pathfinding...
				// deixar compatível com o index original do array de nodes.
                targetLogic.finalNode = objetiveNode;
				
				// Faz com que os nanorobos se organizem quando clica no command center
				if(mouseHit.collider.gameObject==commandCenterCollider)
				{
					// Trabalha na posição do centro de comando onde colocar os nanobots...
					targetLogic.finalPosition = SetCommandCenterPosition(mouseHit.point);
				}
				else if(qtdNanobotsSelected == 1)
				{
					// Passa um valor da posição do raycaste da mira à todos os nanorobos para randomizar a posição
					targetLogic.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit, 0, 1);
				}
				else
				{
					// Passa um valor da posição do raycaste da mira à todos os nanorobos para randomizar a posição
					targetLogic.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit, 0, 1);
				}
				
				// All three flags are set together on every move order, for both the click and the
				// recycle paths.
				targetLogic.stopCheckRay = true;
				targetLogic.retrieved = true;
				targetLogic.follow = false;
				
				// Every selected nanobot gets the same hit point, so this holds the click point
				// whichever nanobot wrote it last.
				clickPosition = mouseHit.point;
				
				nano_selected_sisprop = nano_selected.GetComponent(typeof(NBProperties)) as NBProperties;
				
				// Protetor
				if(nano_selected_sisprop.nanofamilyIndex == 3)
				{
					nano_selected_atk = nano_selected.GetComponent(typeof(NBAttack)) as NBAttack;
					
					nano_selected_atk.canAttack = false;
				}
				
				// Coloca o sistema de recycle, desligado por que o nanobot deu uma nova ordem ao clicar.
				nano_selected_recy = nano_selected.GetComponent(typeof(NBRecycle)) as NBRecycle;
				nano_selected_recy.recycleNanobot = false;
				
				// Coloca o sistema da check do distaciamento de um raio até a position para evitar clicar em lugares
				// que tem organelas e obstaculos...
				nano_selected_groupsystem = nano_selected.GetComponent(typeof(NBGroupSystem)) as NBGroupSystem;
				// NBGroupSystem receives the full hit and ray, not just the point, together with
				// the clicked flag.
				nano_selected_groupsystem.mouseHit = mouseHit;
				nano_selected_groupsystem.mouseRay = mouseRay;
				nano_selected_groupsystem.clicked = true;
				
				onMove = true;
				myNanobotsSelected.Add(nano_selected);
			}
        }
		
		// The sound, the marker and the "movenanobots" event happen only when at least one nanobot
		// received the order.
		if(onMove)
		{
			// The integer Random.Range excludes its upper bound, so the index is 0 or 1 and the
			// array needs at least two sounds.
			SoundsFXUtil.fx_moveNanobot[UnityEngine.Random.Range(0,2)].audio.Play();
			
			SetTargetAnimated(clickPosition);
			
			logicLevel.dLOGIC_GAME("movenanobots");
		}
    }

    // procura todos os nanobots no jogo e caminha com eles pelo array AirNodes...
    public void SearchAndAirMoveNanobots(RaycastHit mouseHit, Ray rayLocal, bool recycle)
    {
        // Bitwise only curretly navigation nodes
        LayerMask airLayerMask = (1 << LayerMask.NameToLayer("Navigation"));

        // This overload is the recycle order. Unlike the click overload, it does not clear
        // NBRecycle.recycleNanobot and places no target marker. For more than one selected it
        // passes 2 instead of 0 to InsideUnitCircleOnPlane, and it reports "gotorecycle". The
        // recycle parameter is not read.
        AirNode objetiveNode = GameObjectsUtilsOnGame.RetrieveAirNode(mouseHit.point, airLayerMask);

        cloneNanobotsGroup = GameObject.FindGameObjectsWithTag("nanobotTag");

        CallPathFindingToCalc(objetiveNode.id, cloneNanobotsGroup);

		NBSelection nano_selected_sel;
		NBAirMove targetLogic;
		NBSmoothMove nano_selected_move;
		NBAttack nano_selected_atk;
		NBProperties nano_selected_sisprop;
		NBGroupSystem nano_selected_groupsystem;
		bool onMove = false;
		ArrayList myNanobotsSelected = new ArrayList();
		int qtdNanobotsSelected = 0;

		foreach (var nano_selected in cloneNanobotsGroup) 
		{
			nano_selected_sel = nano_selected.GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nano_selected_sel.nanoBotSelected)
				qtdNanobotsSelected++;
		}
			
		foreach (var nano_selected in cloneNanobotsGroup) 
		{
			nano_selected_sel = nano_selected.GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nano_selected_sel.nanoBotSelected) 
			{
                nano_selected_move = nano_selected.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;

                targetLogic = nano_selected_move.goToFollow.GetComponent(typeof(NBAirMove)) as NBAirMove;

                // Coloca o travar de final node que é ultimo nó do air pathfinding...
                // deixar compatível com o index original do array de nodes.
                targetLogic.finalNode = objetiveNode;

                // Faz com que os nanorobos se organizem quando clica no command center
                if (mouseHit.collider.gameObject == commandCenterCollider)
				{
					// Trabalha na posição do centro de comando onde colocar os nanobots...
					targetLogic.finalPosition = SetCommandCenterPosition(mouseHit.point);
				}
				else if(qtdNanobotsSelected == 1)
				{
					// Passa um valor da posição do raycaste da mira à todos os nanorobos para randomizar a posição
					targetLogic.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit, 0, 1);
				}
				else
				{
					// Passa um valor da posição do raycaste da mira à todos os nanorobos para randomizar a posição
					targetLogic.finalPosition = GameObjectsUtils.InsideUnitCircleOnPlane(mouseHit, 2, 1);
				}

				targetLogic.stopCheckRay = true;
                targetLogic.retrieved = true;
                targetLogic.follow = false;

                nano_selected_sisprop = nano_selected.GetComponent(typeof(NBProperties)) as NBProperties;

                // Protetor
                if (nano_selected_sisprop.nanofamilyIndex == 3)
                {
                    nano_selected_atk = nano_selected.GetComponent(typeof(NBAttack)) as NBAttack;

                    nano_selected_atk.canAttack = false;
                }


                // Coloca o sistema da check do distanciamento de um raio até a position para evitar clicar em lugares
                // que tem organelas e obstaculos...
                nano_selected_groupsystem = nano_selected.GetComponent(typeof(NBGroupSystem)) as NBGroupSystem;
                nano_selected_groupsystem.mouseHit = mouseHit;
                nano_selected_groupsystem.mouseRay = rayLocal;
                nano_selected_groupsystem.clicked = true;
				
				onMove = true;
				myNanobotsSelected.Add(nano_selected);
				
            }
        }
		
		if(onMove)
		{
			SoundsFXUtil.fx_moveNanobot[UnityEngine.Random.Range(0,2)].audio.Play();

            logicLevel.dLOGIC_GAME("gotorecycle");
		}
    }

    private void CallPathFindingToCalc(int nodeObjetive, GameObject[] nanobotsLocal)
	{
		NBSelection nano_selected_sel;

		// Check wich nanobot is selected
		for (int i = 0; i < cloneNanobotsGroup.Length; i++) 
		{
			nano_selected_sel = nanobotsLocal[i].GetComponent(typeof(NBSelection)) as NBSelection;
		
			if(nano_selected_sel.nanoBotSelected)  
			{
				// Only one pathfinding request is made per order, to the clicked node, however
				// many nanobots are selected; the break stops at the first selected one. With none
				// selected the pathfinder is left untouched.
				dijkstraAirSelbevel.nodeToCalculate = nodeObjetive;
				dijkstraAirSelbevel.calculateAPath = true;		
					
				break;
			}
		}
	}

    void SetTargetAnimated(Vector3 targetPosition)
    {
        // The marker is cloned from an object found by name in the scene. GameObject.Find returns
        // only active objects, so that template must stay active.
        GameObject targetSpritePrefab = GameObject.Find("TargetSprite_anim");
        GameObject targetSprite = Instantiate(targetSpritePrefab, targetPosition, targetSpritePrefab.transform.rotation) as GameObject;

        TargetSpriteAnimated targetScript = targetSprite.GetComponent(typeof(TargetSpriteAnimated)) as TargetSpriteAnimated;

        Vector3 pos = (mainCamera).WorldToScreenPoint(targetPosition);

        targetScript.posLeft = pos.x;
        // WorldToScreenPoint measures y from the bottom, and posTop is measured from the top. For
        // example, with pixelHeight 600 and pos.y 150, posTop is 450.
        targetScript.posTop = (mainCamera).pixelHeight - pos.y;

        targetScript.enabled = true;
    }

    /// <summary>
    /// This links one marker object to the given nanobots through targetRelated. When the target is
    /// the command center, an enemy or a damaged organelle, it clears their targetRelated instead
    /// and creates no marker.
    /// </summary>
    void SetTargetSprite(Vector3 targetPosition, ArrayList nanobotsToTarget, GameObject parentTarget)
    {
        int currentIndex = 0;

        NBProperties nano_prop;

        Ray rayLocal = (mainCamera).ScreenPointToRay(Input.mousePosition);

        RaycastHit mouseHit;

		// A hit on a BadGuys, CommandCenter or OrganelleDamaged collider replaces the parentTarget
		// passed in; with no hit the caller's object is kept.
		if(Physics.Raycast(rayLocal, out mouseHit, Mathf.Infinity, maskExceptions))
		{
        	if(mouseHit.collider != null)
		    	parentTarget = mouseHit.collider.gameObject;
		}

        // The command center test comes first, so its collider's parent is never read; any other
        // hit object must have a parent transform.
        if (parentTarget == commandCenterCollider || parentTarget.transform.parent.gameObject.tag == "badGuyTag" || parentTarget.transform.parent.gameObject.tag == "organelleDamagedTag")
        {
            foreach (GameObject nanobotLocal in nanobotsToTarget)
            {
                nano_prop = nanobotLocal.GetComponent(typeof(NBProperties)) as NBProperties;

                nano_prop.targetRelated = null;

                currentIndex++;
            }

            return;
        }

        GameObject targetSpritePrefab = GameObject.Find("TargetNBSprite");
        GameObject targetSprite = Instantiate(targetSpritePrefab, targetPosition, targetSpritePrefab.transform.rotation) as GameObject;

        TargetSpriteNanobots targetScript = targetSprite.GetComponent(typeof(TargetSpriteNanobots)) as TargetSpriteNanobots;

		targetScript.onScreen = true;
		
        // Parenting the marker to the target makes it move with that object.
        targetSprite.transform.parent = parentTarget.transform;

        // The array is sized to the list, and currentIndex starts at 0, so each nanobot takes one
        // slot in list order.
        targetScript.nanobotsRelateds = new GameObject[nanobotsToTarget.Count];

        foreach (GameObject nanobotLocal in nanobotsToTarget)
        {
            targetScript.nanobotsRelateds[currentIndex] = nanobotLocal;

            nano_prop = nanobotLocal.GetComponent(typeof(NBProperties)) as NBProperties;

            nano_prop.targetRelated = targetSprite;

            currentIndex++;
        }
    }

    private Vector3 SetCommandCenterPosition(Vector3 colliderPosition)
	{
		// Starting at Infinity means the first point always wins the first comparison. On equal
		// distances the earlier child index is kept.
		float distMin = Mathf.Infinity;
		Vector3 retorno = Vector3.zero;
		
		// check who is the more near point of the command center, and return this point...
		for(int i=0;i<commandCenterPoints.Length;i++)
		{
			if(Vector3.Distance(colliderPosition, commandCenterPoints[i].transform.position)<distMin)
			{
				distMin = Vector3.Distance(colliderPosition, commandCenterPoints[i].transform.position);
				retorno = commandCenterPoints[i].transform.position;
			}
		}

		// This reads points 0, 1 and 2, so commandcenter_points needs at least three children.
		retorno = GameObjectsUtils.InsideUnitCircleOnPlane(retorno, commandCenterPoints[0].transform.position, commandCenterPoints[1].transform.position, commandCenterPoints[2].transform.position, 2);
		
		DebugUtils.DebugLineDraw(colliderPosition, retorno, Color.green);
		
		return retorno;
	}
	
	// Coloca tds os nanorobos selecionados para coletar ATP (sem repetir)
	public void CallNanoBotsSelectedsToCollectATP(bool toWork, GameObject atpGroupRelated)
	{
		// A false toWork returns here, so no nanobot is changed by this call.
		if( !toWork )
			return;
		
		GameObject[] nanobotsCallLocal = GameObject.FindGameObjectsWithTag("nanobotTag");

		NBProperties nano_selected_sisprop;
		NBSelection nano_selected_sel;
		NBToCollectATP nano_selected_to_atp;
		
		// Coloca todos os nanorobos pra mexer com a atp
		foreach(GameObject nano in nanobotsCallLocal)
		{
			nano_selected_sel = nano.GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nano_selected_sel.nanoBotSelected) 
			{
				nano_selected_sisprop = nano.GetComponent(typeof(NBProperties)) as NBProperties;
				
				// Only family 2 nanobots take collection orders; other selected families are
				// skipped.
				if(nano_selected_sisprop.nanofamilyIndex == 2)
				{
					// Procura os scripts
					nano_selected_to_atp = nano.GetComponent(typeof(NBToCollectATP)) as NBToCollectATP;
					
					if(toWork)
					{
						nano_selected_to_atp.collectATP = true;
                        nano_selected_to_atp.atpGroupRelated = atpGroupRelated;
					}
					else
					{
						nano_selected_to_atp.collectATP = false;
                        nano_selected_to_atp.atpGroupRelated = atpGroupRelated;
                    }
				}
			}
		}
	}
	
	// Coloca tds os nanorobos selecionados para coletar Glucosa (sem repetir)
	public void CallNanoBotsSelectedsToCollectGlucosa(bool toWork, GameObject glucosaGroupLocal)
	{
		if( !toWork )
			return;
		
		GameObject[] nanobotsCallLocal = GameObject.FindGameObjectsWithTag("nanobotTag");

		NBProperties nano_selected_sisprop;
		NBSelection nano_selected_sel;
		NBToCollectGlucosa nano_selected_to_glucosa;
		
		// Coloca todos os nanorobos pra mexer com a glucosa
		foreach(GameObject nano in nanobotsCallLocal)
		{
			nano_selected_sel = nano.GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nano_selected_sel.nanoBotSelected) 
			{
				nano_selected_sisprop = nano.GetComponent(typeof(NBProperties)) as NBProperties;
				
				if(nano_selected_sisprop.nanofamilyIndex == 2)
				{
					// Procura os scripts
					nano_selected_to_glucosa = nano.GetComponent(typeof(NBToCollectGlucosa)) as NBToCollectGlucosa;
					
					if(toWork)
					{
						nano_selected_to_glucosa.collectGlucosa = true;
                        nano_selected_to_glucosa.glucosaGroupRelated = glucosaGroupLocal;
					}
					else
					{
						nano_selected_to_glucosa.collectGlucosa = false;
                        nano_selected_to_glucosa.glucosaGroupRelated = glucosaGroupLocal;
					}
				}
			}
		}
	}

    // Coloca os nanobots selecionados para atacar
    public void CallNanobotsToAttack(bool toAttack, GameObject localCurrentEnemie)
    {
        NBAirMove targetLogic;
        NBSmoothMove nano_selected_move;
        NBSelection nano_selected_sel;
        NBAttack nano_selected_atk;

        GameObject[] nanobotsCallLocal = GameObject.FindGameObjectsWithTag("nanobotTag");

        // Coloca todos os nanorobos selecionados pra atacar
        foreach (GameObject nano in nanobotsCallLocal)
        {
            nano_selected_sel = nano.GetComponent(typeof(NBSelection)) as NBSelection;

            if (nano_selected_sel.nanoBotSelected)
            {
                nano_selected_move = nano.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;

                targetLogic = nano_selected_move.goToFollow.GetComponent(typeof(NBAirMove)) as NBAirMove;

                // Procura os scripts
                nano_selected_atk = nano.GetComponent(typeof(NBAttack)) as NBAttack;
                
                // Attack orders go to every selected nanobot regardless of family. Cancelling also
                // clears canAttack.
                if (toAttack)
                {
					// Any exception thrown by these assignments is discarded, and the loop goes on
					// to the next nanobot.
					try{
                    	targetLogic.dynamicTarget = localCurrentEnemie;
						
						nano_selected_atk.myCurrentEnemie = localCurrentEnemie;
					}
					catch
					{
					}
                }
                else
                {
					try{
                    	targetLogic.dynamicTarget = null;
						
						nano_selected_atk.canAttack = false;
						
						nano_selected_atk.myCurrentEnemie = null;
					}
					catch
					{
					}
                }
            }
        }
    }

    // Coloca os nanobots selecionados para repararem orgdamaged
    public void CallNanobotsToRepair(bool toWork, GameObject localOrgDamaged)
    {
        if (!toWork)
            return;

        GameObject[] nanobotsCallLocal = GameObject.FindGameObjectsWithTag("nanobotTag");

        NBProperties nano_selected_sisprop;
        NBSelection nano_selected_sel;
        NBRepairOrganelle nano_to_repair_orgdamaged;

        // Coloca todos os nanorobos selecionados pra reparar a organela
        foreach (GameObject nano in nanobotsCallLocal)
        {
            nano_selected_sel = nano.GetComponent(typeof(NBSelection)) as NBSelection;

            if (nano_selected_sel.nanoBotSelected)
            {
                nano_selected_sisprop = nano.GetComponent(typeof(NBProperties)) as NBProperties;

                // Only family 1 nanobots take repair orders.
                if (nano_selected_sisprop.nanofamilyIndex == 1)
                {
                    // Procura os scripts
                    nano_to_repair_orgdamaged = nano.GetComponent(typeof(NBRepairOrganelle)) as NBRepairOrganelle;

                    if (toWork)
                    {
                        nano_to_repair_orgdamaged.orgDamagedRelated = localOrgDamaged;
                    }
                    else
                    {
                        nano_to_repair_orgdamaged.orgDamagedRelated = localOrgDamaged;
                    }
                }
            }
        }
    }

    // Coloca tds os nanorobos selecionados para coletar Moleculas (sem repetir)
    public void CallNanoBotsSelectedsToCollectMolecules(bool toWork, GameObject moleculesGroupLocal)
    {
        if (!toWork)
            return;

        GameObject[] nanobotsCallLocal = GameObject.FindGameObjectsWithTag("nanobotTag");

        NBProperties nano_selected_sisprop;
        NBSelection nano_selected_sel;
        NBtoCollectMolecules nano_selected_to_moleculas;

        // Coloca todos os nanorobos pra mexer com as moleculas
        foreach (GameObject nano in nanobotsCallLocal)
        {
            nano_selected_sel = nano.GetComponent(typeof(NBSelection)) as NBSelection;

            if (nano_selected_sel.nanoBotSelected)
            {
                nano_selected_sisprop = nano.GetComponent(typeof(NBProperties)) as NBProperties;

                if (nano_selected_sisprop.nanofamilyIndex == 2)
                {
                    // Procura os scripts
                    nano_selected_to_moleculas = nano.GetComponent(typeof(NBtoCollectMolecules)) as NBtoCollectMolecules;

                    if (toWork)
                    {
                        nano_selected_to_moleculas.collectMolecules = true;
                        nano_selected_to_moleculas.moleculesGroupRelated = moleculesGroupLocal;
                    }
                    else
                    {
                        nano_selected_to_moleculas.collectMolecules = false;
                        nano_selected_to_moleculas.moleculesGroupRelated = moleculesGroupLocal;
                    }
                }
            }
        }
    }
	
	// Verifica se o visor mudou para incluir ou tirar as moléculas da layer mask do clique
	void CheckVisorToSwitchLayerMask()
	{	
		// The mask is rebuilt only when the visor changes. Visor 3 adds the Moleculas layer, and
		// any other visor restores the Start mask. currentVisor starts at 0, so visor 0 at startup
		// keeps the mask set in Start.
		if(visorControl.visorSelected==3 && currentVisor!=visorControl.visorSelected)
		{
			currentVisor = visorControl.visorSelected;

            layerMask = (1 << LayerMask.NameToLayer("Navigation")) | (1 << LayerMask.NameToLayer("ATPGroup")) | (1 << LayerMask.NameToLayer("GlucosaGroup")) | (1 << LayerMask.NameToLayer("Membrana")) | (1 << LayerMask.NameToLayer("BadGuys")) | (1 << LayerMask.NameToLayer("CommandCenter")) | (1 << LayerMask.NameToLayer("Moleculas"));
        }
		else if(visorControl.visorSelected!=3 && currentVisor!=visorControl.visorSelected)
		{
			currentVisor = visorControl.visorSelected;

            // This must stay identical to the mask built in Start, or leaving visor 3 would change
            // what can be clicked.
            layerMask = (1 << LayerMask.NameToLayer("Navigation")) | (1 << LayerMask.NameToLayer("ATPGroup")) | (1 << LayerMask.NameToLayer("GlucosaGroup")) | (1 << LayerMask.NameToLayer("Membrana")) | (1 << LayerMask.NameToLayer("BadGuys")) | (1 << LayerMask.NameToLayer("CommandCenter"));
		}
	}
}
