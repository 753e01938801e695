using UnityEngine;
using System.Collections;

/// <summary>
/// Game logic step that shows the left or right mouse click helper with the given offsets and
/// aspect, and hides it again when a self destruct event arrives.
/// </summary>
public class GL_ShowMouseClickHelper : GameLogic {

	/// <summary>
	/// Compared case-sensitively with "left" and "right". Any other value neither shows nor hides a
	/// helper.
	/// </summary>
	public string mouseBtnToShow; 		// 	variavel para informar qual o botao do mouse que tem informacao GUIH a ser exibido, sendo: left ou right
	public float xOffSet;
	public float yOffSet;
	public float aspect;
	/// <summary>
	/// The output is forwarded only after the helper is hidden, never when it is shown.
	/// </summary>
	public string[] input_selfDestruct; 	// Ponteiro que aponta para array de entradas de eventos (GLs) que definem quando o prefab de GUIH deve se auto destruir
	
	private LogicLevel logicLevel;			// Referencia do gerenciador de logica do level
	
	private MouseLClickGUIH mouseLClickGUIH;
	private MouseRClickGUIH mouseRClickGUIH;
	
	// Use this for initialization
	void Start () {
	
		// Busca e pega a referencia do script LogicLevel a partir do GameObject LogicLevelGO
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		// Busca e pega en referencia do script MouseLClickGUIH que esta anexado ao GO GUIHMouseLClick
		mouseLClickGUIH = GameObject.Find("GUIHMouseLClick").GetComponent(typeof(MouseLClickGUIH)) as MouseLClickGUIH;
		// Busca e pega en referencia do script MouseRClickGUIH que esta anexado ao GO GUIHMouseRClick
		mouseRClickGUIH = GameObject.Find("GUIHMouseRClick").GetComponent(typeof(MouseRClickGUIH)) as MouseRClickGUIH;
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
	
	// Metodo que desativa o helper do botao do mouse informado
	private IEnumerator SelfDestruct(){
		// Se o mouse que esta sendo informado para exibicao do helper eh o left
		if(mouseBtnToShow == "left"){
			// Desativa o componente ao qual esta anexado
			mouseLClickGUIH.enabled = false;
			// Seta os atributos de offset e aspect ratio
			mouseLClickGUIH.offset_X = 0.0f;
			mouseLClickGUIH.offset_Y = 0.0f;
			// Offsets go back to 0 and aspect to 1, so a later run does not start from old values.
			mouseLClickGUIH.aspect = 1.0f;
			
		}else if(mouseBtnToShow == "right"){
			// Desativa o componente ao qual esta anexado
			mouseRClickGUIH.enabled = false;
			// Seta os atributos de offset e aspect ratio
			mouseRClickGUIH.offset_X = 0.0f;
			mouseRClickGUIH.offset_Y = 0.0f;
			mouseRClickGUIH.aspect = 1.0f;
		}
		
		
		// The next step is started half a second after the helper is hidden.
		yield return new WaitForSeconds(0.5f);
		
		// Chamar o manipulador do evento do GameLogic seguinte, isto eh executar o seguinte
		if(output != "" || output != " " || output != "  "){				
			logicLevel.dLOGIC_GAME(output);	
		}	
					
		if(loop){
			// Only with loop on can a later input event show the helper again.
			active_gl = false;
		}
	}
	
	// Metodo que seta as variacoes das GUIH de acordo com os parametros recebidos, usados para o prefab de helper do mouse
	private void SetMouseHelper(){
		// Se for para exibir o mouse left
		if(mouseBtnToShow == "left"){	
			// Caso o componente ao qual esta anexado esteja desabilitado habilita o script
			if(!mouseLClickGUIH.enabled){
				mouseLClickGUIH.enabled = true;
			}
			// Seta os atributos de offset e aspect ratio
			mouseLClickGUIH.offset_X = xOffSet;
			mouseLClickGUIH.offset_Y = yOffSet;
			mouseLClickGUIH.aspect = aspect;
			
		}else if(mouseBtnToShow == "right"){
			// Caso o componente ao qual esta anexado esteja desabilitado habilita o script
			if(!mouseRClickGUIH.enabled){
				mouseRClickGUIH.enabled = true;
			}		
			// Seta os atributos de offset e aspect ratio
			mouseRClickGUIH.offset_X = xOffSet;
			mouseRClickGUIH.offset_Y = yOffSet;
			mouseRClickGUIH.aspect = aspect;
		}
	}
}
