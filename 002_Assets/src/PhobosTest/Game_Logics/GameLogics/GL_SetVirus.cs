/*
 * On its input event, configures the AppearVirus component on VirusesGO with a path, a virus
 * object and spawn settings, then starts it. Afterwards it forwards output through the LogicLevel
 * cached in Start and, unless loop is set, ignores later events.
 */
using UnityEngine;

public class GL_SetVirus : GameLogic {
	
	private LogicLevel logicLevel;
	
	//LOGIC VARS
	public int wayNumber;
	public int quantity;
	public float minDelayAppear;
	public float maxDelayAppear;
	public float pathDuration;
		public int lifePoints;
		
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
				AppearVirusOnScene();
				
				//block output 
				if(output != string.Empty && output != " " && output != "  ")
				logicLevel.dLOGIC_GAME.Invoke(output);
				
				if(loop == false){
					active_gl = true;
				}
			}
		}
	
	}
	
	
	private void AppearVirusOnScene(){
		GameObject virusesGO = GameObject.Find("VirusesGO");
		AppearVirus virusesApp = virusesGO.GetComponent(typeof(AppearVirus)) as AppearVirus;
		
		// Any way outside 1..6 falls back to 1, and the field keeps that value. For example, 0 or
		// 7 gives SplineWayVirusIn01, while 4 gives SplineWayVirusIn04.
		if(wayNumber < 1 || wayNumber > 6)
			wayNumber = 1;
		
		GameObject wayGO = GameObject.Find("SplineWayVirusIn0"+ wayNumber + ""); //hay 6 worldPaths
		GameObject virusPrefab = GameObject.Find("Virus_1");
		
		virusesApp.virus = virusPrefab;
		
		virusesApp.pathWay = wayGO;
		virusesApp.quantity = quantity;
		virusesApp.minDelay = minDelayAppear;
		virusesApp.maxDelay = maxDelayAppear;
		virusesApp.pathDuration = pathDuration;
		
		virusesApp.virLifePoints = lifePoints;
		
		// Set last, once every setting above has been assigned.
		virusesApp.startAppear = true;
		
		
	}
	
	
	
}
