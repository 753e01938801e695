/*
 * Switches in-game GUI pieces on or off from a set of inspector flags when its input event
 * arrives, then forwards output to LogicLevel. SetGUI finds the GUIOnGamePlay root. Each Enable
 * helper then locates its child object by name and writes one or more flags to component enabled
 * states. Finally, GUIProperties.ON_SCREEN is set from whether any flag is true. The helpers share
 * the guiOnGamePlay field, so SetGUI must assign it before calling them.
 */
using UnityEngine;

public class GL_GUIControl : GameLogic {

	/// <summary>
	/// Each public bool below is written as-is to one or more components, so false actively
	/// disables a piece rather than leaving it untouched.
	/// </summary>
	public bool cellLabel;
	public bool cellHealth; 

	public bool ccLabel;
	public bool ccCamera;
	public bool ccCreateGatherer;
	public bool ccCreateHunter;
	public bool ccCreateConstructor;
	public bool ccRecycle;
	/// <summary>
	/// ccHealth drives both the health labels and the battery label of the command center.
	/// </summary>
	public bool ccHealth;

	public bool visorNormal;
	public bool visorEnergy;
	public bool visorMolecule;

	public bool cameraBorder;
	/// <summary>
	/// cameraBtns drives all four border triangle components at once, while cameraBorder drives
	/// only DisplayBorderGUI.
	/// </summary>
	public bool cameraBtns;

	public bool timer;

	public bool infoLabelRect;

	/// <summary>
	/// infoLabelRect and infoLabelDefault both target components on the same GUICommonInfo object,
	/// which is found by a scene-wide search rather than under GUIOnGamePlay.
	/// </summary>
	public bool infoLabelDefault;

	/// <summary>
	/// Assigned on every SetGUI call and read by the Enable helpers; Start does not set it.
	/// </summary>
	GameObject guiOnGamePlay;

	private LogicLevel logicLevel;

	void Start () {
	
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

	}
	
	// Update is called once per frame
	void Update () {
		

	}


	public void HandlerEvent(string eventInput) 
	{
		// Without loop, only the first matching event applies the flags.
		if(eventInput == input && !active_gl)
		{
			SetGUI();

			//OUTPUT
			if(output != string.Empty && output != " " && output != "  "  )
			{
				logicLevel.dLOGIC_GAME(output);	
			}

			if(!loop)
				active_gl = true;			
		}
	}


	void SetGUI()
	{
		// Found again on each call, so the helpers search the current GUIOnGamePlay object. If an
		// object or child is missing, the .gameObject access on the null result throws and the
		// remaining helpers do not run.
		guiOnGamePlay = GameObject.Find("GUIOnGamePlay");

		EnableHealth();
		EnableCommandCenterGUI();
		EnableGUIHealthCC();
		EnableGUICreationGatherer();
		EnableGUICreationHunter();
		EnableGUICreationConstructor();
		EnableGUIRecycleNB();
		EnableGUIVisorNormal();
		EnableGUIVisorEnergy();
		EnableGUIVisorMolecules();
		EnableGUITimer();
		EnableGUICameraBtns();
		EnableGUICameraBorders();
		EnableInfoLabelRect();
		EnableInfoLabelDefault();

		// Runs last and depends only on the flag values, not on what the helpers found.
		CheckIfAllFalse();
	
	}


	private void EnableHealth()
	{
		// Finds GUICell under the root and then GUICellHealth under GUICell; the label component
		// sits on the parent and the health component on the child.
		GameObject cell = guiOnGamePlay.transform.FindChild("GUICell").gameObject;
		GameObject cellHealth = cell.transform.FindChild("GUICellHealth").gameObject;

		CellLabelGUI cellLabelGUI = cell.GetComponent(typeof(CellLabelGUI)) as CellLabelGUI;
		CellHealthGUI cellHealthGUI = cellHealth.GetComponent(typeof(CellHealthGUI)) as CellHealthGUI;
		
		cellLabelGUI.enabled = this.cellLabel;
		cellHealthGUI.enabled = this.cellHealth;

	}


	private void EnableCommandCenterGUI()
	{
		// The label flag goes to the command center object itself, and the camera flag goes to its
		// GUIAdjustCamera child.
		GameObject commandCenterGUI = guiOnGamePlay.transform.FindChild("GUICommandCenter").gameObject;

		//Command Center Label On 
		CommandCenterLabelGUI commandCenterLabelGUI = commandCenterGUI.GetComponent(typeof(CommandCenterLabelGUI)) as CommandCenterLabelGUI;
		commandCenterLabelGUI.enabled = this.ccLabel;
		
		//Command Center Camera On 
		GameObject commandCenterCameraGUI = commandCenterGUI.transform.FindChild("GUIAdjustCamera").gameObject;
		AdjustCCCamera adjustCCCamera = commandCenterCameraGUI.GetComponent(typeof(AdjustCCCamera)) as AdjustCCCamera;
		adjustCCCamera.enabled = this.ccCamera;
	}


	private void EnableGUIHealthCC()
	{
		//Command Center
		GameObject commandCenterGUI = guiOnGamePlay.transform.FindChild("GUICommandCenter").gameObject;

		//Command Center Health
		GameObject commandCenterHealthGUI = commandCenterGUI.transform.FindChild("GUIHealthCC").gameObject;

		HealthCCLabels healthCCLabels = commandCenterHealthGUI.GetComponent(typeof(HealthCCLabels)) as HealthCCLabels;
		BatteryCCLabel batteryCCLabel = commandCenterHealthGUI.GetComponent(typeof(BatteryCCLabel)) as BatteryCCLabel;
		
		healthCCLabels.enabled = ccHealth;
		batteryCCLabel.enabled = ccHealth;

	}


	private void EnableGUICreationGatherer()
	{
		//Create Gatherer ON
		GameObject commandCenterGUI = guiOnGamePlay.transform.FindChild("GUICommandCenter").gameObject;
		// GUICreation02 holds the gatherer, GUICreation03 the hunter and GUICreation01 the
		// constructor, so the child numbering does not follow the order of the flags.
		GameObject creationGatherer = commandCenterGUI.transform.FindChild("GUICreation02").gameObject;
		CreateNBGatherer createNBGatherer = creationGatherer.GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer; 
		createNBGatherer.enabled = ccCreateGatherer; 

	}

	private void EnableGUICreationHunter()
	{
		//Create Hunter ON
		GameObject commandCenterGUI = guiOnGamePlay.transform.FindChild("GUICommandCenter").gameObject;
		GameObject creationHunter = commandCenterGUI.transform.FindChild("GUICreation03").gameObject;
		CreateNBHunter createNBHunter = creationHunter.GetComponent(typeof(CreateNBHunter)) as CreateNBHunter; 
		createNBHunter.enabled = ccCreateHunter; 	
	}

	private void EnableGUICreationConstructor()
	{
		//Create Constructor ON
		GameObject commandCenterGUI = guiOnGamePlay.transform.FindChild("GUICommandCenter").gameObject;
		GameObject creationConstructor = commandCenterGUI.transform.FindChild("GUICreation01").gameObject;
		CreateNBConstructor createNBConstructor = creationConstructor.GetComponent(typeof(CreateNBConstructor)) as CreateNBConstructor; 
		createNBConstructor.enabled = ccCreateConstructor; 
	}

	private void EnableGUIRecycleNB()
	{
		//Create Recycle NB ON
		GameObject commandCenterGUI = guiOnGamePlay.transform.FindChild("GUICommandCenter").gameObject;
		GameObject recycleNB = commandCenterGUI.transform.FindChild("GUIRecycle").gameObject;
		RecycleNB createRandomNB = recycleNB.GetComponent(typeof(RecycleNB)) as RecycleNB; 
		createRandomNB.enabled = ccRecycle;
	}


	private void EnableGUIVisorNormal()
	{
		//Visor Normal ON
		GameObject visorsGUI = guiOnGamePlay.transform.FindChild("GUIVisors").gameObject;
		// The three visor buttons are children of GUIVisors, which each visor helper finds again.
		GameObject visorNormal = visorsGUI.transform.FindChild("GUIBtnNormal").gameObject;
		BtnVisorNormalGUI btnVisorNormal = visorNormal.GetComponent(typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI; 
		btnVisorNormal.enabled = this.visorNormal;


	}


	private void EnableGUIVisorEnergy()
	{
		//Visor Energy ON
		GameObject visorsGUI = guiOnGamePlay.transform.FindChild("GUIVisors").gameObject;
		GameObject energyVisor = visorsGUI.transform.FindChild("GUIBtnEnergy").gameObject;
		BtnVisorEnergyGUI btnVisorEnergy = energyVisor.GetComponent(typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI; 
		btnVisorEnergy.enabled = visorEnergy;
	}


	private void EnableGUIVisorMolecules()
	{
		//Visor Molecules ON
		GameObject visorsGUI = guiOnGamePlay.transform.FindChild("GUIVisors").gameObject;
		GameObject moleculVisor = visorsGUI.transform.FindChild("GUIBtnMolecules").gameObject;
		BtnVisorMoleculesGUI btnMoleculVisor = moleculVisor.GetComponent(typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI; 
		btnMoleculVisor.enabled = visorMolecule;
	}


	private void EnableGUITimer()
	{
		//Timer ON
		GameObject timerGUI = guiOnGamePlay.transform.FindChild("GUITimer").gameObject; 
		TimerGUI timerClass = timerGUI.GetComponent(typeof(TimerGUI)) as TimerGUI; 
		timerClass.enabled = timer;
	}


	private void EnableGUICameraBtns()
	{
		//Change Camera Btns
		GameObject borderTriangleGUI = guiOnGamePlay.transform.FindChild("GUIDisplayBorder").gameObject; 
		// All four direction components are read from the single GUIDisplayBorder object, which
		// also carries the DisplayBorderGUI used by EnableGUICameraBorders.
		BorderTriangleGUILeft borderTriangleGUILeft = borderTriangleGUI.GetComponent(typeof(BorderTriangleGUILeft)) as BorderTriangleGUILeft; 
		BorderTriangleGUITop borderTriangleGUITop = borderTriangleGUI.GetComponent(typeof(BorderTriangleGUITop)) as BorderTriangleGUITop; 
		BorderTriangleGUIRight borderTriangleGUIRight = borderTriangleGUI.GetComponent(typeof(BorderTriangleGUIRight)) as BorderTriangleGUIRight; 
		BorderTriangleGUIDown borderTriangleGUIDown = borderTriangleGUI.GetComponent(typeof(BorderTriangleGUIDown)) as BorderTriangleGUIDown; 
		borderTriangleGUILeft.enabled = cameraBtns;
		borderTriangleGUITop.enabled = cameraBtns;
		borderTriangleGUIRight.enabled = cameraBtns;
		borderTriangleGUIDown.enabled = cameraBtns;
	}

	private void EnableGUICameraBorders()
	{
		//Camera Borders ON
		GameObject borderTriangleGUI = guiOnGamePlay.transform.FindChild("GUIDisplayBorder").gameObject; 
		DisplayBorderGUI displayBorderGUI = borderTriangleGUI.GetComponent(typeof(DisplayBorderGUI)) as DisplayBorderGUI; 
		displayBorderGUI.enabled = cameraBorder;
	}


	private void EnableInfoLabelRect()
	{
		//Info Label Rect ON
		GameObject  infoLabelRectGO = GameObject.Find("GUICommonInfo");
		InfoLabelGUI infoLabelGUI = infoLabelRectGO.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		infoLabelGUI.enabled = infoLabelRect;
	}


	private void EnableInfoLabelDefault()
	{
	    //Info Label Default ON
		GameObject  infoLabelDefaultGO = GameObject.Find("GUICommonInfo");
		InfoDefault infoDefault = infoLabelDefaultGO.GetComponent(typeof(InfoDefault)) as InfoDefault;
		infoDefault.enabled = infoLabelDefault;
	}


	/// <summary>
	/// GUIProperties.ON_SCREEN becomes false only when all seventeen flags are false, and any
	/// single true flag sets it true. For example, a setup where only timer is true gives ON_SCREEN
	/// true.
	/// </summary>
	private void CheckIfAllFalse()
	{

		//Si no hay nada en ON... no hay GUI, Ponemos la variable GUI.ON_SCREEN en false

		if(	!cellLabel && !cellHealth && 
			!ccLabel && !ccCamera && !ccCreateGatherer && !ccCreateHunter && !ccCreateConstructor &&
			!ccRecycle && !ccHealth &&
			!visorNormal && !visorEnergy && !visorMolecule &&
			!cameraBorder && !cameraBtns &&
			!timer &&
			!infoLabelRect && !infoLabelDefault)
		{
			GUIProperties.ON_SCREEN = false;
		}
		else
		{
			GUIProperties.ON_SCREEN = true;
		}
	}
}
