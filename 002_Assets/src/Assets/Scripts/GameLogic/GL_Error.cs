using UnityEngine;

/// <summary>
/// Writes a log line on its input event.
/// </summary>
public class GL_Error : GameLogic {

	private string type = string.Empty;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			Error(type);

			// loop is not checked, so this node fires only once.
			active_gl = true;
		}
	}	

	void Error(string errorType)
	{
		Debug.Log("error en " + errorType);		
	}
}
