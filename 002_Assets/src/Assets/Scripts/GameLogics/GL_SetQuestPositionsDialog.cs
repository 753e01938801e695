using UnityEngine;

/// <summary>
/// GL para setear la posición de los quest a largo del nivel y poder de este modo editar en los oficinistas dónde queremos que aparezcan (puestos en los externos).
/// </summary>
public class GL_SetQuestPositionsDialog : GameLogic 
{
	
	/// <summary>
	/// align, xMin and yMin are stored with no range check.
	/// </summary>
	public int align;
	
	public float xMin;
	
	public float yMin;
	
	private LogicLevel logicLevel;
	
	void Start ()
	{	
		//Conseguimos el script de LogicLevel
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	void Update ()
	{
	}
	
	
	
	
	//----------------------------------------------------------//
	
	/// <summary>
	/// Almacenamos el evento lanzado desde el Level que produce el gameLogic, tambien relanzamos un evento maquetado
	/// para los gameLogic subsecuentes si es que existen
	/// </summary>
	/// <param name='eventInput'>
	/// Event input.
	/// </param>
	//----------------------------------------------------------//
	public void HandlerEvent(string eventInput)
	{
		if (eventInput == input && !active_gl)
		{
			SetQuestDialogPos();
			
			if (output != string.Empty && output != " " && output != "  ") //Si el string lanzado en el evento tiene contenido..
			{
				//..invocamos el evento cuyo nombre es el string que el gameLogic tiene en su atributo.
				logicLevel.dLOGIC_GAME(output); 
			}
			
			if (!loop)
			{	
				active_gl = true;
			}
		}
	}
	
	
	
	//----------------------------------------------------------//
	
	/// <summary>
	/// Setea las posiciones de los quests pudiendo alinearlos a la derecha o a la izquierda
	/// </summary>
	private void SetQuestDialogPos()
	{
		// These are static fields on MasterGame. The values apply to every later quest dialog
		// until another GL of this kind overwrites them.
		MasterGame.X_MIN_QUESTSDIALOGS = xMin;
		MasterGame.Y_MIN_QUESTSDIALOGS = yMin;
		MasterGame.QUESTSDIALOGS_ALIGN = align;
	}

}
