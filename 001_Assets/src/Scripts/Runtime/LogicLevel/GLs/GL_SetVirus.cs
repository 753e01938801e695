using UnityEngine;

/// <summary>
/// Game logic step that configures the shared AppearVirus spawner and starts it.
/// </summary>
public class GL_SetVirus : GameLogic {
	
	public int wayNumber;
	public int quantity;
	public float minDelayAppear;
	public float maxDelayAppear;
	public float pathDuration;
	public int lifePoints;
	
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
			// The spawner is set before the output is forwarded, so the next step runs with the
			// viruses already requested.
			AppearVirusOnScene();						
											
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
	
	// Metodo responsavel por adicionar virus na cena
	private void AppearVirusOnScene(){
		// Buscar referencia do elemento GameObject com name VirusesGO que deve possuir a classe AppearVirus anexada
		AppearVirus appearVirus = GameObject.Find("VirusesGO").GetComponent(typeof(AppearVirus)) as AppearVirus;
		
		// Valida o numero da via
		if(wayNumber < 1 || wayNumber > 6){
			// Way numbers outside 1 to 6 fall back to 1. The field itself is overwritten, so the
			// corrected value stays for later runs. For example, way 4 looks up
			// "SplineWayVirusIn04".
			wayNumber = 1;
		}
		
		// Busca referencia da GameObject que eh um objeto virtual com o caminho de via para os virus
		GameObject pathWayGO = GameObject.Find("SplineWayVirusIn0"+wayNumber+"");
		
		// Seta os valores para os atributos da classe AppearVirus
		appearVirus.virus = GameObject.Find("Virus_1");
		appearVirus.pathWay = pathWayGO;
		appearVirus.quantity = quantity;
		appearVirus.minDelay = minDelayAppear;
		appearVirus.maxDelay = maxDelayAppear;
		appearVirus.pathDuration = pathDuration;
		appearVirus.virLifePoints = lifePoints;
		// The spawner is shared, so each run replaces the parameters set by any earlier run.
		appearVirus.startAppear = true;	
	}
}
