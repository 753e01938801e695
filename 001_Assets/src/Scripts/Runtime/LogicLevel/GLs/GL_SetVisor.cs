using UnityEngine;

/// <summary>
/// Game logic step that selects a visor through VisorControl and flags the change.
/// </summary>
public class GL_SetVisor : GameLogic {

	/// <summary>
	/// Passed to VisorControl as it is. No range check is made here.
	/// </summary>
	public int visor;						// Numero do visor que se deseja selecionar
	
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
			// The visor is switched before the output is forwarded to the next step.
			SetVisor();
			
			// Se a saida nao for vazia chamar o manipulador do evento do GameLogic seguinte, isto eh executar o seguinte
			if(output != "" && output != " " && output != "  "){				
				logicLevel.dLOGIC_GAME(output);	
			}	
			
			// Se nao for em loop gl nao executa mais			
			if(!loop){
				active_gl = true;
			}
		}
	}	
	
	// Metodo que seleciona o visor
	private void SetVisor(){
		// Busca referencia da GameObject VisorControlGO
		VisorControl visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		// Seta o visor selecionado
		visorControl.visorSelected = visor;
		// Informa que houve mudanca de visor para o VisorControl
		visorControl.changed = true;
	}
}
