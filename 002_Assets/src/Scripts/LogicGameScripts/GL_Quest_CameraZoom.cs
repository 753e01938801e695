// 2013.04.15.14.00
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GL_Quest_CameraZoom : GameLogic 
{
	/// <summary>
	/// Compared with the rounded absolute change in the camera's distance to the world origin over
	/// half a second, so sideways moves that keep that distance do not count.
	/// </summary>
	public float distanceZoomToActivateTrigger;
	
	private bool triggerMoveCamera = false;

	LogicLevel logicLevel;
	
	Rect borderRect;
	
	Camera mainCamera;
	MouseRollGUIH mouseRollGUIH;
	
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		mainCamera = Camera.mainCamera;
		mouseRollGUIH = GameObject.Find("GUIHMouseRoll").GetComponent(typeof(MouseRollGUIH)) as MouseRollGUIH;
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			mouseRollGUIH.enabled = true;
			StartCoroutine(CheckZoomMovement());
			
			active_gl = true;
		}
	}
	
	/// <summary>
	/// For example, distances of 20.0 and then 17.2 give Round(-2.8) = -3 and an absolute value of
	/// 3, which passes a threshold of 2; success disables MouseRollGUIH, and after one more second
	/// output is emitted.
	/// </summary>
	IEnumerator CheckZoomMovement()
	{
		float distanceZoom = 0.0f;
		float distanceToCenter01 = 0.0f;
		float distanceToCenter02 = 0.0f;
		Vector3 point01 = new Vector3();
		Vector3 point02 = new Vector3();
		
		mouseRollGUIH.enabled = true;
		
		yield return new WaitForSeconds(2);
		
		while(triggerMoveCamera == false)
		{
			point01 = mainCamera.transform.position;
			distanceToCenter01 = Vector3.Distance(Vector3.zero, point01);
			
			yield return new WaitForSeconds(0.5f);
			
			point02 = mainCamera.transform.position;
			distanceToCenter02 = Vector3.Distance(Vector3.zero, point02);
			
			distanceZoom = Mathf.Abs(Mathf.Round(distanceToCenter02 - distanceToCenter01));
			
			if(triggerMoveCamera == false && distanceZoom > distanceZoomToActivateTrigger )
			{
				mouseRollGUIH.enabled = false;
				triggerMoveCamera = true;
			}
		}

		yield return new WaitForSeconds(1);
		
		if(output != string.Empty && output != " " && output != "  " )
		{
			logicLevel.dLOGIC_GAME(output);
		}
		
		// With loop, the trigger and active_gl are cleared so the next start input launches a new
		// watcher.
		if(loop)
		{
			triggerMoveCamera = false;
			active_gl = false;
		}
	}
}
