/*
 * Reacts to a matching logic event by switching blinking on or off for one named GUI button and
 * enabling or disabling its pointing arrow, then passes its own output event on through the level
 * logic. The buttonToBlink string picks the button, and the blink and arrow flags give the new
 * states. Unless looping, it fires once.
 */
using UnityEngine;

public class GL_BlinkArrowButton : GameLogic
{
	public string buttonToBlink;

	public bool blink;
	public bool arrow;

	//logic	
	private LogicLevel logicLevel;

	#region Unity functions
	void Start () 
	{
		// The scene must contain an object named LogicLevelGO with a LogicLevel component, which
		// carries the output events.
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
			SetBlink();
			
			// Marking the handler used before it sends output means a non-looping handler already
			// ignores its input if the output chain leads back to it.
			active_gl = !loop;

			//Enviar un evento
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

	/// <summary>
	/// Matches buttonToBlink exactly against lowercase keys, and an unmatched value changes
	/// nothing. The named scene objects must exist, since GameObject.Find returns null when none is
	/// found.
	/// </summary>
	private void SetBlink()
	{
		//set blink for button
		//visor normal
		if( buttonToBlink == "visornormal")
		{
			BtnVisorNormalGUI visor = GameObject.Find( "GUIBtnNormal").GetComponent( typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI;
			visor.activeBlink = blink;

			//Set up arrow
			GameObject arrowVisorNormal = GameObject.Find( "GUIHArrowVisorNormalUP");
			ArrowVisorNormalGUIH arrowGUI = arrowVisorNormal.GetComponent( typeof(ArrowVisorNormalGUIH)) as ArrowVisorNormalGUIH;
			arrowGUI.enabled = arrow;
		}
		//visor energy
		else if( buttonToBlink == "visorenergy")
		{
			BtnVisorEnergyGUI visor = GameObject.Find( "GUIBtnEnergy").GetComponent( typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI;
			visor.activeBlink = blink;

			//Set up arrow
			GameObject arrowVisorEnergy = GameObject.Find( "GUIHArrowVisorEnergyUP");
			ArrowVisorEnergyGUIH arrowGUI = arrowVisorEnergy.GetComponent( typeof(ArrowVisorEnergyGUIH)) as ArrowVisorEnergyGUIH;
			arrowGUI.enabled = arrow;
		}
		//visor molecule
		else if( buttonToBlink == "visormolecule")
		{
			BtnVisorMoleculesGUI visor = GameObject.Find( "GUIBtnMolecules").GetComponent( typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI;
			visor.activeBlink = blink;

			//Set up arrow
			GameObject arrowVisorMol = GameObject.Find( "GUIHArrowVisorMoleculeUP");
			ArrowVisorMoleculeGUIH arrowGUI = arrowVisorMol.GetComponent( typeof(ArrowVisorMoleculeGUIH)) as ArrowVisorMoleculeGUIH;
			arrowGUI.enabled = arrow;
		}
		//creategatherer
		else if( buttonToBlink == "creategatherer")
		{
			CreateNBGatherer creatGath = GameObject.Find( "GUICreation02").GetComponent( typeof(CreateNBGatherer)) as CreateNBGatherer;
			creatGath.activeBlink = blink;

			//Set up arrow
			ArrowBtnGathGUIH arrowGUI = GameObject.Find( "GUIHArrowNanoDown").GetComponent( typeof(ArrowBtnGathGUIH)) as ArrowBtnGathGUIH;
			arrowGUI.enabled = arrow;
		}
		//createhunter
		else if( buttonToBlink == "createhunter")
		{
			// The hunter, constructor and recycle cases only set blink and leave the arrow alone,
			// while the cellenergy case only sets the arrow.
			CreateNBHunter creatHun = GameObject.Find( "GUICreation03").GetComponent( typeof(CreateNBHunter)) as CreateNBHunter;
			creatHun.activeBlink = blink;
		}
		else if( buttonToBlink == "createconstructor")
		{
			CreateNBConstructor creatCons = GameObject.Find( "GUICreation01").GetComponent( typeof(CreateNBConstructor)) as CreateNBConstructor;
			creatCons.activeBlink = blink;
		}
		else if( buttonToBlink == "recycle")
		{
			RecycleNB recycle = GameObject.Find( "GUIRecycle").GetComponent( typeof(RecycleNB)) as RecycleNB;
			recycle.activeBlink = blink;
		}
		else if( buttonToBlink == "cellenergy")
		{
			GameObject arrowDown = GameObject.Find( "GUIHArrowCellEnergyDown");
			ArrowCellEnergyGUIH arrowGUI = arrowDown.GetComponent( typeof(ArrowCellEnergyGUIH)) as ArrowCellEnergyGUIH;
			arrowGUI.enabled = arrow;
		}
	}
}
