/*
 * After waiting time seconds, destroys every object tagged arrowDownTag, then every object tagged
 * arrow3DTag, then forwards output to LogicLevel. HandlerEvent marks the instance active at once,
 * so matching events during the wait are ignored. The coroutine clears active_gl again only when
 * loop is set.
 */
using UnityEngine;
using System.Collections;

public class GL_DestroyAllDownArrows : GameLogic {

	public float time;

	private LogicLevel logicLevel;

	// Use this for initialization
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			StartCoroutine( DestroyAllArrowsDown());

			active_gl = true;
		}
	}

	
	IEnumerator DestroyAllArrowsDown()
	{	
		yield return new WaitForSeconds(time);

		//2D Arrows Down
		GameObject [] arrowDowns = GameObject.FindGameObjectsWithTag("arrowDownTag");
		#region Destroy all arrows down
		for( int i = 0; i < arrowDowns.Length; ++ i )
		{
			Destroy( arrowDowns[i] );
		}
		#endregion

		//3D Arrows Down
		arrowDowns = GameObject.FindGameObjectsWithTag("arrow3DTag");
		#region Destroy all arrows down
		// This second pass runs over the fresh arrow3DTag search results, in the same frame as the
		// first pass after the wait.
		for( int i = 0; i < arrowDowns.Length; ++ i )
		{
			Destroy( arrowDowns[i] );
		}
		#endregion

		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}
		
		if(loop)
			active_gl = false;
	}
}
