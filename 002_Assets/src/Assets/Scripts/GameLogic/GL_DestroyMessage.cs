/*
 * On its input event, waits timeToDestroy seconds, destroys whatever LevelMessages.currentMessage
 * holds at that moment, then forwards output to LogicLevel. Start reads both components from the
 * LogicLevelGO object.
 */
using UnityEngine;
using System.Collections;

public class GL_DestroyMessage : GameLogic {

	public float timeToDestroy;

	private LevelMessages levelMessages;

	private LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		levelMessages = GameObject.Find("LogicLevelGO").GetComponent(typeof(LevelMessages)) as LevelMessages;
	}
	
	void Update () 
	{
		
	}

	
	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			StartCoroutine(DestroyMessage());
			
			active_gl = true;
		}
	}

	 IEnumerator DestroyMessage()
	{	
		yield return new WaitForSeconds(timeToDestroy);

		// currentMessage is read after the wait rather than when the event arrived, so if the
		// message was replaced during the delay, the newer one is destroyed.
		Destroy(levelMessages.currentMessage);
				
		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}
			
		if(loop)
			active_gl = false;
	}
}
