using UnityEngine;

/// <summary>
/// GL que nos permite escojer la distancia de la cámara al CommandCenter.
/// esto nos quitará la necesidad de poner un punto en concreto y tener la cámara siempre en la misma
/// posicion en el comienzo del nivel.
/// </summary>
public class GL_SetInitCamera : GameLogic 
{
	
	public float distanceToCC;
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
			SetInitCamera();
			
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
	/// Setea la posición de inicio de la cámara atendiendo a el atributos exportado por el editor.
	/// </summary>
	private void SetInitCamera()
	{
		// CommandCenter is read at fire time, so its position is the one it has when the event
		// arrives.
		GameObject commandCenter = GameObject.Find("CommandCenter");
			
		SelbevelCamera nucleoCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		Vector3 commandCenterPos = commandCenter.transform.position;
		
		// This is the unit direction from the world origin to the CommandCenter. For example, a CC
		// at (0,0,10) gives (0,0,1), and the camera goes to (0,0,11). With the CC at the origin
		// the direction is zero and the camera sits on the CC.
		Vector3 commandCenterToCenter = ((commandCenterPos - Vector3.zero)).normalized;
		
		Camera.mainCamera.transform.position = commandCenterPos + (commandCenterToCenter);
		
		Camera.mainCamera.transform.LookAt(nucleoCamera.target.position);
		
		// The starting distance reaches the camera only through radio. The camera script is
		// enabled after that value is set.
		nucleoCamera.radio = distanceToCC;
		
		nucleoCamera.enabled = true;
	}
}
