/*
 * On its matching input event, destroys every object tagged atpGroupTag, then forwards a non-blank
 * output through the level logic. Unless looping, it fires only once.
 */
using UnityEngine;

public class GL_DestroyAllATP : GameLogic 
{
	//logic	
	private LogicLevel logicLevel;


	//Unity functions
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}

	public void HandlerEvent( string eventInput)
	{
		//event correct
		if( eventInput == input && !active_gl)
		{	
			DestroyAllATP();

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

	//destroy all atp in level
	private void DestroyAllATP()
	{
		// An empty result simply destroys nothing.
		GameObject[] listAtp = GameObject.FindGameObjectsWithTag("atpGroupTag");

		foreach( GameObject atp in listAtp)
		{
			Destroy( atp);
		}
	}
}
