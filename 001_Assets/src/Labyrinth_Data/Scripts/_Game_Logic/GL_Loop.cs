/*
 * After its trigger, sends outputOnRepeat a set number of times, one every delay seconds, then
 * sends output. A separate event named by inputForceDestroy can end the run early.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 618

public class GL_Loop : GameLogic {
	public float delay;
	public int repeats;
	public string outputOnRepeat;
	public string inputForceDestroy;
	private bool onLoop = false;
	private bool destroyLoop = false;
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void HandlerEvent (string eventInput){
		if(eventInput == input && active_gl == false){
			StartCoroutine(Loop());
			onLoop = true;
			active_gl = true;
		}
	}
	
	/// <summary>
	/// Takes effect only while a run is in progress.
	/// </summary>
	public void HandlerEvent_selfDestruct (string eventInput){
		if(eventInput == inputForceDestroy && onLoop == true){
			destroyLoop = true;
		}
	}
	
	IEnumerator Loop(){
		float time = delay;	
		int repeatsStart = repeats;
		// A repeats value of -1 runs up to 1000 times. For example, delay 2 with repeats 3 sends
		// outputOnRepeat at 2, 4 and 6 seconds and then output; repeats 0 goes straight to output.
		if (repeats == -1){
			repeats = 1000;
		}
		while (repeats > 0 && destroyLoop == false){
			yield return new WaitForSeconds (time);			
			// The stop flag is checked right after each wait, so a stop that arrives during the
			// wait cancels the send that was due.
			if (destroyLoop == true){
				time = 0.1f;
				break;
			}
			
			if(outputOnRepeat != "" || outputOnRepeat != " " || outputOnRepeat != "  "){
				logicLevel.dLOGIC_GAME(outputOnRepeat);
			}
			repeats --;							
		}
		
		onLoop = false;
		// Restores the configured count, because the loop counts the field itself down.
		repeats = repeatsStart;
				
		if(output != "" || output != " " || output != "  "){
			logicLevel.dLOGIC_GAME(output);
		}
		
		if(loop == true){
			active_gl = false;
		}
    }
}
