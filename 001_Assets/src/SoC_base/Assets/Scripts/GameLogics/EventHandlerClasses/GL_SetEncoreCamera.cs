/*
 * Runs a timed camera sequence. After one frame and a further second, it disables SelbevelCamera,
 * enables a SelbevelCameraLvl3 that follows the FlythroughController object, and enables that
 * controller. It then emits output_time0, output_time1 and output_time2, separated by
 * durationfly_1 and durationfly_2. After durationfly_3 it disables both the controller and the
 * encore camera and emits output.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * This class sets the encore camera
 */

public class GL_SetEncoreCamera : GameLogic
{
	//camera controller and values
	public float durationfly_1;
	public float durationfly_2;
	public float durationfly_3;
	
	public string output_time0;
	public string output_time1;
	public string output_time2;
	
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	private void Update () 
	{
		
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			StartCoroutine(EncoreCamera());
			// The latch is set at once, so repeated inputs are ignored while the sequence runs;
			// only loop clears it at the end.
			active_gl = true;
		}
	}
	
	private IEnumerator EncoreCamera ()
	{
		SelbevelCamera selbevelCamera;
		SelbevelCameraLvl3 selbevelCameraEncore;
		GameObject flyGO;
		FlythoughController flyPathController;
		
		yield return 0;
		
		selbevelCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		selbevelCameraEncore = Camera.mainCamera.GetComponent(typeof(SelbevelCameraLvl3)) as SelbevelCameraLvl3;
		
		flyGO = Camera.mainCamera.transform.parent.FindChild("FlythroughStuff").FindChild("FlythroughController").gameObject;
		flyPathController = flyGO.GetComponent(typeof(FlythoughController)) as FlythoughController;
		
		yield return new WaitForSeconds(1.0f);
		
		selbevelCamera.enabled = false;
		
		selbevelCameraEncore.goToFollow = flyGO;
		selbevelCameraEncore.enabled = true;
		
		flyPathController.enabled = true;
		
		// Example: with durations 4, 6 and 3, output_time0 fires about 1 s after the input,
		// output_time1 at 5 s, output_time2 at 11 s and the final output at 14 s.
		logicLevel.dLOGIC_GAME(output_time0);
		// Each phase replaces currentTarget with a new empty GameObject, created at the world
		// origin.
		selbevelCameraEncore.currentTarget = new GameObject ();
		//start flythrough animation
		yield return new WaitForSeconds (durationfly_1);
		
		logicLevel.dLOGIC_GAME(output_time1);
		selbevelCameraEncore.currentTarget = new GameObject ();
		//start flythrough animation
		yield return new WaitForSeconds (durationfly_2);
		
		logicLevel.dLOGIC_GAME(output_time2);
		selbevelCameraEncore.currentTarget = new GameObject ();
		//start flythrough animation
		yield return new WaitForSeconds (durationfly_3);
		
		//disable flythrough camera controller and the encore camera
		flyPathController.enabled = false;
		selbevelCameraEncore.enabled = false;
		
		if(output != "" || output != " " || output != "  ")
		{ logicLevel.dLOGIC_GAME(output); }
		
		if(loop)
		{ active_gl = false; }
		
	}
}
