using UnityEngine;
using System.Collections;

/// <summary>
/// Waits for a camera zoom, measured as a change in distance from the world origin, then fires
/// output.
/// </summary>
public class GL_Quest_CameraZoom : GameLogic {
	
	//VARIABLES PUBLICAS
	public float distanceZoomToActivateTrigger;
	//VARIABLES PRIVADAS
	private bool triggerMoveCamera;
	
	//VARIABLES PRIVADAS - OTROS
	private LogicLevel logicLevel;
	private Rect borderRect;
	private Camera mainCamera;
	private MouseRollGUIH mouseRollGUIH;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		mainCamera = Camera.mainCamera;
		mouseRollGUIH = GameObject.Find("GUIHMouseRoll").GetComponent(typeof(MouseRollGUIH)) as MouseRollGUIH;
	}

	//Metodo generico de entrada al scrip, "eventInput" provendra de otro scrip ("output" de otro scrip ej: GL_OPERAND output "a" = GL_MessageQuests input "a")
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl){ //¿this.input = eventInput? (methodName) si es q la instruccion no esta activa
			
			mouseRollGUIH.enabled = true;
			StartCoroutine(CheckZoomMovement());
			active_gl = true;
		}
	}
	
	IEnumerator CheckZoomMovement(){
		
		float distanceZoom = 0f;
		// mouseRollGUIH stays on during the wait and is switched off once the zoom is detected.
		mouseRollGUIH.enabled = true;
		
		yield return new WaitForSeconds(2f);
		while(!triggerMoveCamera){
			float distanceZom_0 = Vector3.Distance(Vector3.zero,mainCamera.transform.position);
			yield return new WaitForSeconds(0.5f);
			
			float distanceZom_f = Vector3.Distance(Vector3.zero,mainCamera.transform.position);
			// The sign is ignored, so zooming in or out both count. Distance 12.6 falling to 10.2
			// gives Round(-2.4) = -2, and the absolute value is 2.
			distanceZoom = Mathf.Abs(Mathf.Round(distanceZom_f-distanceZom_0));
			if((!triggerMoveCamera)&&(distanceZoom>distanceZoomToActivateTrigger)
			){
				mouseRollGUIH.enabled = false;
				triggerMoveCamera = true;
			}
		}
		yield return new WaitForSeconds(1f);
		
		if((output != "")||(output != " ")||(output != "  ")) logicLevel.dLOGIC_GAME.Invoke(output);
		// With loop on, the trigger is cleared so a later input can run the check again.
		if(loop){ active_gl = false; triggerMoveCamera = false; }
	}
}
