/*
 * Shows an on-screen timed message when its input event arrives: after a half-second wait it
 * clones the GUIShowInfoTimer template, configures its ShowInfoTimerGUI and records the clone as
 * the level's current message. Output goes back onto logicLevel.dLOGIC_GAME either when the
 * display time ends or when a self-destruct event removes the message early; the destroyed flag
 * keeps the timed path from sending it as well. Other events hide or show the clone, or strip this
 * component's handlers and remove the component.
 */
using UnityEngine;
using System.Collections;

public class GL_MessageControl : GameLogic {
	
	public string nameMsg;
	public float timeToAppear;
	public int avatarImage;
	public bool specialSound;
	
	/// <summary>
	/// Any of these event names dismisses the message, but only while a clone exists and is being
	/// shown.
	/// </summary>
	public string[] input_selfDestruct;
	/// <summary>
	/// Any of these event names removes this component, whether or not it has run, without touching
	/// a displayed clone.
	/// </summary>
	public string[] input_selfDestructFromQueue;
	public string input_invisible;
	public string input_visible;
	
	private bool showingThis;
	private bool destroyed;
	private string messageTree;
	private string messageTreeParent;
	private GameObject showInfoTimer;
	private LevelMessages levelMessages;
	private GameObject messageGO;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
		levelMessages = GameObject.Find("LogicLevelGO").GetComponent(typeof(LevelMessages)) as LevelMessages;	
		showInfoTimer = GameObject.Find("GUIShowInfoTimer");
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			StartCoroutine(SetMessage());
			this.active_gl = true;
		
		}
		
	}
	
	public void HandlerEvent_selfDestruct(string eventInput){
		
		for(int i=0; i<input_selfDestruct.Length; i++){
			
			if(eventInput==input_selfDestruct[i] && messageGO!=null && showingThis){
		
				StartCoroutine(SelfDestruct());
				
				break;
				
			}
			
		}
		
	}
	
	public void HandlerEvent_selfDestructFromQueue(string eventInput){
		
		for(int i=0; i<input_selfDestructFromQueue.Length; i++){
			
			if(eventInput==input_selfDestructFromQueue[i]){
		
				DestroyDelegates();
				
				//This object destroyed
				Destroy(this);
				
				break;
				
			}
			
		}
		
	}
	
	public void HandlerEvent_invisible(string eventInput){
		
		if(eventInput==input_invisible && messageGO!=null){
			
			ShowInfoTimerGUI showinfotimer = messageGO.GetComponent(typeof(ShowInfoTimerGUI)) as ShowInfoTimerGUI;
			showinfotimer.invisible = true;
		
		}
		
	}
	
	public void HandlerEvent_visible(string eventInput){
		
		if(eventInput==input_visible && messageGO!=null){
			
			ShowInfoTimerGUI showinfotimer = messageGO.GetComponent(typeof(ShowInfoTimerGUI)) as ShowInfoTimerGUI;
			showinfotimer.invisible = false;
		
		}
		
	}
	
	IEnumerator SetMessage(){
		
		yield return new WaitForSeconds(0.5f);
		
		messageTreeParent = "selbevel_language/messages";
			
		GameObject localShowInfoTimer = Instantiate(showInfoTimer) as GameObject;
		localShowInfoTimer.transform.parent = showInfoTimer.transform.parent.FindChild("ClonesInfoTimer");
		localShowInfoTimer.name = "GUIShowInfoTimer(Clone)";
		localShowInfoTimer.tag = "infoTimerTag";
		localShowInfoTimer.layer = LayerMask.NameToLayer("Default");
		
		ShowInfoTimerGUI showInfoTimerGUI = localShowInfoTimer.GetComponent(typeof(ShowInfoTimerGUI)) as ShowInfoTimerGUI;
		showInfoTimerGUI.msgControlRelated = this;
		showInfoTimerGUI.nameMsg = nameMsg;//name of message
		showInfoTimerGUI.xmlTreeParent = messageTreeParent;
		// -1 keeps the message up indefinitely; then the timed output below never runs, and only a
		// self-destruct event sends output.
		if(timeToAppear == -1){
			showInfoTimerGUI.timeOnScreen = float.PositiveInfinity;
		}else{
			showInfoTimerGUI.timeOnScreen = timeToAppear;	
		}
		showInfoTimerGUI.withAnimationIn = false;
		showInfoTimerGUI.withAnimationOut = false;
		showInfoTimerGUI.isTutorial = specialSound;
		// Converts the configured avatar number into avatarNum: 3 gives 2, while 1 or 0 gives 0
		// after clamping. The field itself is changed.
		avatarImage--;
		
		if(avatarImage<0){
			avatarImage = 0;	
		}
		
		showInfoTimerGUI.avatarNum = this.avatarImage;
		showInfoTimerGUI.enabled = true;
		
		levelMessages.currentMessage = localShowInfoTimer;
		messageGO = localShowInfoTimer;
		showingThis = true;
		
		if(timeToAppear != -1f){
			
			yield return new WaitForSeconds(this.timeToAppear);
			
			// Skipped while destroyed has been set by SelfDestruct during the wait.
			if(!destroyed && (this.output != string.Empty && this.output != " " && this.output!="  ")){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(this.loop){
				this.active_gl = false;
				destroyed = false;
			}
			
		}
		
	}
	
	IEnumerator SelfDestruct(){
			
			// Clearing showingThis first stops further self-destruct events from starting this
			// coroutine again for the same clone.
			showingThis = false;
			destroyed = true;
			Destroy(messageGO);
			yield return new WaitForSeconds(0.5f);
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
				}
		
			// In loop mode the component can be triggered again; otherwise its handlers are
			// removed, so later events are ignored.
			if(this.loop){
					this.active_gl = false;
					destroyed = false;
			}else{
				
			DestroyDelegates();
			
			}
	}
	
	/// <summary>
	/// Unsubscribes the handlers from logicLevel.dLOGIC_GAME; the visibility handlers are removed
	/// only when their input names are set.
	/// </summary>
	void DestroyDelegates(){
		
		logicLevel.dLOGIC_GAME -= this.HandlerEvent;
		logicLevel.dLOGIC_GAME -= this.HandlerEvent_selfDestruct;
		if(this.input_invisible!=string.Empty){
			logicLevel.dLOGIC_GAME -= this.HandlerEvent_invisible;
		}
		if(this.input_visible!=string.Empty){
			logicLevel.dLOGIC_GAME -= this.HandlerEvent_visible;
		}
	}
}
