using UnityEngine;

/// <summary>
/// Game logic step that plays or stops one music track, chosen by number, when its input event
/// arrives.
/// </summary>
public class GL_SoundTrackControl : GameLogic {

	/// <summary>
	/// Read once in Start to pick the track. The track object is loaded for any number, but only 1
	/// to 10 are played or stopped.
	/// </summary>
	public int trackNumber;									// Numero do track trilha
	/// <summary>
	/// Lowercased in place by the handler, so "Play" and "PLAY" both match "play". Any other value
	/// only forwards the output.
	/// </summary>
	public string control;
	
	private LogicLevel logicLevel;							// Referencia do gerenciador de logica do level
	private string currentTrackName;						// Nome do track atual que tocando
	private string trackName;								// nome do track que sera tocado
	private GameObject track;								// Referencia da GameObject da trilha
	
	private GameObject soundMusic;							// GameObject de controle de som musica

	
	// Use this for initialization
	void Start () {
	
		// Busca e pega a referencia do script LogicLevel a partir do GameObject LogicLevelGO
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
				
		
		// Busca referencia da GameObject SoundMusic 
		soundMusic = GameObject.Find("SoundMusic");
		
		
		// Busca referencia da GameObject pelo nome Track_trackNumber_music
		currentTrackName = "Track_" + trackNumber + "_music";
		
		// An existing track with this name is reused, so steps sharing a number share one object.
		// Track 2 looks for "Track_2_music" and otherwise loads "Tracks/Track_2_music".
		GameObject trackSearch = GameObject.Find(currentTrackName);
		
		// Se o GameObject existir
		if(trackSearch != null){
			track = trackSearch;
		}else{
			// Instancia o objeto a partir do parametro currentTrackName
			track = Instantiate(Resources.Load("Tracks/" + currentTrackName)) as GameObject;
			// Named so that later lookups for the same number find this instance instead of
			// loading another copy.
			track.name = currentTrackName;	
			// Associa o objeto track como um GameObject filho do objeto controlador de som musica SoundMusic
			track.transform.parent = soundMusic.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	// Metodo manipulador do evento de entrada da GameLogic
	public void HandlerEvent(string eventInput){
		// Se a entrada do evento for igual a entrada do GameLogic atual e o primeira de execucao deste GameLogic eh verdadeira 
		if(eventInput == input && !active_gl){
			// aplica o lower case na string controle
			control = control.ToLower();
			
			// Verificar se o track valido 1 - 10 para executar
			if(trackNumber >= 1 && trackNumber <= 10){	
				// Caso comando seja para executar a trilha
				if(control == "play"){
					// Uses the legacy audio shortcut, so the track prefab must carry an
					// AudioSource.
					track.audio.Play();	
				
				// Caso comando seja para parar a trilha	
				}else if(control == "stop"){
					track.audio.Stop();
				}
			}
			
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
}
