using UnityEngine;

/// <summary>
/// Per-frame selection handler. A left click selects nanobots or one target of each kind. A right
/// click keeps the nanobot selection and orders the selected nanobots to the clicked target
/// (specialFunction true). A left drag box-selects nanobots.
/// </summary>
public class Selection : MonoBehaviour {

	//Variables for the mouse click and detection
	private Ray mouseRay;
	private RaycastHit mouseHit;

	//Store the NanoBots hit by de mouse Cast
	private GameObject nanoBotSelected;

	//Store the ATPGroup selected
	private GameObject atpGroupSelected;

	//Store the GlucosaGroup selected
	private GameObject glucosaGroupSelected;

	//Store the CommandCenter selected
	private GameObject commandCenterSelected;

	//Store the bad guys selected
	private GameObject badGuySelected;

	//Store the organelle damaged selected
	private GameObject orgDamagedSelected;

	//Store the moleculas groups selected
	private GameObject moleculesGroupSelected;
	
	//Script handle
	private CCSelection ccSelection;
	
	//Flag to make the nano bots selection with de "Left Shift Key"
	private bool leftShiftPressed = false;

	//Variables to store the quantity of nanobots selected
	public int nanobotsSelected = 0;

	//Mouse button pressed
	private bool mouseButton_0_Pressed;
	
	//Group select style
	public GUIStyle selectStyle;
	
	//Initial point to select
	public Vector3 initPoint;
	
	//Final point to select
	public Vector3 finalPoint;

	//Mouse on GUI handle
	private MouseOnGUI mouseOnGUI;

	//Scrip handele
	private MoveNanobots moveNanobots;
	
	//Layer masks
	private LayerMask layerMaskNanobots;
	private LayerMask layerMaskATP;
	private LayerMask layerMaskGlucosa;
	private LayerMask layerMaskCommandCenter;
	private LayerMask layerMaskBadGuys;
	private LayerMask layerMaskOrgDamaged;
	private LayerMask layerMaskMolecules;

	//Camera handle
	private Camera mainCamera;

	//Visor control handle
	private VisorControl visorControl;

	//Flag for unselect once the molecules
	private bool unselectOnceMolecules = false;

	//Info controller handle
	private InfoLabelController infoLabelController;

	private LogicLevel logicLevel;

	// Use this for initialization
	void Start () {

		// Start needs scene objects named LogicLevelGO, GUI, Nanobots, CommandCenter,
		// VisorControlGO and CommonInfoController. If any is missing, GetComponent is called on
		// null and throws.
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

		mainCamera = Camera.main;
		
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;

		moveNanobots = GameObject.Find("Nanobots").GetComponent(typeof(MoveNanobots)) as MoveNanobots;

		// Kept for the whole lifetime. SearchCommandCenter recognises a hit by comparing the
		// collider's parent with this object, not by tag.
		commandCenterSelected = GameObject.Find("CommandCenter");
		ccSelection = commandCenterSelected.GetComponent(typeof(CCSelection)) as CCSelection;

		// LayerMask.NameToLayer returns -1 for an unknown layer name, and 1 << -1 gives bit 31, so
		// a misspelled layer silently selects layer 31.
		layerMaskNanobots = 1 << LayerMask.NameToLayer("Nanobots");
		// Navigation is in the mask so that navigation geometry in front of a group stops the ray.
		// Its parent lacks the group tag, so the click counts as a miss.
		layerMaskATP = 1 << LayerMask.NameToLayer("ATPGroup") | 1 << LayerMask.NameToLayer("Navigation");
		layerMaskGlucosa = 1 << LayerMask.NameToLayer("GlucosaGroup") | 1 << LayerMask.NameToLayer("Navigation");
		// Nanobots are in this mask, so a nanobot in front of the command center takes the hit and
		// the command center is deselected.
		layerMaskCommandCenter = 1 << LayerMask.NameToLayer("CommandCenter") | 1 << LayerMask.NameToLayer("Nanobots");
		layerMaskBadGuys = 1 << LayerMask.NameToLayer("BadGuys") | 1 << LayerMask.NameToLayer("Navigation");
		layerMaskOrgDamaged = 1 << LayerMask.NameToLayer("OrganelleDamaged");
		layerMaskMolecules = 1 << LayerMask.NameToLayer("Moleculas");

		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;

		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
	}

	// Update is called once per frame
	void Update () {
		
		//Get the mouse's position on the screen
		mouseRay = mainCamera.ScreenPointToRay(Input.mousePosition);

		//UPDATE THE SELECTION MANAGE
		if(Time.timeScale != 0) {

			//Manage the key to enable the function to select multiple nanoBots
			if(Input.GetKeyDown(KeyCode.LeftShift)) {
				leftShiftPressed = true;
			}
			if(Input.GetKeyUp(KeyCode.LeftShift)) {
				leftShiftPressed = false;
			}

			//Manage the first mouse button 
			if(Input.GetMouseButtonDown(0) && !mouseOnGUI.isMouseOnGUI) {
				
	            //Search on nanobots
				SearchNanoBot();

				//Search on atp
				SearchATPGroup(false);
				
				//Search on glucosa
				SearchGlucosaGroup(false);
				
				//Search the command center
				SearchCommandCenter(false);

				//Search on bag guys
				SearchBadGuy(false);

				//Search on organelle damaged
				SearchOrgDamaged(false);

				//Search on moleculas
				if(visorControl.eVisorSelected == VisorController.MOLECULE) {
					SearchMoleculasGroup(false);
				}
			}

			//Manage the second mouse button 
			if(Input.GetMouseButtonDown(1) && !mouseOnGUI.isMouseOnGUI) {
				
				//Search on atp
				SearchATPGroup(true);
				
				//Search on glucosa
				SearchGlucosaGroup(true);
				
				//Search the command center
				SearchCommandCenter(true);

				//Search on bag guys
				SearchBadGuy(true);

				//Search on organelle damaged
				SearchOrgDamaged(true);

				//Search on moleculas
				if(visorControl.eVisorSelected == VisorController.MOLECULE) {
					SearchMoleculasGroup(true);
				}
			}
			
			//Initial point to the "SelectSquare"
			if(Input.GetMouseButtonDown(0) && !mouseOnGUI.isMouseOnGUI){
				// Input.mousePosition has its origin at the bottom left and GUI rects at the top
				// left. Example: pixelHeight 600, mouse y 100 gives 500.
				initPoint.x = Input.mousePosition.x;
				initPoint.y = mainCamera.pixelHeight - Input.mousePosition.y;
				mouseButton_0_Pressed = true;
			}
			
			//Final point to the "SelectSquare"
			if(Input.GetMouseButton(0)){
				finalPoint.x = Input.mousePosition.x;
				finalPoint.y = mainCamera.pixelHeight - Input.mousePosition.y;
			}
			
			//Select the nanobots on the square
			if(Input.GetMouseButtonUp(0)){
				mouseButton_0_Pressed = false;
				// A zeroed initPoint means no drag started here, for example when the press was on
				// the GUI. A press at x 0 or y 0 also skips the box select.
				if(initPoint.x != 0 && initPoint.y != 0) {
					SquareSelect();
				}
				initPoint.x = 0;
				initPoint.y = 0;
			}

			//Hot key to select nanobots by keyboard
			if(Input.GetKeyDown(KeyCode.Alpha1)){
				HotSelectNanobot(2);
			}
			if(Input.GetKeyDown(KeyCode.Alpha2)){
				HotSelectNanobot(3);
			}
			if(Input.GetKeyDown(KeyCode.Alpha3)){
				HotSelectNanobot(1);
			}
		}


		//Turn off the moelcualas when de visor has been removed
		if(visorControl.eVisorSelected != VisorController.MOLECULE && !unselectOnceMolecules) {
			UnselectAllMoleculasGroups();
			unselectOnceMolecules = true;
		}else if(visorControl.eVisorSelected == VisorController.MOLECULE && unselectOnceMolecules) {
			unselectOnceMolecules = false;
		}

	}

	//Search a click on the screen to nanobots
	private void SearchNanoBot() {
		
		//Boolean flag to store the nanobot selected
		bool nanoBotSelectedSucces = false;
		
		//Search a nanobot with the mouse click
		if(Physics.Raycast(mouseRay, out mouseHit, NBProperties.switchToGUIDistanceCamera, layerMaskNanobots)){
			// Colliders on these layers must sit on a child of the tagged object. A collider on a
			// root object has no parent and this line throws. The same holds in every Search
			// method.
			nanoBotSelected = mouseHit.collider.transform.parent.gameObject;
			
			//Select the nanobot with the mouse click
			if(nanoBotSelected != null && nanoBotSelected.tag == "nanobotTag") {
				SelectNanoBot(nanoBotSelected);
				nanoBotSelectedSucces = true;
			}else if(!leftShiftPressed){
				//No nanobots found
				UnselectAllNanoBots();
				nanobotsSelected = 0;
			}
		}else{
			//In the near distance the mouse cast is missed so a correction by mouse point is needed
			
			//Find all nanobots
			GameObject[] nanoBots = GameObject.FindGameObjectsWithTag("nanobotTag");
			
			//Store the selected nanobot correction by mouse point
			for(int i = 0; i != nanoBots.Length; i++) {
				
				//Get the script handle
				NBUbication nanoBotUbication = nanoBots[i].GetComponent(typeof(NBUbication)) as NBUbication;
				
				//Compare the mouse position and the gizmo region to determine if the cursor is near from a nanobot
				if(Input.mousePosition.x >= nanoBotUbication.gizmoRect.xMin && Input.mousePosition.x <= nanoBotUbication.gizmoRect.xMax && mainCamera.pixelHeight - Input.mousePosition.y >= nanoBotUbication.gizmoRect.yMin &&  mainCamera.pixelHeight - Input.mousePosition.y <= nanoBotUbication.gizmoRect.yMax) {
					SelectNanoBot(nanoBots[i]);
					nanoBotSelectedSucces = true;
					break;
				}

			}

			//No nanobot found
			if(!nanoBotSelectedSucces && !leftShiftPressed) {
				UnselectAllNanoBots();
				nanobotsSelected = 0;
			}
		}
		//No nanobots found
		if(!leftShiftPressed && !nanoBotSelectedSucces) {
			UnselectAllNanoBots();
			nanobotsSelected = 0;
		}
		
	}
	
	//Select and deselect the nanobot
	private void SelectNanoBot(GameObject nanobot) {

		//Handle script
		NBSelection nbSelection = nanobot.GetComponent(typeof(NBSelection)) as NBSelection;

		//Select the object and store the number of nanobots selected
		if(!nbSelection.nanoBotSelected && !leftShiftPressed) {
			// UnselectAllNanoBots also zeroes the count, so the count is 1 after the increment.
			nanobotsSelected = 0;;
			UnselectAllNanoBots();
			nbSelection.nanoBotSelected = true;
			nanobotsSelected++;
		}else if(nbSelection.nanoBotSelected && !leftShiftPressed && nanobotsSelected == 1) {
			UnselectAllNanoBots();
			nbSelection.nanoBotSelected = false;
			nanobotsSelected = 0;
		}else if(nbSelection.nanoBotSelected && !leftShiftPressed && nanobotsSelected > 1) {
			UnselectAllNanoBots();
			nbSelection.nanoBotSelected = true;
			nanobotsSelected = 1;
		}
		
		//Only other nanobot will be selected
		if(!nbSelection.nanoBotSelected && leftShiftPressed) {
			nanobotsSelected++;
			nbSelection.nanoBotSelected = true;
		}else if(nbSelection.nanoBotSelected && leftShiftPressed) {
			nanobotsSelected--;
			nbSelection.nanoBotSelected = false;
		}

		//Turn on the sound FX AU
		SoundsFXUtil.fx_selectNanobot[Random.Range(0,3)].audio.Play();

		//Call the function "nanobots selected" to the logic level manager
		logicLevel.dLOGIC_GAME("nanobotselected");
	}
	
	//Deselect all the nanobots
	public void UnselectAllNanoBots() {
		NBSelection nbSelection;
		foreach(GameObject nanoBot in GameObject.FindGameObjectsWithTag("nanobotTag")) {
			nbSelection = nanoBot.GetComponent(typeof(NBSelection)) as NBSelection;
			nbSelection.nanoBotSelected = false;
		}
		// The count is reset here too, so callers get flags and count in step.
		nanobotsSelected = 0;
	}

	//Select specific family by keyboard shortcut
	private void HotSelectNanobot(int familyIndex){
		// A hot key replaces the whole selection and ignores shift.
		UnselectAllNanoBots();

		//Find all nanobots
		GameObject[] nanoBots = GameObject.FindGameObjectsWithTag("nanobotTag");

		//Handle script
		NBProperties nbProperties;
		NBSelection nbSelection;

		//Counter of nanobots selected
		int nanosSelectedCounter = 0;
		
		//Select the nanobots of the family
		for(int i = 0; i < nanoBots.Length; i++) {
			
			//Get the script handle
			nbProperties = nanoBots[i].GetComponent(typeof(NBProperties)) as NBProperties;
			
			//Compare the nanobot parameters
			if(nbProperties.nanofamilyIndex == familyIndex) {

				//Get the script handle to a selection
				nbSelection = nanoBots[i].GetComponent(typeof(NBSelection)) as NBSelection;

				//Select the nanobot
				nbSelection.nanoBotSelected = true;

				//Securing verification
				nanosSelectedCounter ++;
			}
		}

		nanobotsSelected = nanosSelectedCounter;

		//Turn on the info label
		if(familyIndex == 1) {
			infoLabelController.UnselectAll();
			if(nanosSelectedCounter > 0) {
				infoLabelController.nanobot_1_Selected = true;
			}
		}else if(familyIndex == 2) {
			infoLabelController.UnselectAll();
			if(nanosSelectedCounter > 0) {
				infoLabelController.nanobot_2_Selected = true;
			}
		}else if(familyIndex == 3) {
			infoLabelController.UnselectAll();
			if(nanosSelectedCounter > 0) {
				infoLabelController.nanobot_3_Selected = true;
			}
		}

		//Turn on the sound
		if(nanosSelectedCounter > 0) {
			//Turn on the sound FX AU
			SoundsFXUtil.fx_selectNanobot[Random.Range(0,3)].audio.Play();
			
			//Call the function "nanobots selected" to the logic level manager
			logicLevel.dLOGIC_GAME("nanobotselected");
		}
	}
	
	//Search a click on the screen for the ATPGroup
	private void SearchATPGroup(bool specialFunction) {
		
		//Looking for a ATPGroup click hit
		if(Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskATP)){
			// A hit on Navigation or an untagged parent lands in the else branch. Any click off an
			// ATP group, left or right, clears the ATP selection and calls the collect method with
			// false.
			atpGroupSelected = mouseHit.collider.transform.parent.gameObject;
			
			//Select the ATPGroup
			if(atpGroupSelected != null && atpGroupSelected.tag == "atpGroupTag") {
				// The selection is exclusive. Everything is cleared before the hit group is
				// handled.
				UnselectAllATPGroups();
				SelectATPGroup(atpGroupSelected, specialFunction);
				
			}else {
				UnselectAllATPGroups();
				moveNanobots.CallNanoBotsSelectedsToCollectATP(false, null);
			}
		}else {
			UnselectAllATPGroups();
			moveNanobots.CallNanoBotsSelectedsToCollectATP(false, null);
		}
	}
	
	//Select or deselect the atpGroups
	private void SelectATPGroup(GameObject atpGroup, bool specialFunction) {
		
		//Handle
		ATPGroupSelection atpGroupSel = atpGroup.GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;
		
		//If not selected
		if(!atpGroupSel.atpGroupSelected && !specialFunction) {
			
			//Activate the selection
			atpGroupSel.atpGroupSelected = true;

			//Turn on the sound FX AU
			SoundsFXUtil.fx_selectMol.audio.Play();

			//Type special function
		}else if(specialFunction) {
			
			//Call the nanobots selected to collect atp
			moveNanobots.CallNanoBotsSelectedsToCollectATP(true, atpGroup);
			
			//Turn on the gizmo animation
			atpGroupSel.displayAimationGizmo = true;
			
		}
	}
	
	//Deselect all atp groups
	private void UnselectAllATPGroups() {
		ATPGroupSelection atpGroupSel;
		foreach(GameObject atpGroup in GameObject.FindGameObjectsWithTag("atpGroupTag")) {
			atpGroupSel = atpGroup.GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;
			atpGroupSel.atpGroupSelected = false;
		}
	}
	
	
	
	//Search a click on the screen for a GlucosaGroup
	private void SearchGlucosaGroup(bool specialFunction) {
		
		//Searching a click hit in a GlucosaGroup object
		if(Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskGlucosa)){
			glucosaGroupSelected = mouseHit.collider.transform.parent.gameObject;
			
			//Select the GlucosaGroup
			if(glucosaGroupSelected != null && glucosaGroupSelected.tag == "glucosaGroupTag") {
				// Clearing before selecting keeps a single glucosa group selected. The left-click
				// branch in SelectGlucosaGroup therefore always runs.
				UnselectAllGlucosaGroups();
				SelectGlucosaGroup(glucosaGroupSelected, specialFunction);
			}else {
				UnselectAllGlucosaGroups();
				moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(false, null);
			}
		}else {
			UnselectAllGlucosaGroups();
			moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(false, null);
		}
	}
	
	//Select or deselect the GlucosaGroups
	private void SelectGlucosaGroup(GameObject glucosaGroup, bool specialFunction) {
		
		//Handle
		GlucosaGroupSelection glucosaGroupSel = glucosaGroup.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
		
		//If not selected
		if(!glucosaGroupSel.glucosaGroupSelected && !specialFunction) {
			
			//Activate selection flag
			glucosaGroupSel.glucosaGroupSelected = true;

			//Turn on the sound FX AU
			SoundsFXUtil.fx_selectMol.audio.Play();

			//Type special function
		}else if(specialFunction) {
			//Call the nanobots selected to collect glucosa
			moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(true, glucosaGroup);
			//Turn on the gizmo animation
			glucosaGroupSel.displayAimationGizmo = true;
			
		}
	}
	
	//Deselect all glucosa groups
	private void UnselectAllGlucosaGroups() {
		GlucosaGroupSelection glucosaGroupSel;
		foreach(GameObject glucosaGroup in GameObject.FindGameObjectsWithTag("glucosaGroupTag")) {
			glucosaGroupSel = glucosaGroup.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
			glucosaGroupSel.glucosaGroupSelected = false;
		}
	}



	//Search a click on the screen for the CommandCenter
	private void SearchCommandCenter(bool specialFunction) {
		
		//Looking for a CommandCenter click hit
		if(Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskCommandCenter)){
			
			//Select the CommandCenter
			if(mouseHit.collider.transform.parent.gameObject == commandCenterSelected) {
				// After this clear, a left click always selects and plays the sound. A right click
				// only starts the gizmo animation.
				UnselectCommandCenter();
				SelectCommandCenter(specialFunction);
				
			}else {
				UnselectCommandCenter();
			}
		}else {
			UnselectCommandCenter();
		}
	}
	
	//Select or deselect the CommandCenter
	private void SelectCommandCenter(bool specialFunction) {
		
		//If not selected
		if(!ccSelection.commandCenterSelected && !specialFunction) {

			//Turn on the sound FX AU
			SoundsFXUtil.fx_selectCC.audio.Play();

			//Activate selection flag
			ccSelection.commandCenterSelected = true;
			
			//Type special function
		}else if(specialFunction) {
			
			//Turn on the gizmo animation
			ccSelection.displayAimationGizmo = true;
			
		}
	}
	
	//Deselect the CommandCenter
	private void UnselectCommandCenter() {
		ccSelection.commandCenterSelected = false;
	}



	//Search a click on the screen for a BadGuy
	private void SearchBadGuy(bool specialFunction) {
		if(Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskBadGuys)){
			badGuySelected = mouseHit.collider.transform.parent.gameObject;
			
			//Select the BadGuy
			if(badGuySelected != null && badGuySelected.tag == "badGuyTag") {
				// The same clear-then-select rule applies, so a left click on a bad guy always
				// reselects it.
				UnselectAllBadGuys();
				SelectBadGuy(badGuySelected, specialFunction);
			}else {
				UnselectAllBadGuys();
				moveNanobots.CallNanobotsToAttack(false, null);
			}
		}else if(!Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskBadGuys)){
			//In the near distance the mouse cast is missed so a correction by mouse point is needed
			
			//Find all bad guys
			GameObject[] badGuys = GameObject.FindGameObjectsWithTag("badGuyTag");

			//Boolean flag to store the bad guy selected
			bool badGuySelectedSucces = false;
			
			//Store the selected bad guy correction by mouse point
			for(int i = 0; i < badGuys.Length; i++) {
				
				//Get the script handle
				BGProperties badguyProperties = badGuys[i].GetComponent(typeof(BGProperties)) as BGProperties;
				
				//Compare parameters to check if a virus or a bacteria has been selected
				if(badguyProperties.familyIndex == 1) {
					
					//Get the script to handle the BG ubication
					VIRUbication virUbication = badGuys[i].GetComponent(typeof(VIRUbication)) as VIRUbication;
					
					//Compare the mouse position and the gizmo region to determine if the cursor is near from a bad guy
					if(Input.mousePosition.x >= virUbication.gizmoRect.xMin && Input.mousePosition.x <= virUbication.gizmoRect.xMax && mainCamera.pixelHeight - Input.mousePosition.y >= virUbication.gizmoRect.yMin &&  mainCamera.pixelHeight - Input.mousePosition.y <= virUbication.gizmoRect.yMax) {
						UnselectAllBadGuys();
						SelectBadGuy(badGuys[i], specialFunction);
						badGuySelectedSucces = true;
						break;
					}
				}
			}

			//No bad guy found
			if(!badGuySelectedSucces) {
				// If neither the ray nor the rect matched, any attack order is cancelled with
				// false.
				UnselectAllBadGuys();
				moveNanobots.CallNanobotsToAttack(false, null);
			}
		}else {
			UnselectAllBadGuys();
			moveNanobots.CallNanobotsToAttack(false, null);
		}
	}
	
	//Select or deselect the bad guys
	private void SelectBadGuy(GameObject badGuy, bool specialFunction) {
		
		//Handle scrips parameters
		BGSelection bgSelection = badGuy.GetComponent(typeof(BGSelection)) as BGSelection;
		BGProperties bgProperties = badGuy.GetComponent(typeof(BGProperties)) as BGProperties;
		
		//If not selected
		if(!bgSelection.bgSelected && !specialFunction) {

			//Sounds
			if(bgProperties.familyIndex == 1) {
				SoundsFXUtil.fx_selectVir.audio.Play();
			}
			if(bgProperties.familyIndex == 2) {
				SoundsFXUtil.fx_selectBac.audio.Play();
			}
			
			//Activate selection flag
			bgSelection.bgSelected = true;
			
			//Type special function
		}else if(specialFunction) {
			
			//Call the nanobots selected to attack
			moveNanobots.CallNanobotsToAttack(true, badGuy);
			
			//Turn on the gizmo animation
			bgSelection.displayAimationGizmo = true;
			
		}
	}
	
	//Deselect all BG type
	private void UnselectAllBadGuys() {
		BGSelection bgSelection;
		foreach(GameObject badGuy in GameObject.FindGameObjectsWithTag("badGuyTag")) {
			bgSelection = badGuy.GetComponent(typeof(BGSelection)) as BGSelection;
			bgSelection.bgSelected = false;
		}
	}



	//Search a click on the screen for a organelle Damaged
	private void SearchOrgDamaged(bool specialFunction) {
		if(Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskOrgDamaged)){
			orgDamagedSelected = mouseHit.collider.transform.parent.gameObject;
			
			//Select the organelle damaged
			if(orgDamagedSelected != null && orgDamagedSelected.tag == "organelleDamagedTag") {
				UnselectAllOrgDamaged();
				SelectOrgDamaged(orgDamagedSelected, specialFunction);
			}else {
				UnselectAllOrgDamaged();
				moveNanobots.CallNanobotsToRepair(false, null);
			}
		}else {
			UnselectAllOrgDamaged();
			moveNanobots.CallNanobotsToRepair(false, null);
		}
	}
	
	//Select or deselect the organelles damaged
	private void SelectOrgDamaged(GameObject orgDamaged, bool specialFunction) {
		
		//Handle
		OrganelleSelection orgDamagedSelection = orgDamaged.GetComponent(typeof(OrganelleSelection)) as OrganelleSelection;
		
		//If not selected
		if(!orgDamagedSelection.organelleSelected && !specialFunction) {
			
			//Activate selection flag
			orgDamagedSelection.organelleSelected = true;
			
			//Type special function
		}else if(specialFunction) {
			
			//Call the nanobots selected to repair
			moveNanobots.CallNanobotsToRepair(true, orgDamaged);

			//Turn on the gizmo animation
			orgDamagedSelection.displayAimationGizmo = true;
			
		}
	}
	
	//Deselect all organelle damaged
	private void UnselectAllOrgDamaged() {
		OrganelleSelection orgDamagedSelection;
		foreach(GameObject orgDamaged in GameObject.FindGameObjectsWithTag("organelleDamagedTag")) {
			orgDamagedSelection = orgDamaged.GetComponent(typeof(OrganelleSelection)) as OrganelleSelection;
			orgDamagedSelection.organelleSelected = false;
		}
	}

	
	//Search a click on the screen for the moleculas Group
	private void SearchMoleculasGroup(bool specialFunction) {
		
		//Looking for a moleculas group click hit
		if(Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskMolecules)){
			// There is no tag check here. Any parent of a collider on the Moleculas layer is
			// passed on and must carry MoleculesGroupSelection.
			moleculesGroupSelected = mouseHit.collider.transform.parent.gameObject;

			//Select the moleculas group
			if(moleculesGroupSelected != null) {
				UnselectAllMoleculasGroups();
				SelectMoleculasGroup(moleculesGroupSelected, specialFunction);
				
			}else {
				UnselectAllMoleculasGroups();
				moveNanobots.CallNanoBotsSelectedsToCollectMolecules(false, null);
			}
		}else {
			UnselectAllMoleculasGroups();
			moveNanobots.CallNanoBotsSelectedsToCollectMolecules(false, null);
		}
	}
	
	//Select or deselect the moleculas groups
	private void SelectMoleculasGroup(GameObject moleculasGroup, bool specialFunction) {
		
		//Handle
		MoleculesGroupSelection molGroupSel = moleculasGroup.GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
		
		//If not selected
		if(!molGroupSel.moleculesGroupSelected && !specialFunction) {
			
			//Activate the selection
			molGroupSel.moleculesGroupSelected = true;

			//Turn on the sound FX AU
			SoundsFXUtil.fx_selectMol.audio.Play();

			//Type special function
		}else if(specialFunction) {
			
			//Call the nanobots selected to collect molecules
			moveNanobots.CallNanoBotsSelectedsToCollectMolecules(true, moleculasGroup);
			
			//Turn on the gizmo animation
			molGroupSel.displayAimationGizmo = true;
			
		}
	}
	
	//Deselect all molecules groups
	private void UnselectAllMoleculasGroups(){
		// Only groups with these four tags are cleared. A molecule group with another tag keeps
		// its flag.
		UnselectAllMoleculasRelateds("hdecarbonoGroupTag");
		UnselectAllMoleculasRelateds("lipidoGroupTag");
		UnselectAllMoleculasRelateds("proteinaGroupTag");
		UnselectAllMoleculasRelateds("ribosomaGroupTag");
	}

	//Deselect all molecules groups involved
	private void UnselectAllMoleculasRelateds(string tagRelated) {
		MoleculesGroupSelection molGroupSel;
		foreach(GameObject atpGroup in GameObject.FindGameObjectsWithTag(tagRelated)) {
			molGroupSel = atpGroup.GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
			molGroupSel.moleculesGroupSelected = false;
		}
	}	
	
	//Square select mode
	private void OnGUI(){
		// The four edges of the drag box are drawn as 1-pixel labels in GUI coordinates. Width or
		// height is negative when dragging left or up.
		if(mouseButton_0_Pressed && initPoint != finalPoint){
			GUI.depth = 103;
			Rect line1 = new Rect(initPoint.x,initPoint.y,finalPoint.x - initPoint.x,1f);
			GUI.Label(line1,"",selectStyle);
			GUI.depth = 103;
			Rect line2 = new Rect(initPoint.x,initPoint.y,1f,finalPoint.y-initPoint.y);
			GUI.Label(line2,"",selectStyle);
			GUI.depth = 103;
			Rect line3 = new Rect(initPoint.x,finalPoint.y,finalPoint.x-initPoint.x,1f);
			GUI.Label(line3,"",selectStyle);
			GUI.depth = 103;
			Rect line4 = new Rect(finalPoint.x,initPoint.y,1f,finalPoint.y-initPoint.y);
			GUI.Label(line4,"",selectStyle);
		}
	}

	//Check the nanobot 
	private void SquareSelect() {
		NBSelection nanoBotSelect;
		foreach(GameObject nanoBot in GameObject.FindGameObjectsWithTag("nanobotTag")) {
			nanoBotSelect = nanoBot.GetComponent(typeof(NBSelection)) as NBSelection;
			// Only nanobots with positive screenPosition.z are considered. The others keep their
			// current flag.
			if(nanoBotSelect.screenPosition.z > 0){
				// There is one branch per drag direction. The comparisons are strict, so a box of
				// zero width or height matches none and changes no flag. A plain click ends here
				// with initPoint equal to finalPoint.
				if(initPoint.x < finalPoint.x && initPoint.y < finalPoint.y){
					if(nanoBotSelect.screenPosition.x >= initPoint.x && nanoBotSelect.screenPosition.x <= finalPoint.x && nanoBotSelect.screenPosition.y >= initPoint.y && nanoBotSelect.screenPosition.y <= finalPoint.y) {
						nanoBotSelect.nanoBotSelected = true;
					}else if(!leftShiftPressed){
						nanoBotSelect.nanoBotSelected = false;
					}
				}else if(initPoint.x > finalPoint.x && initPoint.y < finalPoint.y) {
					if(nanoBotSelect.screenPosition.x <= initPoint.x && nanoBotSelect.screenPosition.x >= finalPoint.x && nanoBotSelect.screenPosition.y >= initPoint.y && nanoBotSelect.screenPosition.y <= finalPoint.y){
						nanoBotSelect.nanoBotSelected = true;
					}else if(!leftShiftPressed) {
						nanoBotSelect.nanoBotSelected = false;
					}
				}else if(initPoint.x > finalPoint.x && initPoint.y > finalPoint.y) {
					if(nanoBotSelect.screenPosition.x <= initPoint.x && nanoBotSelect.screenPosition.x >= finalPoint.x && nanoBotSelect.screenPosition.y <= initPoint.y && nanoBotSelect.screenPosition.y >= finalPoint.y) {
						nanoBotSelect.nanoBotSelected = true;
					}else if(!leftShiftPressed){
						nanoBotSelect.nanoBotSelected = false;
					}
				}else if(initPoint.x < finalPoint.x && initPoint.y > finalPoint.y) {
					if(nanoBotSelect.screenPosition.x >= initPoint.x && nanoBotSelect.screenPosition.x <= finalPoint.x && nanoBotSelect.screenPosition.y <= initPoint.y && nanoBotSelect.screenPosition.y >= finalPoint.y) {
						nanoBotSelect.nanoBotSelected = true;
					} else if(!leftShiftPressed){
						nanoBotSelect.nanoBotSelected = false;
					}
				}
			}
		}
		CountTotalNanobotsSelecteds();
	}
	
	//Count the total of nanobots selected in the squareselect
	private void CountTotalNanobotsSelecteds() {
		// The count is rebuilt from the flags because the box select adjusts flags without
		// counting.
		GameObject[] totalNanoBots = GameObject.FindGameObjectsWithTag("nanobotTag");
		nanobotsSelected = 0;
		NBSelection nanoBotSelect;
		for(int i = 0; i < totalNanoBots.Length; i++) {
			nanoBotSelect = totalNanoBots[i].GetComponent(typeof(NBSelection)) as NBSelection;
			if(nanoBotSelect.nanoBotSelected) {
				nanobotsSelected++;
			}
		}

		//Unselect
		if(nanobotsSelected > 0) {
			UnselectAllATPGroups();
			UnselectAllGlucosaGroups();
			UnselectCommandCenter();

			//Call the function "nanobots selected" to the logic level manager
			logicLevel.dLOGIC_GAME("nanobotselected");

			//Turn on the sound FX AU
			SoundsFXUtil.fx_selectNanobot[Random.Range(0,3)].audio.Play();
		}
	}
}
