/*
 * Enables the left or right click helper chosen by mouseBtnToShow when the input event arrives,
 * and hides it when any input_selfDestruct event arrives. Start looks up both helpers, so both
 * scene objects must exist. Output is only sent from the self-destruct path, half a second after
 * hiding.
 */
using UnityEngine;
using System.Collections;

public class GL_ShowMouseClickHelper : GameLogic {
	
	private LogicLevel logicLevel;
	
	//RELATIVE POSITIONS
	public string mouseBtnToShow;
	public float xOffSet;
	public float yOffSet;
	public float aspect;
		
	private MouseLClickGUIH mouseLClickGUIH;
	private MouseRClickGUIH mouseRClickGUIH;
	
	//auto-destrucción
	public string[] input_selfDestruct;
	
	// Use this for initialization
	void Start () {
		
		GameObject logicLevelGO = GameObject.Find("LogicLevelGO");
		logicLevel = logicLevelGO.GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		GameObject mouseLClickGUIHGO = GameObject.Find("GUIHMouseLClick");
		mouseLClickGUIH = mouseLClickGUIHGO.GetComponent(typeof(MouseLClickGUIH)) as MouseLClickGUIH;
		
		GameObject mouseRClickGUIHGO = GameObject.Find("GUIHMouseRClick");
		mouseRClickGUIH = mouseRClickGUIHGO.GetComponent(typeof(MouseRClickGUIH)) as MouseRClickGUIH;

				
	}
	
	
	public void HandlerEvent(string eventInput){
		
		if (eventInput == input){
			if(active_gl == false){
				SetMouseHelper();
				
				
				// Set regardless of loop, and only SelfDestruct clears it again, when loop is set.
				active_gl = true;
			}
		}
		
	}
	
	public void HandlerEvent_selfDestruct(string eventInput){
		
		// Stops at the first match, so one call starts at most one coroutine even with duplicate
		// entries.
		for(int i = 0; i < input_selfDestruct.Length; i++){
			if (eventInput == input_selfDestruct[i]){
				
				StartCoroutine(SelfDestruct());

				break;
			}	
		}
	}
	
	// AUTO-DESTRUCCIÓN
	IEnumerator SelfDestruct(){
		
		// Only the exact lowercase strings left and right act, and any other value hides nothing.
		if (mouseBtnToShow == "left"){
			mouseLClickGUIH.enabled = false;
		}else if(mouseBtnToShow == "right"){
			mouseRClickGUIH.enabled = false;
		}
		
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
		
		if(mouseBtnToShow == "left"){
			mouseLClickGUIH.enabled = true;
		}else if(mouseBtnToShow == "right"){
			mouseRClickGUIH.enabled = true;
		}

	}
	
}
