using UnityEngine;

/// <summary>
/// Each public bool enables or disables one GUI component when the input event arrives. The
/// comments above the flags name the object each one drives.
/// </summary>
public class GL_GUIControl : GameLogic 
{
	//GUICell
	public bool cellLabel;
	public bool cellHealth;

	//GUICommandCenter
	public bool ccLabel;
	//GUIAdjustCamera
	public bool ccCamera;
	//GUICreation02
	public bool ccCreateGatherer;
	//GUICreation03
	public bool ccCreateHunter;
	//GUICreation01
	public bool ccCreateConstructor;
	//GUIRecycle
	public bool ccRecycle;
	//GUIHealthCC
	public bool ccHealth;

	//GUIVisors
	//GUIBtnNormal
	public bool visorNormal;
	//GUIBtnEnergy
	public bool visorEnergy;
	//GUIBtnMolecules
	public bool visorMolecule;

	//GUIDisplayBorder
	public bool cameraBorder;
	public bool cameraBtns;
	
	//GUITimer
	public bool timer;

	//GUICommonInfo
	public bool infoLabelRect;
	public bool infoLabelDefault;

	//gui variables
	private GameObject guiOnGamePlay;

	//logic	
	private LogicLevel logicLevel;

	#region Unity functions
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}

	void Update () 
	{
	
	}
	#endregion

	public void HandlerEvent( string eventInput)
	{
		//event correct
		if( eventInput == input && !active_gl)
		{
			// All flags are applied before output is sent, so listeners see the new GUI state.
			SetGUI();

			if( (output != "") && (output != " ") && (output != "  "))
			{
				logicLevel.dLOGIC_GAME( output);
			}

			if( !loop)
			{
				active_gl = true;
			}
		}
	}

	//functions to set gui
	private void SetGUI()
	{
		// Must be found first, because every Enable method below reads it. It must be active,
		// since GameObject.Find skips inactive objects.
		guiOnGamePlay = GameObject.Find( "GUIOnGamePlay");
		//Health
		EnableHealth();
		// Steps run in this order. A missing object throws and skips the remaining steps,
		// including the ON_SCREEN update.
		EnableCommandCenterGUI();
		EnableGUIHealthCC();
		EnableGUICreationGatherer();
		EnableGUICreationHunter();
		EnableGUICreationConstructor();
		EnableGUIRecycleNB();
		//visor
		EnableGUIVisorNormal();
		EnableGUIVisorEnergy();
		EnableGUIVisorMolecules();
		//timer
		EnableGUITimer();
		//camera
		EnableGUICameraBtns();
		EnableGUICameraBorders();
		//info
		EnableInfoLabelRect();
		EnableInfoLabelDefault();
		//check all of them
		CheckIfAllFalse();
	}

	//health cell
	private void EnableHealth()
	{
		//get object
		GameObject guiCell = guiOnGamePlay.transform.FindChild( "GUICell").gameObject;
		// FindChild looks up a direct child by name, so the hierarchy must keep this nesting.
		GameObject guiCellHealth = guiCell.transform.FindChild( "GUICellHealth").gameObject;

		//get comp
		CellLabelGUI cellLabelGUI = guiCell.GetComponent( typeof(CellLabelGUI)) as CellLabelGUI;
		CellHealthGUI cellHealthGUI = guiCellHealth.GetComponent( typeof(CellHealthGUI)) as CellHealthGUI;

		//disable or enable comps
		cellLabelGUI.enabled = cellLabel;
		cellHealthGUI.enabled = cellHealth;
	}

	//everything about gui command center main
	private void EnableCommandCenterGUI()
	{
		//turn on or off commadn center label and gui camera cc
		GameObject guiCommandCenter = guiOnGamePlay.transform.FindChild( "GUICommandCenter").gameObject;

		//get comps
		CommandCenterLabelGUI ccLabelGUI = guiCommandCenter.GetComponent( typeof(CommandCenterLabelGUI)) as CommandCenterLabelGUI;
		ccLabelGUI.enabled = ccLabel;
		AdjustCCCamera ccCamGUI = guiCommandCenter.transform.FindChild( "GUIAdjustCamera").GetComponent( typeof(AdjustCCCamera)) as AdjustCCCamera;

		//enable or disable comps
		ccCamGUI.enabled = ccCamera;
	}

	private void EnableGUIHealthCC()
	{
		//get object
		GameObject guiCommandCenter = guiOnGamePlay.transform.FindChild( "GUICommandCenter").gameObject;
		GameObject guiHealthCC = guiCommandCenter.transform.FindChild( "GUIHealthCC").gameObject;

		//get comps
		HealthCCLabels healthCCLabel = guiHealthCC.GetComponent( typeof(HealthCCLabels)) as HealthCCLabels;
		BatteryCCLabel batteryCCLabel = guiHealthCC.GetComponent( typeof(BatteryCCLabel)) as BatteryCCLabel;

		//enable or disable comps		
		healthCCLabel.enabled = ccHealth;
		// The single flag ccHealth drives both the health label and the battery label.
		batteryCCLabel.enabled = ccHealth;
	}
	
	//create nb and recycle nb buttons follow
	private void EnableGUICreationGatherer()
	{
		//get object
		GameObject guiCommandCenter = guiOnGamePlay.transform.FindChild( "GUICommandCenter").gameObject;
		GameObject gui_exp = guiCommandCenter.transform.FindChild( "GUICreation02").gameObject;

		//get comp
		CreateNBGatherer gath = gui_exp.GetComponent( typeof(CreateNBGatherer)) as CreateNBGatherer;

		//enable or disable
		gath.enabled = ccCreateGatherer;
	}

	private void EnableGUICreationHunter()
	{
		//get object
		GameObject guiCommandCenter = guiOnGamePlay.transform.FindChild( "GUICommandCenter").gameObject;
		GameObject guiHunter = guiCommandCenter.transform.FindChild( "GUICreation03").gameObject;
		
		//get comp
		CreateNBHunter hunter = guiHunter.GetComponent( typeof(CreateNBHunter)) as CreateNBHunter;
		
		//enable or disable
		hunter.enabled = ccCreateHunter;
	}

	private void EnableGUICreationConstructor()
	{
		//get object
		GameObject guiCommandCenter = guiOnGamePlay.transform.FindChild( "GUICommandCenter").gameObject;
		GameObject guiConstructor = guiCommandCenter.transform.FindChild( "GUICreation01").gameObject;
		
		//get comp
		CreateNBConstructor constructor = guiConstructor.GetComponent( typeof(CreateNBConstructor)) as CreateNBConstructor;
		
		//enable or disable
		constructor.enabled = ccCreateConstructor;
	}
	
	private void EnableGUIRecycleNB()
	{
		//get object
		GameObject guiCommandCenter = guiOnGamePlay.transform.FindChild( "GUICommandCenter").gameObject;
		GameObject recycleNB = guiCommandCenter.transform.FindChild( "GUIRecycle").gameObject;
		
		//get comp
		RecycleNB recy = recycleNB.GetComponent( typeof(RecycleNB)) as RecycleNB;
		
		//enable or disable
		recy.enabled = ccRecycle;
	}

	//visors follow
	private void EnableGUIVisorNormal()
	{
		//get object
		GameObject guiVisors = guiOnGamePlay.transform.FindChild( "GUIVisors").gameObject;
		// The local declared below shares the field's name, so the flag is read through this.
		GameObject btnNormal = guiVisors.transform.FindChild( "GUIBtnNormal").gameObject;
		
		//get comp
		BtnVisorNormalGUI visorNormal = btnNormal.GetComponent( typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI;
		
		//enable or disable
		visorNormal.enabled = this.visorNormal;
	}
	
	private void EnableGUIVisorEnergy()
	{
		//get object
		GameObject guiVisors = guiOnGamePlay.transform.FindChild( "GUIVisors").gameObject;
		GameObject btnEnergy = guiVisors.transform.FindChild( "GUIBtnEnergy").gameObject;
		
		//get comp
		BtnVisorEnergyGUI visorEnergy = btnEnergy.GetComponent( typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI;
		
		//enable or disable
		visorEnergy.enabled = this.visorEnergy;
	}
	
	private void EnableGUIVisorMolecules()
	{
		//get object
		GameObject guiVisors = guiOnGamePlay.transform.FindChild( "GUIVisors").gameObject;
		GameObject btnMolecules = guiVisors.transform.FindChild( "GUIBtnMolecules").gameObject;
		
		//get comp
		BtnVisorMoleculesGUI visorMolecule = btnMolecules.GetComponent( typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI;
		
		//enable or disable
		visorMolecule.enabled = this.visorMolecule;
	}
	
	private void EnableGUITimer()
	{
		//get object
		GameObject guiTimer = guiOnGamePlay.transform.FindChild( "GUITimer").gameObject;
		
		//get comp
		TimerGUI timer = guiTimer.GetComponent( typeof(TimerGUI)) as TimerGUI;
		
		//enable or disable		
		timer.enabled = this.timer;
	}

	//camera buttons follow
	private void EnableGUICameraBtns()
	{
		//get objects
		GameObject guiDisplayBorder = guiOnGamePlay.transform.FindChild( "GUIDisplayBorder").gameObject;

		//get comps
		BorderTriangleGUILeft borderTriangleLeft = guiDisplayBorder.GetComponent( typeof(BorderTriangleGUILeft)) as BorderTriangleGUILeft;
		BorderTriangleGUITop borderTriangleTop = guiDisplayBorder.GetComponent( typeof(BorderTriangleGUITop)) as BorderTriangleGUITop;
		BorderTriangleGUIRight borderTriangleRight = guiDisplayBorder.GetComponent( typeof(BorderTriangleGUIRight)) as BorderTriangleGUIRight;
		BorderTriangleGUIDown borderTriangleDown = guiDisplayBorder.GetComponent( typeof(BorderTriangleGUIDown)) as BorderTriangleGUIDown;

		//enable or disabel
		borderTriangleLeft.enabled = this.cameraBtns;
		// cameraBtns drives all four border triangles together; cameraBorder drives only
		// DisplayBorderGUI.
		borderTriangleTop.enabled = this.cameraBtns;
		borderTriangleRight.enabled = this.cameraBtns;
		borderTriangleDown.enabled = this.cameraBtns;
	}
	
	private void EnableGUICameraBorders()
	{
		//get objects
		GameObject guiDisplayBorder = guiOnGamePlay.transform.FindChild( "GUIDisplayBorder").gameObject;
		
		//get comp
		DisplayBorderGUI border = guiDisplayBorder.GetComponent( typeof(DisplayBorderGUI)) as DisplayBorderGUI;
		
		//enable or disabel
		border.enabled = this.cameraBorder;
	}

	//info 
	//different direction to indicate next level zone
	private void EnableInfoLabelRect()
	{
		//get objects
		InfoLabelGUI guiInfoRect = GameObject.Find( "GUICommonInfo").GetComponent( typeof(InfoLabelGUI)) as InfoLabelGUI;

		//enable or disable
		guiInfoRect.enabled = this.infoLabelRect;
	}

	//text default for guiinfolabelrect
	private void EnableInfoLabelDefault()
	{
		//get objects
		InfoDefault guiInfoDefault = GameObject.Find( "GUICommonInfo").GetComponent( typeof(InfoDefault)) as InfoDefault;
		
		//enable or disable
		guiInfoDefault.enabled = this.infoLabelDefault;
	}

	//if all false the gui control, false -> nothing to show
	private void CheckIfAllFalse()
	{
		// ON_SCREEN is false only when every flag is false, and one true flag sets it true. It is
		// reassigned on every run, so the last GL_GUIControl to fire decides it.
		if( cellLabel == false && cellHealth == false &&
		   ccLabel == false && ccCamera == false && ccCreateGatherer == false && ccCreateHunter == false &&
		   ccCreateConstructor == false && ccRecycle == false && ccHealth == false && visorNormal == false &&
		   visorEnergy == false && visorMolecule == false && cameraBorder == false && cameraBtns == false &&
		   timer == false && infoLabelRect == false && infoLabelDefault == false)
		{
			GUIProperties.ON_SCREEN = false;
		}
		else
		{
			GUIProperties.ON_SCREEN = true;
		}
	}
}
