using UnityEngine;

/// <summary>
/// Game logic step that shows or hides the command center name by enabling or disabling
/// CCNameOnScene.
/// </summary>
public class GL_ShowCCName : GameLogic {

	public bool showName;					// variavel que define se deve exibir(true) ou ocultar(false)
	
	private LogicLevel logicLevel;			// Referencia do gerenciador de logica do level
	
	/// <summary>
	/// Looked up again on every run, not cached in Start.
	/// </summary>
	private GameObject commandCenter;		// Referencia da GameObject do commandCenter	
	
	private CCNameOnScene ccNameOnScene;
		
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
			SetCCName();
						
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
	
	private void SetCCName() {
		//Busca referencia da GameObject commandCenter pelo nome 
		commandCenter = GameObject.Find("CommandCenter");	
		//Busca e pega a referencia do script CCNameOnScene a partir da GameObject commandCenter
		ccNameOnScene = commandCenter.GetComponent(typeof(CCNameOnScene)) as CCNameOnScene;	
		// Only the component is toggled. The command center object and its renderers are left as
		// they are.
		ccNameOnScene.enabled = showName;
	}
	
}
