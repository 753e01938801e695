/*
 * Turns the Selection and OnMouse components on the MouseControl object on or off, following
 * enableMouseControl, when the input event arrives, then raises output. Without loop it acts only
 * once.
 */
using UnityEngine;

public class GL_MouseControl : GameLogic 
{

	public bool enableMouseControl;

	private LogicLevel logicLevel;
	// Use this for initialization
	void Start () 
	{
		logicLevel=GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel))as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void HandlerEvent(string eventInput)
	{
		if(eventInput==input && !active_gl)
		{
			SetMouseControls();
			if(output!="" || output!=" "||output!="  ")
			{
				logicLevel.dLOGIC_GAME(output);
			}	
			if(!loop)
			{
				active_gl=true;
			}	
		}
	}
	void SetMouseControls()
	{
		
		// Both components must be on a scene object named MouseControl.
		Selection selection=GameObject.Find("MouseControl").GetComponent(typeof (Selection))as Selection;
		OnMouse onMouse=GameObject.Find("MouseControl").GetComponent(typeof (OnMouse))as OnMouse;
		selection.enabled=enableMouseControl;
		onMouse.enabled=enableMouseControl;
	}
	
}
