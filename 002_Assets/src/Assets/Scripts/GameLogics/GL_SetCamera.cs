using UnityEngine;

/// <summary>
/// Game logic SetCamera donde podemos activar o desactivar la camara Selbevel (configurada para la parte del nucleo)
/// atendiendo al valor de enableCamera.
/// </summary>
public class GL_SetCamera : GameLogic 
{
	
	public bool enableCamera;
	
	private LogicLevel logicLevel;
	
	/// <summary>
	/// Start looks up LogicLevelGO once and caches its LogicLevel. The object must be in the scene
	/// before this GL receives its first event.
	/// </summary>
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
		// The GL acts only when the event name equals its input and it has not yet been spent.
		if (eventInput == input && !active_gl)
		{
			SetCamera();
			
			// An empty output, or one or two spaces, means no follow-up event. Any other string,
			// including three spaces, is sent on as an event name.
			if (output != string.Empty && output != " " && output != "  ") //Si el string lanzado en el evento tiene contenido..
			{
				//..invocamos el evento cuyo nombre es el string que el gameLogic tiene en su atributo.
				logicLevel.dLOGIC_GAME(output); 
			}
			
			// Without loop the GL fires once. With loop it stays armed for every later matching
			// event.
			if (!loop) 
			{	
				active_gl = true;
			}
		}
	}

	/// <summary>
	/// Activa o desactiva la camara Selbevel dependiendo del bool contenido en enableCamera.
	/// </summary>
	private void SetCamera()
	{
		// The main camera is read when the event fires, so the camera that is main at that moment
		// is the one toggled.
		SelbevelCamera nucleoCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		nucleoCamera.enabled = enableCamera;	
	}
	
}
