/// <summary>
/// When its event arrives, sets unAvailable to the opposite of available on one visor button: type
/// 1 on "GUIBtnNormal", 2 on "GUIBtnEnergy", 3 on "GUIBtnMolecules"; any other type changes
/// nothing. Output is sent on unless it is empty or one or two spaces, and with loop false the
/// logic fires only once.
/// </summary>
public class GL_SetBtnVisor : GameLogic
{
	public int type = 0;
	
	public bool available = false;
	
	LogicLevel logicLevel;

	void Start ()
	{
		logicLevel = UnityEngine.GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	void Update () 
	{
		
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && active_gl == false)
		{
			SetBtnVisor();
			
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
	
	void SetBtnVisor()
	{
		if(type == 1)
		{
			BtnVisorNormalGUI tg = (BtnVisorNormalGUI)UnityEngine.GameObject.Find("GUIBtnNormal").GetComponent(typeof(BtnVisorNormalGUI));
			tg.unAvailable = !available;
		}
		else if(type == 2)
		{
			BtnVisorEnergyGUI tg = (BtnVisorEnergyGUI)UnityEngine.GameObject.Find("GUIBtnEnergy").GetComponent(typeof(BtnVisorEnergyGUI));
			tg.unAvailable = !available;
		}
		else if(type == 3)
		{
			BtnVisorMoleculesGUI tg = (BtnVisorMoleculesGUI)UnityEngine.GameObject.Find("GUIBtnMolecules").GetComponent(typeof(BtnVisorMoleculesGUI));
			tg.unAvailable = !available;
		}
	}
}
