using UnityEngine;

/// <summary>
/// Game logic step that turns one scene mitochondria, id 1 to 9, into a sick one when its input
/// event arrives, then forwards its output event.
/// </summary>
public class GL_SetSickMitocondria : GameLogic {

	public int mitocondriaId;				// Id of mitocondria to change
	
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
			// The change is made before the output is forwarded, so the next step already sees the
			// sick mitochondria.
			SetSickMitocondria();
			
			// Se a saida nao for vazia chamar o manipulador do evento do GameLogic seguinte, isto eh executar o seguinte
			if(output != "" && output != " " && output != "  "){				
				// An output that is empty, one space or two spaces counts as no output and ends
				// the chain here.
				logicLevel.dLOGIC_GAME(output);	
			}	
			
			// Se nao for em loop gl nao executa mais			
			if(!loop){
				// With loop off, later matching events are ignored. With loop on, every matching
				// event repeats the whole change.
				active_gl = true;
			}
		}
	}	
	
	// Metodo que configura a mitocondria indicada como doente
	private void SetSickMitocondria(){
		// Verifica se o id da mitocondria eh valido
		if(mitocondriaId < 1 || mitocondriaId > 9) {
			// Ids outside 1 to 9 change nothing, but HandlerEvent still forwards the output. The
			// upper limit keeps the id to one digit, so the fixed "0" prefix gives names such as
			// "mitocondria_p_03" for id 3.
			return;
		}
		
		// ************ MITOCONDRIA
		// Busca referência da GameObject Controladora das mitocondrias e dos seus filhos
		GameObject mitocondrias = GameObject.Find("mitocondrias");		
			
		// Busca referência da GameObject Mitocondria pai
		GameObject mitocondriaP = (GameObject)mitocondrias.transform.FindChild("mitocondria_p_0" + mitocondriaId).gameObject;
		
		// Se o nivel de processamento de widgets for marcado como LOW
		// seta e aplica os material de low para cada elemento do objeto instanciado 
		if(MasterGame.LOW_MODE ) {
			// In low mode the parent gets SetLowMaterialOnInstantiated before its parts are
			// rewired.
			mitocondriaP.AddComponent(typeof(SetLowMaterialOnInstantiated));	
		}
		
		// Busca referencia da GameObject mitocondria_0
		GameObject mitocondria_01 = (GameObject)mitocondriaP.transform.FindChild("mitocondria_0" + mitocondriaId).gameObject;
			
		// Busca referencia do componente TransformGlucosaToATP da mitocondria
		TransformGlucosaToATP transformGlucosaToATP = mitocondriaP.GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP;
		// Ativa o script TransformGlucosaToATP
		transformGlucosaToATP.enabled = true;
		
		// seta o canal de render do script TransformGlucosaToATP para render da mitocondria doente
		transformGlucosaToATP.mitocondriaRender = mitocondria_01;
			
		// Busca referencia do componente VisorSwitchMaterial da mitocondria pai
		VisorSwitchMaterial visorSwitchMaterial = mitocondriaP.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		// Atualiza a variavel energia do VisorSwitchMaterial da mitocondria pai com a energia minima inicial da mitocondria
		visorSwitchMaterial.energy = transformGlucosaToATP.minLvlEnergy;
		
		// Associa o script FlickerMitocondria para a GameObject da mitocondria doente
		mitocondria_01.AddComponent(typeof(FlickerMitocondria));
				
		// Busca referencia da GameObject mitocondria_trans na pasta Resources
		// Instancia um objeto como GameObject e retorna o tipo do objeto a partir da classe Object
    	GameObject mitocondriaTrans = Instantiate(Resources.Load("cell/mitocondria_trans")) as GameObject;
		
		// Se o nivel de processamento de widgets for marcado como LOW
		// seta e aplica os material de low para cada elemento do objeto instanciado 
		if(MasterGame.LOW_MODE) {
			// The transparent copy is a new instance, so it needs its own low material component
			// in low mode.
			mitocondriaTrans.AddComponent(typeof(SetLowMaterialOnInstantiated));	
		}
	
		// Seta a referencia de mitocondriaTransRelated para a mitocondria pai do objeto mitocondria_transparente
		transformGlucosaToATP.mitocondriaTransRelated = mitocondriaTrans;
		
		// Busca referencia das GameObjects de mitocondria_transparente 
		GameObject into_mitocondria = (GameObject)mitocondriaTrans.transform.FindChild("into_mitocondria").gameObject;
		GameObject mito_mem_in = (GameObject)mitocondriaTrans.transform.FindChild("mito_mem_in").gameObject;
		GameObject in_out_mito = (GameObject)mitocondriaTrans.transform.FindChild("in_out_mito").gameObject;
		GameObject mito_mem_out = (GameObject)mitocondriaTrans.transform.FindChild("mito_mem_out").gameObject;
		
		// Busca  e pega referencia do componente VisorSwitchMaterial da GameObject into_mitocondria
		transformGlucosaToATP.visorSwitchMaterialMT01 = into_mitocondria.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;	
		
		// Busca e pega referencia do componente VisorSwitchMaterial da GameObject mito_mem_in
		transformGlucosaToATP.visorSwitchMaterialMT02 = mito_mem_in.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;	
		
		// *** Associa e configura os scripts de ControllRenderMitocondria
		// ***************************************************************
		ControllRenderMitocondria controllRenderMitocondria; 
		// Each of the four transparent parts gets its own ControllRenderMitocondria, and all four
		// point at the same TransformGlucosaToATP.
		controllRenderMitocondria = into_mitocondria.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria;
		controllRenderMitocondria.transformGlucosaToATP = transformGlucosaToATP;
		
		controllRenderMitocondria = mito_mem_in.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria;
		controllRenderMitocondria.transformGlucosaToATP = transformGlucosaToATP;
		
		controllRenderMitocondria = in_out_mito.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria;
		controllRenderMitocondria.transformGlucosaToATP = transformGlucosaToATP;
		
		controllRenderMitocondria = mito_mem_out.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria;
		controllRenderMitocondria.transformGlucosaToATP = transformGlucosaToATP;
		
		// Seta as posicoes das GameObjects das mitocondrias transparentes para as mesmas das para a mitocondria normal
		mitocondriaTrans.transform.position = mitocondriaP.transform.position;
		// Rotation and scale are copied along with the position, so the transparent copy lines up
		// with the parent.
		mitocondriaTrans.transform.rotation = mitocondriaP.transform.rotation;
		mitocondriaTrans.transform.localScale = mitocondriaP.transform.localScale;
		
		// Desativa as renderizacoes da GameObject da mitocondria transparente pai e todos seus filhos
		GameObjectsUtils.ActivateGORendersIncludeChildrens(mitocondriaTrans, false);
		
		// Destroi a GameObject referente ATP de dentro da mitocondria
		GameObject atp = (GameObject)mitocondriaP.transform.FindChild("ATP").gameObject;
		// Destroy takes effect at the end of the frame, so the ATP object still exists for the
		// rest of this frame.
		Destroy(atp);					
	}
}
