/*
 * On its matching input, waits timeToDestroy seconds, destroys the message object currently held
 * by LevelMessages, then forwards a non-blank output.
 */
using UnityEngine;
using System.Collections;

public class GL_DestroyMessage : GameLogic 
{
	public float timeToDestroy;

	//logic	
	private LevelMessages levelMessages;
	private LogicLevel logicLevel;

	#region Unity functions
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		// LogicLevel and LevelMessages are both read from the same LogicLevelGO object.
		levelMessages = GameObject.Find("LogicLevelGO").GetComponent(typeof(LevelMessages)) as LevelMessages;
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
			StartCoroutine( DestroyMessage());

			// Set before the delay so repeated inputs are ignored meanwhile. A looping handler is
			// re-armed after the destruction.
			active_gl = true;
		}
	}


	IEnumerator DestroyMessage()
	{
		yield return new WaitForSeconds( timeToDestroy);

		Destroy(levelMessages.currentMessage);
		
		if( (output != "") && (output != " ") && (output != "  "))
		{
			logicLevel.dLOGIC_GAME( output);
		}
		
		if( loop)
		{
			active_gl = false;
		}
	}
}
