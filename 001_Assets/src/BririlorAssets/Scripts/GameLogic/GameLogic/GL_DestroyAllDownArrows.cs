/*
 * On its matching input, waits time seconds, destroys all objects tagged arrowDownTag or
 * arrow3DTag, then forwards a non-blank output through the level logic.
 */
using UnityEngine;
using System.Collections;

public class GL_DestroyAllDownArrows : GameLogic 
{
	public float time;

	//logic	
	private LogicLevel logicLevel;
	
	//Unity functions
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	void Update () 
	{
	
	}

	public void HandlerEvent( string eventInput)
	{
		//event correct
		if( eventInput == input && !active_gl)
		{	
			StartCoroutine( DestroyAllArrowsDown());

			// Set before the wait so that repeated inputs are ignored while the coroutine runs.
			// Only a looping handler is re-armed, and only after the coroutine finishes.
			active_gl = true;
		}
	}


	IEnumerator DestroyAllArrowsDown()
	{
		yield return new WaitForSeconds( time);

		GameObject[] downArrows = GameObject.FindGameObjectsWithTag( "arrowDownTag");
		//get arrow down
		for( int i=0; i < downArrows.Length; i++)
		{
			Destroy( downArrows[i]);
		}
		
		//get arrow 3d
		downArrows = GameObject.FindGameObjectsWithTag( "arrow3DTag");
		for( int i=0; i < downArrows.Length; i++)
		{
			Destroy( downArrows[i]);
		}
		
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
