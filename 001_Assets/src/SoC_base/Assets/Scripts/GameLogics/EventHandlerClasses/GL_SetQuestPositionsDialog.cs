/*
 * When its input event fires, this writes the configured alignment and minimum x and y for quest
 * dialogs into MasterGame's static fields.
 */
using UnityEngine;

public class GL_SetQuestPositionsDialog : GameLogic
{
	public int align;
	public float xMin;
	public float yMin;
	
	private LogicLevel logicLevel;
	
	private void Start ()
	{ logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel; }
	
	private void Update ()
	{ 
	
	}
	
	public void HandlerEvent (string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			SetQuestDialogPos();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private void SetQuestDialogPos ()
	{
		// These fields are static, so the values hold for every later quest dialog until another
		// handler overwrites them.
		MasterGame.X_MIN_QUESTSDIALOGS = xMin;
		MasterGame.Y_MIN_QUESTSDIALOGS = yMin;
		MasterGame.QUESTSDIALOGS_ALIGN = align;
	}
}
