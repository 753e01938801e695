/*
 * On its input event, enables or disables the CCNameOnScene component of CommandCenter according
 * to showName. It then forwards output through the LogicLevel cached in Start and, unless loop is
 * set, ignores later events.
 */
using UnityEngine;

public class GL_ShowCCName : GameLogic {
	
	private LogicLevel logicLevel;
	
		//vars logic
		private GameObject commandCenter;
		private CCNameOnScene ccNameOnScene;
		public bool showName;
	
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
				SetCCName();
				
				//block output 
				if(output != string.Empty && output != " " && output != "  ")
					logicLevel.dLOGIC_GAME.Invoke(output);
				
				if(loop == false){
					active_gl = true;
				}
			}
		}
		
	}

	private void SetCCName(){
		
		commandCenter = GameObject.Find("CommandCenter");
		ccNameOnScene = commandCenter.GetComponent(typeof(CCNameOnScene)) as CCNameOnScene;

		// Only the enabled flag changes and the component stays attached, so a later trigger with
		// the opposite showName can turn it back on.
		ccNameOnScene.enabled = showName;
		
	}	
	
	
}
