/*
 * Shows a timed on-screen message when a matching event string arrives through
 * logicLevel.dLOGIC_GAME, by cloning the GUIShowInfoTimer template and setting up its
 * ShowInfoTimerGUI. Start caches the LogicLevel, LevelMessages and the template, so the handlers
 * rely on Start having run first. HandlerEvent starts SetMessage once per activation. The clone is
 * then removed either by a self-destruct event or left to its own timer. Both paths raise output
 * and, when loop is set, clear active_gl so the message can be shown again.
 */
using UnityEngine;
using System.Collections;

public class GL_MessageControl : GameLogic
{

	public string nameMsg;
	/// <summary>
	/// Seconds the message stays on screen. A value of -1 means it stays indefinitely: timeOnScreen
	/// becomes Mathf.Infinity and SetMessage raises no output.
	/// </summary>
	public float timeToAppear;
	/// <summary>
	/// One-based avatar index, decremented and clamped at 0 before it is passed on as avatarNum.
	/// For example, 3 gives 2 and 0 gives 0. The field itself is changed, so a looped message gets
	/// a lower index each time until it reaches 0.
	/// </summary>
	public int avatarImage;
    public bool specialSound = false;
	public string[] input_selfDestruct;
	public string[] input_selfDestructFromQueue;
	public string input_invisible;
	public string input_visible;

	/// <summary>
	/// True while this component's clone is on screen. Self-destruct events are ignored unless it
	/// is set.
	/// </summary>
	private bool showingThis=false;
	/// <summary>
	/// Set by SelfDestruct so that the timer branch of SetMessage does not raise output again after
	/// an early removal.
	/// </summary>
	private bool destroyed=false;

	private string messageTree;
	private string messageTreeParent;
	
	private GameObject showInfoTimer;
	private LevelMessages levelMessages;
	private GameObject messageGO;
	// Use this for initialization
	private LogicLevel logicLevel;
	void Start () 
	{
		// Both lookups need a scene object named LogicLevelGO, and every handler uses logicLevel.
		logicLevel=GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel))as LogicLevel;
		levelMessages=GameObject.Find("LogicLevelGO").GetComponent(typeof(LevelMessages))as LevelMessages;
		// The template's parent must have a child named ClonesInfoTimer, which SetMessage uses as
		// the holder for clones.
		showInfoTimer=GameObject.Find("GUIShowInfoTimer");

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void HandlerEvent(string eventInput)
	{
		// active_gl blocks re-entry while a message is pending. It is only cleared again when loop
		// is set.
		if(eventInput==input && !active_gl)
		{
			StartCoroutine(SetMessage());
			active_gl=true;
		}
	}
	public void HandlerEvent_selfDestruct(string eventInput)
	{
		for(int i=0;i<input_selfDestruct.Length;i++)
		{
			// Requires a live clone from this component. Events that arrive before SetMessage has
			// created one do nothing.
			if(eventInput==input_selfDestruct[i] && messageGO!=null && showingThis)
			{
				StartCoroutine(SelfDestruct());
				break;
			}

		}
	}
	public void HandlerEvent_selfDestructFromQueue(string eventInput)
	{
		for(int i=0;i<input_selfDestructFromQueue.Length;i++)
		{
			if(eventInput==input_selfDestructFromQueue[i])
			{
				// Unsubscribes and removes the component whether or not a message is showing. A
				// clone already on screen is not destroyed here.
				DestroyDelegates();
				Destroy(this);
				break;
			}
			
		}
	}
	public void HandlerEvent_invisible(string eventInput)
	{
		if(eventInput==input_invisible && messageGO!=null)
		{
			// Hides the clone without removing it. HandlerEvent_visible reverses this through the
			// same invisible flag.
			ShowInfoTimerGUI showInfoTimerTmp =messageGO.GetComponent(typeof(ShowInfoTimerGUI))as ShowInfoTimerGUI;
			showInfoTimerTmp.invisible=true;
		}
	}
	public void HandlerEvent_visible(string eventInput)
	{
		if(eventInput==input_visible && messageGO!=null)
		{
			ShowInfoTimerGUI showInfoTimerTmp =messageGO.GetComponent(typeof(ShowInfoTimerGUI))as ShowInfoTimerGUI;
			showInfoTimerTmp.invisible=false;
		}
	}
    IEnumerator SetMessage()
    {
		// A self-destruct event during this half-second delay finds messageGO null and is dropped.
		yield return new WaitForSeconds(0.5f);
		messageTreeParent="selbevel_language/messages";

			GameObject showInfoTimerTmp = Instantiate(showInfoTimer)as GameObject;
			// Clones are grouped under ClonesInfoTimer and tagged infoTimerTag.
			showInfoTimerTmp.transform.parent= showInfoTimer.transform.parent.FindChild("ClonesInfoTimer");
			showInfoTimerTmp.name="GUIShowInfoTimer(Clone)";
			showInfoTimerTmp.tag="infoTimerTag";
		showInfoTimerTmp.layer = LayerMask.NameToLayer("Default");
			ShowInfoTimerGUI showInfoTimerGUIHTmp = showInfoTimerTmp.GetComponent(typeof(ShowInfoTimerGUI))as ShowInfoTimerGUI;
			showInfoTimerGUIHTmp.msgControlRelated=this;
			showInfoTimerGUIHTmp.nameMsg=nameMsg;
			showInfoTimerGUIHTmp.xmlTreeParent=messageTreeParent;
			if(timeToAppear==-1)
				showInfoTimerGUIHTmp.timeOnScreen= Mathf.Infinity;
			else
				showInfoTimerGUIHTmp.timeOnScreen= timeToAppear;
			showInfoTimerGUIHTmp.withAnimationIn=false;
			showInfoTimerGUIHTmp.withAnimationOut=false;
            showInfoTimerGUIHTmp.isTutorial = specialSound;
			avatarImage--;
			if(avatarImage<0)
				avatarImage=0;
			showInfoTimerGUIHTmp.avatarNum=avatarImage;
			showInfoTimerGUIHTmp.enabled=true;
		// Registers the clone as the level's current message.
		levelMessages.currentMessage = showInfoTimerTmp;
			messageGO=showInfoTimerTmp;
			showingThis=true;
		// Only a finite duration waits and then raises output. With -1 the coroutine ends here,
		// and output comes only from SelfDestruct.
		if(timeToAppear!=-1)
			{
				yield return new WaitForSeconds(timeToAppear);
				// Skips output if SelfDestruct already removed the message during the wait.
				if(!destroyed && 
				   (output!="" || output!=" "||output!="  "))
				{
					logicLevel.dLOGIC_GAME(output);
				}
				if(loop)
				{
					active_gl=false;
					destroyed=false;
				}
			}

    }
	IEnumerator SelfDestruct()
	{
		showingThis=false;
		destroyed=true;
		// The clone disappears immediately, while output is raised half a second later.
		Destroy(messageGO);
		yield return new WaitForSeconds(0.5f);
		if(output!="" || output!=" "||output!="  ")
		{
			logicLevel.dLOGIC_GAME(output);
		}
		// With loop the handler can fire again. Otherwise the event subscriptions are dropped.
		if(loop)
		{
			active_gl=false;
			destroyed=false;
		}
			else
			DestroyDelegates();
		
	}
	void DestroyDelegates()
	{
		logicLevel.dLOGIC_GAME-=HandlerEvent;
		logicLevel.dLOGIC_GAME-=HandlerEvent_selfDestruct;
		// The visibility handlers are only unsubscribed when their input strings are non-empty.
		if(input_invisible!="")
			logicLevel.dLOGIC_GAME-=HandlerEvent_invisible;
		if(input_visible!="")
			logicLevel.dLOGIC_GAME-=HandlerEvent_visible;
		
	}

}
