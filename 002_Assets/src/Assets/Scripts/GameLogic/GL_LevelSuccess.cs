/*
 * On its input event, waits timeDelay seconds, enables the MissionSuccess component and forwards
 * output to LogicLevel.
 */
using UnityEngine;
using System.Collections;

public class GL_LevelSuccess : GameLogic {

	public float timeDelay;

	private LogicLevel logicLevel;
	
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

	}


	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			StartCoroutine(this.MissionSuccess());

			active_gl = true;
		}
	}

	IEnumerator MissionSuccess()
	{
		// MissionSuccess is found before the wait, so it must already exist when the event
		// arrives; an object with that name created later would not be used.
		MissionSuccess missionSuccess = GameObject.Find("MissionSuccess").GetComponent(typeof(MissionSuccess)) as MissionSuccess;

		yield return new WaitForSeconds(timeDelay);

		missionSuccess.enabled = true;

		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}
		
		if(loop)
			active_gl = false;
	}
}
