/*
 * Enables the NanobotMoveGUIH helper on GUIHNBMove, found in Start, when the input event arrives,
 * and disables it when an input_selfDestruct event arrives. After a half-second wait, the
 * self-destruct path forwards output through the LogicLevel and, if loop is set, re-arms the
 * logic.
 */
using UnityEngine;
using System.Collections;

public class GL_ShowNBMove : GameLogic {
	
	private LogicLevel logicLevel;
	
	//RELATIVE POSITIONS
	public float xOffSet;
	public float yOffSet;
		
	private NanobotMoveGUIH nanobotMoveGUIH;
	
	//auto-destrucción
	public string[] input_selfDestruct;
	
	// Use this for initialization
	void Start () {
		
		GameObject logicLevelGO = GameObject.Find("LogicLevelGO");
		logicLevel = logicLevelGO.GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		GameObject nanobotMoveGUIHGO = GameObject.Find("GUIHNBMove");
		nanobotMoveGUIH = nanobotMoveGUIHGO.GetComponent(typeof(NanobotMoveGUIH)) as NanobotMoveGUIH;
		
	}
	
	
	public void HandlerEvent(string eventInput){
		
		if (eventInput == input){
			if(active_gl == false){
				SetMouseHelper();
				
				
				// Set regardless of loop, so the helper is not shown again until SelfDestruct
				// clears this flag.
				active_gl = true;
			}
		}
		
	}
	
	public void HandlerEvent_selfDestruct(string eventInput){
		
		// Stops at the first match, so one call starts at most one coroutine.
		for(int i = 0; i < input_selfDestruct.Length; i++){
			if (eventInput == input_selfDestruct[i]){
				
				StartCoroutine(SelfDestruct());

				break;
			}	
		}
	}
	
	// AUTO-DESTRUCCIÓN
	IEnumerator SelfDestruct(){
		
		nanobotMoveGUIH.enabled = false;

		yield return new WaitForSeconds(0.5f);
		
		//block output 
		if(output != string.Empty && output != " " && output != "  ")
			logicLevel.dLOGIC_GAME.Invoke(output);
		
		if(loop){
			active_gl = false;
		}

	}	
		
	//COMPROBACIONES Y ACCIONES
	private void SetMouseHelper(){
		
		nanobotMoveGUIH.enabled = true;

	}
	
}
