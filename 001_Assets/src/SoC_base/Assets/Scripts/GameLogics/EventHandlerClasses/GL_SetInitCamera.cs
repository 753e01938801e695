/*
 * Places the main camera next to the command center, aims it at SelbevelCamera's target, and hands
 * control to SelbevelCamera with radio set to distanceToCC.
 */
using UnityEngine;

/*
 * This class sets the initial camera
 */

public class GL_SetInitCamera : GameLogic
{
	public float distanceToCC;
	
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	private void Update()
	{
		
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			SetInitCamera();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private void SetInitCamera ()
	{
		GameObject commandCenter;
		SelbevelCamera selbevelCamera;
		Vector3 directionTCellview;
		
		commandCenter = GameObject.Find("CommandCenter");
		selbevelCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		directionTCellview = commandCenter.transform.position;
		// This is the unit-length direction from the world origin to the command center. For
		// example, a command center at (0, 0, 5) gives (0, 0, 1), which puts the camera at (0, 0,
		// 6), one unit further out. A command center at the origin gives a zero vector, which puts
		// the camera on the command center itself.
		directionTCellview = (directionTCellview - Vector3.zero).normalized;
		
		Camera.mainCamera.transform.position = commandCenter.transform.position + directionTCellview;
		Camera.mainCamera.transform.LookAt(selbevelCamera.target.position);
		
		selbevelCamera.radio = distanceToCC;
		selbevelCamera.enabled = true;
	}
}
