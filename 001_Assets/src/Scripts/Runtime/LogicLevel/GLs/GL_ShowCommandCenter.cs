using UnityEngine;

/// <summary>
/// Game logic step that shows or hides the command center, optionally plays its entry animation,
/// and adds or removes the 3D arrow helper.
/// </summary>
public class GL_ShowCommandCenter : GameLogic {

	public bool show;						// variavel que define se deve exibir(true) ou ocultar(false) o commandCenter
	/// <summary>
	/// Independent of show, so the animation also plays when hiding.
	/// </summary>
	public bool anim;						// variavel define se deve animar (true) ou nao animar(false) a entrada do commandCenter
	/// <summary>
	/// With false, an arrow clone already under the command center is removed. With true, one is
	/// added only if missing.
	/// </summary>
	public bool arrow;						// variavel define se deve exibir setas na parte inferior do commandCenter ou nao exibir 
	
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
			ShowCommandCenter();
						
			// Se a saida nao for vazia chamar o manipulador do evento do GameLogic seguinte, isto eh executar o seguinte
			if(output != "" || output != " " || output != "  "){				
				logicLevel.dLOGIC_GAME(output);	
			}	
			
			// Se nao for em loop gl nao executa mais			
			if(!loop){
				active_gl = true;
			}
		}	
	}
	
	// Metodo que ativa e desativa elementos da cena 
	private void ShowCommandCenter(){
		// ************ COMMAND CENTER
		//Busca referencia da GameObject commandCenter pelo nome 
		GameObject commandCenter = GameObject.Find("CommandCenter");	
		//Busca e pega a referencia do script VisorSwitchMaterial a partir da GameObject commandCenter
		VisorSwitchMaterial visorSwitchMaterialCC = commandCenter.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;		
		
		// Se show eh verdadeiro		
		if(show){
			// Habilita o script VisorSwitchMaterial a partir da referencia do GameObject commandCenter 
			visorSwitchMaterialCC.enabled = true;			
			
			// Ativa a renderizacao do commandCenter
			GameObjectsUtils.ActivateGORendersIncludeChildrens(commandCenter, true);
			
		}else{
			// Desabilita o script VisorSwitchMaterial a partir da referencia do GameObject commandCenter
			visorSwitchMaterialCC.enabled = false;				
			
			// Desativa a renderizacao do commandCenter
			GameObjectsUtils.ActivateGORendersIncludeChildrens(commandCenter, false);
		}
		
		// Se anim for verdadeiro anima o objeto commandCenter
		if(anim){
			// Plays the "transformer" clip through the legacy Animation component, which the
			// command center must have.
			commandCenter.animation.Play("transformer");
		}
		
		// Helpers
		SetHelper3D(commandCenter);	
	}
	

	private void SetHelper(GameObject commandCenter){
		
		// Se arrow for false verifica se existe arrowdown em commandCenter. Se existe remove senao nada fazer
		if(!arrow){
			Transform arrowDown = (Transform)commandCenter.transform.FindChild("GUIHArrowDown(Clone)");
			if(arrowDown != null){
				Destroy(arrowDown.gameObject);
			}
		}else{
			// Se arrow for true verifica se exite arrowdown em commandCenter. Se existe nada faz, senao instancia um e anexa em commandCenter
			Transform arrow = (Transform)commandCenter.transform.FindChild("GUIHArrowDown(Clone)");
			if(arrow == null){
				// Busca referencia da gameObject arrowDown
				GameObject arrowDown = GameObject.Find("GUIHArrowDown");
				// Instancia a GameObject arrowDown a partir de GameObject existente na cena com as transformacoes de commandCenter 
				GameObject arrowDownInst = Instantiate(arrowDown, commandCenter.transform.position, commandCenter.transform.rotation) as GameObject;
				arrowDownInst.name = "GUIHArrowDown(Clone)";
				arrowDownInst.tag = "arrowDownTag";
				// Seta o pai do objeto instanciado para a gameObject commandCenter 
				arrowDownInst.transform.parent = commandCenter.transform;
				// Busca e referencia que pega o scripe ArrowGUIH pela GameObject instanciada 
				ArrowGUIH arrowGUIH = arrowDownInst.GetComponent(typeof(ArrowGUIH)) as ArrowGUIH;
				// Ativa o script
				arrowGUIH.enabled = true;
			}	
		}			
	}
	
	/// <summary>
	/// Adds or removes the 3D arrow under the command center. The clone is found again by its fixed
	/// name, so the name searched here and the name set below must stay equal, or each run adds
	/// another arrow.
	/// </summary>
	private void SetHelper3D(GameObject commandCenter){
		
		// Se arrow for false verifica se existe arrow3D em commandCenter. Se existe remove senao nada fazer
		if(!arrow){
			Transform arrowDown = (Transform)commandCenter.transform.FindChild("GUIHArrow3D(Clone)");
			if(arrowDown != null){
				// Destroy is deferred to the end of the frame, so the clone is still found by name
				// until then.
				Destroy(arrowDown.gameObject);
			}
		}else{
			// Se arrow for true verifica se exite arrow3D em commandCenter. Se existe nada faz, senao instancia um e anexa em commandCenter
			Transform arrow = (Transform)commandCenter.transform.FindChild("GUIHArrow3D(Clone)");
			// At most one arrow is kept: a clone is created only when none is found under the
			// command center.
			if(arrow == null){
				// Busca referencia da gameObject arrow3D
				GameObject arrow3D = GameObject.Find("GUIHArrow3D");
				// Instancia a GameObject arrow3D a partir de GameObject existente na cena com as transformacoes de commandCenter 
				GameObject arrowDownInst = Instantiate(arrow3D, commandCenter.transform.position, commandCenter.transform.rotation) as GameObject;
				// Renamed from Unity's default clone name, so the search above can find it on
				// later runs.
				arrowDownInst.name = "GUIHArrow3D(Clone)";
				arrowDownInst.tag = "arrow3DTag";
				// Seta o pai do objeto instanciado para a gameObject commandCenter 
				arrowDownInst.transform.parent = commandCenter.transform;
				// Busca e referencia que pega o scripe Arrow3DGUIH pela GameObject instanciada 
				Arrow3DGUIH arrowDownGUIH = arrowDownInst.GetComponent(typeof(Arrow3DGUIH)) as Arrow3DGUIH;
				// Ativa o script
				arrowDownGUIH.enabled = true;
			}	
		}			
	}
}
