// 2013.04.15.14.00
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GL_Quest_CameraLateral : GameLogic 
{
	/// <summary>
	/// Compared with the camera's movement over half a second, rounded to a whole number, so with a
	/// threshold of 1 a move of 1.4 does not count but 1.5 does.
	/// </summary>
	public float distanceLatToActivateTrigger;
	
	private bool triggerMoveCamera = false;
	
	LogicLevel logicLevel;
	
	Rect borderRect;
	
	Camera mainCamera;
	DisplayBorderGUI displayBorderGUI;
	
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		mainCamera = Camera.mainCamera;
		displayBorderGUI = GameObject.Find("GUIDisplayBorder").GetComponent(typeof(DisplayBorderGUI)) as DisplayBorderGUI;
	}
	
	/// <summary>
	/// Starts the border blink and the movement watcher; active_gl blocks a second watcher until a
	/// looping completion.
	/// </summary>
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			displayBorderGUI.activeBlink = true;
			StartCoroutine(CheckLateralMovement());
			
			active_gl = true;
		}
	}
	
	/// <summary>
	/// After a 2-second grace period, it samples the camera position every half second until a
	/// large enough move happens while the mouse is outside the border rectangle.
	/// </summary>
	IEnumerator CheckLateralMovement()
	{
		yield return new WaitForSeconds(2);
		
		while(triggerMoveCamera == false)
		{
			Vector3 point01 = mainCamera.transform.position;
			yield return new WaitForSeconds(0.5f);
			Vector3 point02 = mainCamera.transform.position;			
			borderRect = displayBorderGUI.borderRect;
			float distanceLat = Mathf.Round(Vector3.Distance(point01, point02));
			
			if( triggerMoveCamera == false && distanceLat > distanceLatToActivateTrigger )
			{
				if(Input.mousePosition.x >= borderRect.xMin){
				if(Input.mousePosition.x <= borderRect.xMax){
				// Input.mousePosition counts y from the bottom, while the GUI rectangle counts
				// from the top, so y is flipped before the check.
				if(mainCamera.pixelHeight - Input.mousePosition.y >= borderRect.yMin){
				if(mainCamera.pixelHeight - Input.mousePosition.y <= borderRect.yMax){
					// A move made with the mouse inside the border is ignored, and sampling starts
					// over.
					continue;
				}}}}
				
				displayBorderGUI.activeBlink = false;
				triggerMoveCamera = true;
			}
		}
		
		// One second after success it emits output; loop resets the flags so the quest can run
		// again.
		yield return new WaitForSeconds(1);
		
		if(output != string.Empty && output != " " && output != "  " )
		{
			logicLevel.dLOGIC_GAME(output);
		}
		
		if(loop)
		{
			triggerMoveCamera = false;
			active_gl = false;
		}
	}
}
