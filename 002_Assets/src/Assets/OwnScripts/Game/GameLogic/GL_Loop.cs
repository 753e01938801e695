/*
 * Repeating timer driven by the level's string event bus: a matching input starts a coroutine
 * that, after each delay, sends outputOnRepeat through logicLevel.dLOGIC_GAME. It then sends
 * output once, when the repeats run out or when a force-destroy event stops the loop.
 */
using UnityEngine;
using System.Collections;

public class GL_Loop : GameLogic {
	
	public float delay;
	public int repeats;
	public string outputOnRepeat;
	public string inputForceDestroy;
	
	private bool onLoop = false;
	private bool destroyLoop = false;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			StartCoroutine(Loop());
			onLoop = true;
			this.active_gl = true;
		
		}
		
	}
	
	public void HandlerEvent_selfDestruct(string eventInput){
		
		if(eventInput==this.inputForceDestroy && onLoop){
		
			destroyLoop = true;
		
		}
	}
	
	IEnumerator Loop(){
			
			float localDelay = delay;
			int localRepeats = repeats;
			// -1 means effectively endless: the loop is capped at 1000 ticks, so a delay of 2 runs
			// for about 2000 seconds.
			if(localRepeats==-1){
				localRepeats=1000;
			}
			while(localRepeats>0 && !destroyLoop){
				yield return new WaitForSeconds(localDelay);
				// A force-destroy that arrives during the wait stops the loop here, before
				// outputOnRepeat is sent, but output below still fires.
				if(destroyLoop){
					localDelay = 0.1f;
					break;
				}
				if(this.outputOnRepeat != string.Empty && this.outputOnRepeat != " " && this.outputOnRepeat!="  "){
					logicLevel.dLOGIC_GAME(this.outputOnRepeat);
				}
				localRepeats--;
			}
			onLoop = false;
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
					logicLevel.dLOGIC_GAME(this.output);
				}
		
			if(this.loop){
					this.active_gl = false;
				}
	}
}
