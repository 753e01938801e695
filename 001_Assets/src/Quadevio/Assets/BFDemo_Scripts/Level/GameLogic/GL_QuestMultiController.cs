using UnityEngine;

/// <summary>
/// Tracks a set of quest inputs, firing per-event outputs and output once every inputsQuest entry
/// has been triggered.
/// </summary>
public class GL_QuestMultiController : GameLogic {
	
	//VARIABLES PUBLICAS
	public string[] inputsQuest;
	public string output_onsomequestdonecount;
	public string[] input_selfDestruct;
	public bool[] inputsQuestTrigger;
	
	//VARIABLES PRIVADAS
	private bool allIsTrue;
	private int counterQuests;
	public bool onCounterController;
	
	//VARIABLES PRIVADAS - OTROS
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//Metodo generico de entrada al scrip, "eventInput" provendra de otro scrip ("output" de otro scrip ej: GL_OPERAND output "a" = GL_MessageQuests input "a")
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl){ //¿this.input = eventInput(methodName) si es q la instruccion no esta activa
			
			active_gl = true;
			onCounterController = true;
			counterQuests = 0;
			// Progress is cleared on each activation. inputsQuestTrigger must be at least as long
			// as inputsQuest.
			for(int a=0;a<inputsQuestTrigger.Length;a++) inputsQuestTrigger[a] = false;
		}
	}
	
	
	public void HandlerEvent_inputsQuests(string eventInput)
	{
		for(int a=0;a<inputsQuest.Length;a++){
			// A repeated event for an already marked quest still raises counterQuests and fires
			// the numbered output, so the count is of events, not distinct quests.
			if(eventInput == inputsQuest[a] && onCounterController){
				inputsQuestTrigger[a] = true;
				// The completion check runs before the per-event outputs, so output fires before
				// the last numbered output.
				CheckAllTriggers();
				logicLevel.dLOGIC_GAME.Invoke(output_onsomequestdonecount);
				counterQuests++;
				logicLevel.dLOGIC_GAME.Invoke(output_onsomequestdonecount+"_"+counterQuests);
			}
		}
	}
	
	public void HandlerEvent_selfDestruct(string eventInput)
	{
		for(int a=0;a<input_selfDestruct.Length;a++){
			if(eventInput == input_selfDestruct[a] && onCounterController){
				// Stops counting but leaves active_gl set, so HandlerEvent cannot restart this
				// controller afterwards.
				onCounterController = false; 
				break;
			}
		}
	}
	
	void CheckAllTriggers(){ //comprueba si todos los inputs estan a true
		
		allIsTrue = true;
		for(int a=0;a<inputsQuest.Length;a++){
			if(!inputsQuestTrigger[a]){
				allIsTrue = false;
				break;
			}
		}
		if(allIsTrue){
			if((output != "")||(output != " ")||(output != "  ")) logicLevel.dLOGIC_GAME.Invoke(output);
			if(loop) active_gl = false;
			onCounterController = false;
		}
	}
}
