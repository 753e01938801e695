/*
 * On its input event, switches ATP collection on or off for the nanobot named Nanobot_2 and
 * forwards output; it fires once unless loop is set.
 */
using UnityEngine;

public class GL_NBDisableATPColect : GameLogic {
	
	public bool disableAtp = false;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			DisableATPColect();
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		
		}
		
	}
	
	private void DisableATPColect(){
		
		// Only the first object with this tag that is named Nanobot_2 is changed; if none matches,
		// nothing happens. disableAtp true turns both NBToCollectATP and NBATPAttachedIcon off.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("nanobotPreCacheTag");
		for(int i=0; i<gos.Length; i++){
			if(gos[i].name=="Nanobot_2"){
				GameObject nanobot2 = gos[i];
				NBToCollectATP nbToCollectAtp = nanobot2.GetComponent(typeof(NBToCollectATP)) as NBToCollectATP;
				NBATPAttachedIcon atpAttacherIcon = nanobot2.GetComponent(typeof(NBATPAttachedIcon)) as NBATPAttachedIcon;
				nbToCollectAtp.enabled = !disableAtp;
				atpAttacherIcon.enabled = !disableAtp;
				break;
			}
		}
		
	}
}
