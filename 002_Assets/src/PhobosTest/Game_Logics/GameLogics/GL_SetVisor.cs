/*
 * On its input event, writes the visor index into the VisorControl on VisorControlGO and raises
 * its changed flag. It then forwards output through the LogicLevel cached in Start and, without
 * loop, stays inactive.
 */
using UnityEngine;

public class GL_SetVisor : GameLogic {
	
	private LogicLevel logicLevel;
	
	public int visor;
	
	
	
	// Use this for initialization
	void Start () {
				GameObject logicLevelGO = GameObject.Find("LogicLevelGO");
		logicLevel = logicLevelGO.GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void HandlerEvent(string eventInput){

		if (eventInput == input){
			if(active_gl == false){
			
				SetVisor();
				
				//block output 
				if(output != string.Empty && output != " " && output != "  ")
					logicLevel.dLOGIC_GAME.Invoke(output);
				
				if(loop == false){
					active_gl = true;
				}
			}
		}
	
	}
	
	
	private void SetVisor(){
		GameObject visorControlGO = GameObject.Find("VisorControlGO");
		VisorControl visorControlScript = visorControlGO.GetComponent(typeof(VisorControl)) as VisorControl;
		visorControlScript.visorSelected = visor;
		// Raised only after visorSelected is written, so the new index is already in place.
		visorControlScript.changed = true;
	}
	
	
	
	
}
