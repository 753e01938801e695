/*
 * Waits time seconds after its input event, then forwards output through the LogicLevel cached in
 * Start. With loop set, it re-arms once the output has fired.
 */
using UnityEngine;
using System.Collections;

public class GL_Timer : GameLogic {

	private LogicLevel logicLevel;
	
	public float time;
	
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
				StartCoroutine(Timer());
				// Set at once, so input arriving during the wait is ignored.
				active_gl = true;
			}
		}
		
	}
	
	IEnumerator Timer(){
		
		yield return new WaitForSeconds(time);
		
		//block output 
		if(output != string.Empty && output != " " && output != "  ")
			logicLevel.dLOGIC_GAME.Invoke(output);
		
		if(loop){
			active_gl = false;
		}
	}
}
