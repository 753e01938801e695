/*
 * Turns a blink flag on one GUI button on or off and, for some buttons, turns a matching arrow
 * hint on or off when a matching logic event arrives. HandlerEvent reacts while active_gl is
 * false, calls SetBlink and then passes output on to the LogicLevel found in Start. The
 * buttonToBlink string picks the target, and blink and arrow hold the values written to it.
 */
using UnityEngine;

public class GL_BlinkArrowButton : GameLogic {
	
	public string buttonToBlink;

	public bool blink;

	public bool arrow;

	private LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


	public void HandlerEvent(string eventInput) 
	{
		// Runs only when the event string equals input and the component is idle. active_gl ends
		// false again when loop is set, so a looping instance reacts to every matching event and a
		// non-looping one reacts only to the first.
		if(eventInput == input && !active_gl)
		{
			SetBlink();
			
			active_gl = true;
			
			//OUTPUT
			if(output != string.Empty && output != " " && output != "  "  )
			{
				// An output that is empty, one space or two spaces counts as no output, so nothing
				// is forwarded.
				logicLevel.dLOGIC_GAME(output);	
			}
			
			if(!loop)
				active_gl = true;		
			else
				active_gl = false;
		}
	}


	/// <summary>
	/// Matches buttonToBlink against fixed keys with ordinal, case-sensitive comparison, and an
	/// unknown key changes nothing. The three visor keys and creategatherer set both the button's
	/// activeBlink and the arrow's enabled state. createhunter, createconstructor and recycle set
	/// only the blink, and cellenergy sets only the arrow.
	/// </summary>
	void SetBlink()
	{
		if(buttonToBlink == "visornormal")
		{
			BtnVisorNormalGUI btnVisorNormalGUI = GameObject.Find("GUIBtnNormal").GetComponent(typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI; 
			btnVisorNormalGUI.activeBlink = blink;

			GameObject auxArrow = GameObject.Find("GUIHArrowVisorNormalUP");
			ArrowVisorNormalGUIH arrowVisorNormalGUIH = auxArrow.GetComponent(typeof(ArrowVisorNormalGUIH)) as ArrowVisorNormalGUIH;
			arrowVisorNormalGUIH.enabled = arrow;

		}
		else if(buttonToBlink == "visorenergy")
		{
			BtnVisorEnergyGUI btnVisorEnergyGUI = GameObject.Find("GUIBtnEnergy").GetComponent(typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI; 
			btnVisorEnergyGUI.activeBlink = blink;

			GameObject auxArrow = GameObject.Find("GUIHArrowVisorEnergyUP");
			ArrowVisorEnergyGUIH arrowVisorEnergyGUIH = auxArrow.GetComponent(typeof(ArrowVisorEnergyGUIH)) as ArrowVisorEnergyGUIH;
			arrowVisorEnergyGUIH.enabled = arrow;
		}
		else if(buttonToBlink == "visormolecule")
		{
			BtnVisorMoleculesGUI btnVisorMoleculesGUI = GameObject.Find("GUIBtnMolecules").GetComponent(typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI; 
			btnVisorMoleculesGUI.activeBlink = blink;

			GameObject auxArrow = GameObject.Find("GUIHArrowVisorMoleculeUP");
			ArrowVisorMoleculeGUIH arrowVisorMoleculeGUIH = auxArrow.GetComponent(typeof(ArrowVisorMoleculeGUIH)) as ArrowVisorMoleculeGUIH;
			arrowVisorMoleculeGUIH.enabled = arrow;
		}
		else if(buttonToBlink == "creategatherer")
		{
			CreateNBGatherer createNBGatherer = GameObject.Find("GUICreation02").GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer; 
			createNBGatherer.activeBlink = blink;

			ArrowBtnGathGUIH arrowBtnGathGUIH = GameObject.Find("GUIHArrowNanoDown").GetComponent(typeof(ArrowBtnGathGUIH)) as ArrowBtnGathGUIH;
			arrowBtnGathGUIH.enabled = arrow;
		}
		else if(buttonToBlink == "createhunter")
		{
			CreateNBHunter createNBHunter = GameObject.Find("GUICreation03").GetComponent(typeof(CreateNBHunter)) as CreateNBHunter; 
			createNBHunter.activeBlink = blink;
		}
		else if(buttonToBlink == "createconstructor")
		{
			CreateNBConstructor createNBConstructor = GameObject.Find("GUICreation01").GetComponent(typeof(CreateNBConstructor)) as CreateNBConstructor; 
			createNBConstructor.activeBlink = blink;
		}
		else if(buttonToBlink == "recycle")
		{
			RecycleNB recycleNB = GameObject.Find("GUIRecycle").GetComponent(typeof(RecycleNB)) as RecycleNB; 
			recycleNB.activeBlink = blink;
		}
		else if(buttonToBlink == "cellenergy")
		{
			GameObject auxArrow = GameObject.Find("GUIHArrowCellEnergyDown");
			ArrowCellEnergyGUIH arrowCellEnergyGUIH = auxArrow.GetComponent(typeof(ArrowCellEnergyGUIH)) as ArrowCellEnergyGUIH;
			arrowCellEnergyGUIH.enabled = arrow;
		}
	}
}
