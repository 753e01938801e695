using UnityEngine;

/// <summary>
/// Counts input_onevent events after activation and fires output when the count reaches numToCount.
/// </summary>
public class GL_QuestCounter : GameLogic {
	
	//VARIABLES PUBLICAS
	public string input_onevent;
	public string output_oneventcount;
	public int numToCount;
	
	//VARIABLES PRIVADAS
	private int counter;
	private bool onCounter;
	
	//VARIABLES PRIVADAS - OTROS
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	//Metodo generico de entrada al scrip, "eventInput" provendra de otro scrip ("output" de otro scrip ej: GL_OPERAND output "a" = GL_Level_CustomHUD input "a")
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl){ //¿this.input = eventInput(methodName) si es q la instruccion no esta activa
			
			// Each activation restarts the count from zero.
			counter = 0;
			onCounter = true;
			active_gl = true;
		}
	}
	//Metodo generico de entrada al scrip, "eventInput" provendra de otro scrip ("output" de otro scrip ej: GL_OPERAND output "a" = GL_Level_CustomHUD input "a")
	public void HandlerEvent_innerInputs(string eventInput)
	{
		if(eventInput == input_onevent && onCounter){ 
			Count();
		}
	}
	
	void Count(){
		
		if(counter < numToCount){
			counter++;
			// Fires a numbered output per event. For example, with output_oneventcount "step", the
			// third event invokes "step_3".
			logicLevel.dLOGIC_GAME.Invoke(output_oneventcount+"_"+counter);
		}
		// Counting stops here. With numToCount 0, the first event lands here directly and fires
		// output.
		if(counter == numToCount){
			if((output != "")||(output != " ")||(output != "  ")) logicLevel.dLOGIC_GAME.Invoke(output);	//Llamada a otro scrip que contenga metodo con nombre "this.output"
			if(loop) active_gl = false;
			onCounter = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
