/*
 * When its input event arrives, enables or disables both the Selection and OnMouse components on
 * the MouseControl object according to enableMouseControl. It then forwards output to the level
 * event bus, and unless loop is set it fires only once.
 */
using UnityEngine;

public class GL_MouseControl : GameLogic {

	public bool enableMouseControl;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			SetMouseControls();
			
			// An output that is empty, one space or two spaces counts as no output.
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		
		}
		
	}
	
	private void SetMouseControls(){
		
		Selection selectionScript = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		OnMouse onMouseScript = GameObject.Find("MouseControl").GetComponent(typeof(OnMouse)) as OnMouse; 
		
		selectionScript.enabled = this.enableMouseControl;
		onMouseScript.enabled = this.enableMouseControl;
		
	}
}
