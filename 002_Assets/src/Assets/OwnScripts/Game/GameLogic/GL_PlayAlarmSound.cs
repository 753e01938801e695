/*
 * Plays the virus alarm sound on its input event and forwards output through
 * logicLevel.dLOGIC_GAME; the active_gl flag blocks repeats unless loop is set.
 */
using UnityEngine;

public class GL_PlayAlarmSound : GameLogic {
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			SoundsFXUtil.fx_virusAlarm.audio.Play();//play virus alarm sound
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
			
		}
		
	}
	
}
