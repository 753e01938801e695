using UnityEngine;
using System.Collections;

/// <summary>
/// Game logic step that forwards its output event after waiting time seconds.
/// </summary>
public class GL_Timer : GameLogic {
	
	public float time;
	
	private LogicLevel logicLevel;			// Referencia do gerenciador de logica do level
	
	// Use this for initialization
	void Start () {
	
		// Busca e pega a referencia do script LogicLevel a partir do GameObject LogicLevelGO
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {

	}	

	// Metodo manipulador do evento de entrada da GameLogic
	public void HandlerEvent(string eventInput){
		// Se a entrada do evento for igual a entrada do GameLogic atual e o primeira de execucao deste GameLogic eh verdadeira 
		if(eventInput == input && !active_gl){						
			StartCoroutine(Timer());			
			
			// Set before the wait, so matching events during the delay are ignored. With loop on,
			// it is cleared after the output is sent.
			active_gl = true;
		}
	}
	
	// Metodo que faz o gerenciamento e contabilizacao do tempo de delay 
	private IEnumerator Timer(){		
		// Aguarda o tempo setado
		yield return new WaitForSeconds(time);
		
		// Chamar o manipulador do evento da GameLogic seguinte, isto eh executar o seguinte
		if(output != "" || output != " " || output != "  "){				
			logicLevel.dLOGIC_GAME(output);	
		}	
		
		// Se for em loop
		if(loop){			
			// seta para que a proxima execucao possa ser realizada, inicializando a m'aquina de estado para o estado inicial
			active_gl = false;			
		}
	}	
}
