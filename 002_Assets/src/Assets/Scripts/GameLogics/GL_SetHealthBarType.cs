using UnityEngine;

//GL que nos permitirá setear la barra de salud de la celula en su formato #1-A, #2-B, #3-C
//por medio de este GL podremos personalizar el evento SetHelath del nivel 1
public class GL_SetHealthBarType : GameLogic 
{
	/// <summary>
	/// Determina el tipo de la barra de salud código #1-A, #2-B, #3-C.
	/// </summary>
	public int type;
	/// <summary>
	/// The cached LogicLevel is used to send output, so LogicLevelGO must exist when Start runs.
	/// </summary>
	private LogicLevel logicLevel;
	
	void Start ()
	{	
		//Conseguimos el script de LogicLevel
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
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
			SetBar();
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
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Setea los datos del GameObject CellHealthGUI (barra de salud), como su tipo.
	/// </summary>
	private void SetBar ()
	{
		// GUICellHealth is looked up on every firing, so it must be in the scene when the event
		// arrives.
		CellHealthGUI cellHealth = GameObject.Find("GUICellHealth").GetComponent(typeof(CellHealthGUI)) as CellHealthGUI;
		// type is passed on with no range check. ActualiceData is called last, after type and
		// canSetBar are in place.
		cellHealth.type = type;
		cellHealth.canSetBar = true;
		cellHealth.ActualiceData();
	}
}
