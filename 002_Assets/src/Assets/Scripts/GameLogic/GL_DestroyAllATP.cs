/*
 * When its input event arrives, destroys every object tagged atpGroupTag and then forwards output
 * to LogicLevel; without loop, later events are ignored.
 */
using UnityEngine;

public class GL_DestroyAllATP : GameLogic {
	
	private LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}


	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			DestroyAllATP();

			//OUTPUT
			if(output != string.Empty && output != " " && output != "  "  )
			{
				logicLevel.dLOGIC_GAME(output);	
			}

			if(!loop)
				active_gl = true;			
		}
	}

	void DestroyAllATP()
	{
		// The tag search runs at call time, so only groups present at that moment are removed.
		GameObject [] atpGroups = GameObject.FindGameObjectsWithTag("atpGroupTag");
		#region Destroy all atpGroup
		for( int atpGroup = 0; atpGroup < atpGroups.Length; ++ atpGroup )
		{
			Destroy( atpGroups[atpGroup] );
		}
		#endregion
	}
}
