using UnityEngine;

/// <summary>
/// Game logic SetCC que nos permitirá definir los atributos del "Command Center"
/// </summary>
public class GL_SetCommandCenter : GameLogic 
{
	
	public int position;
	
	public int healthMaxPoints;
	
	public int healthCurrentPoints;
	
	private GameObject commandCenter;
	
	private CCProperties ccProperties;
	
	private CCSetInit ccSetInit;
	
	private LogicLevel logicLevel;
	
	/// <summary>
	/// LogicLevelGO must exist when Start runs. Its cached LogicLevel is used to send output.
	/// </summary>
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
			SetCommandCenter();
			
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
	
	/// <summary>
	/// Método que permite insertar la salud y la posición del command center atendiendo a los atributos puestos en el editor, assignando los atributos a los
	/// GameObjects del command center (CCProperties y CCSetInit).
	/// </summary>
	private void SetCommandCenter()
	{

		// CommandCenter is looked up when the event fires. CCProperties and CCSetInit must both be
		// on that same object.
		commandCenter = GameObject.Find("CommandCenter");
	
		ccProperties = commandCenter.GetComponent(typeof(CCProperties)) as CCProperties;
	
		ccSetInit = commandCenter.GetComponent(typeof(CCSetInit)) as CCSetInit;
	
	
		// The health fields of this GL go to the aTP fields of CCProperties. They are not clamped,
		// so current may exceed max.
		ccProperties.aTPMax = healthMaxPoints;
	
		ccProperties.aTPCurrentPoints = healthCurrentPoints;
	
		// The position index is passed as an int, and SetPosCommandCenter decides what it means.
		ccSetInit.SetPosCommandCenter(position);
	}
	
}
