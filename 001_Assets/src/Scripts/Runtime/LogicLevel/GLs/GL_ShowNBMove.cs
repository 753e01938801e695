using UnityEngine;
using System.Collections;

/// <summary>
/// Game logic step that shows the nanobot move helper at the given offsets and hides it when a self
/// destruct event arrives.
/// </summary>
public class GL_ShowNBMove : GameLogic {

	public float xOffSet;
	public float yOffSet;
	/// <summary>
	/// The output is forwarded only after the helper is hidden, never when it is shown.
	/// </summary>
	public string[] input_selfDestruct; 	// Ponteiro que aponta para array de entradas de eventos (GLs) que definem quando o prefab de GUIH deve se auto destruir
		
	private LogicLevel logicLevel;			// Referencia do gerenciador de logica do level
	
	private NanobotMoveGUIH nanobotMoveGUIH;
	
	// Use this for initialization
	void Start () {
	
		// Busca e pega a referencia do script LogicLevel a partir do GameObject LogicLevelGO
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		// Busca e pega en referencia do script NanobotMoveGUIH que esta anexado ao GO GUIHNBMove
		nanobotMoveGUIH = GameObject.Find("GUIHNBMove").GetComponent(typeof(NanobotMoveGUIH)) as NanobotMoveGUIH;
	}
	
	// Metodo manipulador do evento de entrada da GameLogic
	public void HandlerEvent(string eventInput){
		// Se a entrada do evento for igual a entrada do GameLogic atual e o primeira de execucao deste GameLogic eh verdadeira 
		if(eventInput == input && !active_gl){
			SetMouseHelper();
			
			// Set on every run, regardless of loop. Only the self destruct path clears it again,
			// and only with loop on.
			active_gl = true;
		}
	}
	
	// Metodo que associa Handler para os eventos passados retornados pelo parametro input_selfDestruct[]
	public void HandlerEvent_selfDestruct(string eventInput){
		for(int i=0; i<input_selfDestruct.Length; i++){
			if(eventInput == input_selfDestruct[i]){
				// Each matching event starts its own coroutine, so two matching events forward the
				// output twice.
				StartCoroutine(SelfDestruct());
				break;
			}
		}
	}
	
	// Metodo que desativa o helper de movimento do nanobot
	private IEnumerator SelfDestruct(){
		// Desativa o componente ao qual esta anexado
		nanobotMoveGUIH.enabled = false;
		// Seta os atributos de offset
		nanobotMoveGUIH.offset_X = 0.0f;
		// Offsets go back to 0, so a later run does not start from old values.
		nanobotMoveGUIH.offset_Y = 0.0f;

		// The next step is started half a second after the helper is hidden.
		yield return new WaitForSeconds(0.5f);
		
		// Chamar o manipulador do evento do GameLogic seguinte, isto eh executar o seguinte
		if(output != "" || output != " " || output != "  "){				
			logicLevel.dLOGIC_GAME(output);	
		}	
					
		if(loop){
			active_gl = false;
		}
	}
	
	// Metodo que seta as variacoes das GUIH de acordo com os parametros recebidos, usados para o prefab de helper do nanobot
	private void SetMouseHelper(){
		// Caso o componente ao qual esta anexado esteja desabilitado habilita o script
		if(!nanobotMoveGUIH.enabled){
			nanobotMoveGUIH.enabled = true;
		}
		// Seta os atributos de offset
		nanobotMoveGUIH.offset_X = xOffSet;
		nanobotMoveGUIH.offset_Y = yOffSet;		
	}
}
