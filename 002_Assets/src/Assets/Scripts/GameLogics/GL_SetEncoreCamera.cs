using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Set encore camera.
/// GL creado para permitir enviar eventos cerca del final del nivel 3 dependiendo de en cual de los três lugares del circuito estemos, el circuito
/// del final del nivel es aleatorio y el evento se envía en base a ésta condición
/// </summary>
public class GL_SetEncoreCamera : GameLogic 
{
	
	public float durationfly_1;
		
	public float durationfly_2;
	
	public float durationfly_3;
	
	public string output_time0;
	
	public string output_time1;
	
	public string output_time2;
	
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
		// active_gl is set regardless of loop. The coroutine clears it at the end only when loop
		// is on, so a run cannot restart while one is in progress.
		if (eventInput == input && !active_gl)
		{
			StartCoroutine(EncoreCamera());
			
			active_gl = true;
		}
	}
	
	/// <summary>
	/// Especifica los eventos que se mandarán dependiendo de el tiempo transcurrido en el camino específico encadenados uno debajo del otro para poder mandar cada evento
	/// atendiendo a los atributos puestos en el editor, coroutine.
	/// </summary>
	IEnumerator EncoreCamera() 
	{
		// The coroutine waits one frame before reading the camera components.
		yield return 0;
		
		SelbevelCamera selbevelCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		SelbevelCameraLvl3 selbevelCameraLvl3 = Camera.mainCamera.GetComponent(typeof(SelbevelCameraLvl3)) as SelbevelCameraLvl3;
		
		// This expects the main camera to have a parent with FlythroughStuff/FlythroughController
		// under it.
		GameObject flySystem = Camera.mainCamera.transform.parent.FindChild("FlythroughStuff").FindChild("FlythroughController").gameObject;
		
		FlythoughController flythoughController = flySystem.GetComponent(typeof(FlythoughController)) as FlythoughController;

		yield return new WaitForSeconds(1); //esperamos un segundo antes de cambiar de cámara.
		
		selbevelCamera.enabled = false; //desactivamos los scripts de la Selbevel para evitar problemas imprevistos.
		
		selbevelCameraLvl3.goToFollow = flySystem; //seteamos el target de la Selbevel lvl3
		
		selbevelCameraLvl3.enabled = true;
		
		flythoughController.enabled = true;

		// The timed outputs are sent in order, each followed by its wait. For example, with
		// durations 5, 4 and 3 they go out at about 1, 6 and 10 seconds, and the flight ends at
		// about 13.
		logicLevel.dLOGIC_GAME(output_time0);
		
		// Each step assigns a newly created empty GameObject as the target. Three such objects are
		// created per run.
		selbevelCameraLvl3.currentTarget = new GameObject();
	
		yield return new WaitForSeconds(durationfly_1);

			
		logicLevel.dLOGIC_GAME(output_time1);
		
		selbevelCameraLvl3.currentTarget = new GameObject();

		yield return new WaitForSeconds(durationfly_2);

		
		logicLevel.dLOGIC_GAME(output_time2);

		selbevelCameraLvl3.currentTarget = new GameObject();

		yield return new WaitForSeconds(durationfly_3);

		
		
		flythoughController.enabled = false;
		
		selbevelCameraLvl3.enabled = false;
	
		// Unlike the other GLs, the general output is sent only after the whole flight ends, not
		// on the frame of the input.
		if (output != string.Empty && output != " " && output != "  ") //Si el string lanzado en el evento tiene contenido..
		{
			//..invocamos el evento cuyo nombre es el string que el gameLogic tiene en su atributo.
			logicLevel.dLOGIC_GAME(output); 
		}

		
		
		if (loop) 
		{
			active_gl = false; //si el bucle está activado podemos seguir lanzando el evento
		}
	}
	
}
