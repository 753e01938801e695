/*
 * On its matching input, writes the type field into a debug log line, then ignores further input,
 * even when looping.
 */
using UnityEngine;

public class GL_Error : GameLogic 
{
	private string type;

	#region Unity functions
	void Start () 
	{
	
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
			Error( type);

			active_gl = true;
		}
	}

	private void Error( string errorType)
	{
		Debug.Log( "error en " + errorType);
	}
}
