using UnityEngine;
using System.Collections;

/// <summary>
/// Waits for the player to pan the camera by more than a threshold, then fires output.
/// </summary>
public class GL_Quest_CameraLateral : GameLogic {
	
	//VARIABLES PUBLICAS
	public float distanceLatToActivateTrigger;
	//VARIABLES PRIVADAS
	private bool triggerMoveCamera;
	
	//VARIABLES PRIVADAS - OTROS
	private LogicLevel logicLevel;
	private Rect borderRect;
	private Camera mainCamera;
	private DisplayBorderGUI displayBorderGUI;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		mainCamera = Camera.mainCamera;
		displayBorderGUI = GameObject.Find("GUIDisplayBorder").GetComponent(typeof(DisplayBorderGUI)) as DisplayBorderGUI;
	}

	//Metodo generico de entrada al scrip, "eventInput" provendra de otro scrip ("output" de otro scrip ej: GL_OPERAND output "a" = GL_MessageQuests input "a")
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl){ //¿this.input = eventInput? (methodName) si es q la instruccion no esta activa
			
			displayBorderGUI.activeBlink = true;
			StartCoroutine(CheckLateralMovement());
			active_gl = true;
		}
	}
	
	IEnumerator CheckLateralMovement(){
		
		// Grace period before the first sample.
		yield return new WaitForSeconds(2f);
		
		float distanceLat;
		// Samples the camera every 0.5 s. The rounded moved distance must exceed the threshold:
		// 3.4 units rounds to 3 and passes a threshold of 2.
		while(!triggerMoveCamera){
			Vector3 position_0 = mainCamera.transform.position;
			yield return new WaitForSeconds(0.5f);
			
			Vector3 position_f = mainCamera.transform.position;
			borderRect = displayBorderGUI.borderRect;
			distanceLat = Mathf.Round(Vector3.Distance(position_0, position_f));
			// Movement made while the mouse is inside borderRect does not count. Mouse y is
			// flipped because Input.mousePosition counts from the bottom and GUI rects from the
			// top.
			if((!triggerMoveCamera)&&(distanceLat>distanceLatToActivateTrigger)
				&& !(
				(Input.mousePosition.x >= borderRect.xMin &&  Input.mousePosition.x <= borderRect.xMax)
				&& ((mainCamera.pixelHeight - Input.mousePosition.y) >= borderRect.yMin && (mainCamera.pixelHeight - Input.mousePosition.y) <= borderRect.yMax)
				)
			){
				displayBorderGUI.activeBlink = false;
				triggerMoveCamera = true;
			}
		}
		yield return new WaitForSeconds(1f);
		
		if((output != "")||(output != " ")||(output != "  ")) logicLevel.dLOGIC_GAME.Invoke(output);
		// With loop on, the trigger is cleared so the next input starts a fresh wait.
		if(loop){ active_gl = false; triggerMoveCamera = false; }
	}
}
