/*
 * Pushes the configured bar type into the CellHealthGUI on GUICellHealth and asks it to refresh.
 */
using UnityEngine;

/*
 * This class sets Health bar type
 */

public class GL_SetHealthBarType : GameLogic
{
	public int type; // -1, 0, 1, 2
	
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			SetBar();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}	
	}
	
	private void Update() 
	{
	
	}
	
	private void SetBar ()
	{
		CellHealthGUI healthGUI;
		
		healthGUI = GameObject.Find("GUICellHealth").GetComponent(typeof(CellHealthGUI)) as CellHealthGUI;
		// type and canSetBar are written before ActualiceData, so the refresh sees the new values.
		healthGUI.type = type;
		healthGUI.canSetBar = true;
		healthGUI.ActualiceData();
	}
}
