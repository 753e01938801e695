using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//GL que nos permitirá setear un estrés en-level para ser usado en los levels #2 y #3 por medio de eventos
//este GL aguanta con un while la ejecución del script y des-disponibiliza el evento de llamada del script para poder
//terminar el while mediante la escucha de otro evento que se encarga de des-activar dicho while.
//Dentro del while hay una coroutine que nos disminuirá la barra de salud con intervalos de tiempo customizables por medio
//del level y el Wait for seconds coroutine
public class GL_SetLevelStress : GameLogic 
{
	public float timeInterval;
	
	public int damagePoints;
	
	public string inputTerminateStress;
	
	private bool terminateStress;
	
	private bool onStress;
	
	private LogicLevel logicLevel;
	
	void Start ()
	{	
		//Conseguimos el script de LogicLevel
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
	}
	
	void Update ()
	{
		
	}
	
	#region eventos
	/// <summary>
	/// Escucha el evento de entrada del script y lanza el bucle while que nos atiende el estrés en-level.
	/// </summary>
	/// <param name='eventInput'>
	/// Event input.
	/// </param>
	public void HandlerEvent(string eventInput) 
	{
		// active_gl stays set for the whole stress run. It is cleared only at the end, and only
		// when loop is on.
		if (eventInput == input && !active_gl)
		{
			StartCoroutine(SetLevelStress());
			
			active_gl = true;
		}
	}
	
	/// <summary>
	/// Permite terminar el bucle while, des-actinando el while que se estaba ejecutando y permitiendo escuchar de nuevo 
	/// el evento de entrada de el script.
	/// </summary>
	/// <param name='eventInput'>
	/// Event input.
	/// </param>
	public void HandlerEvent_terminate(string eventInput) 
	{
		// Terminate is honoured only while a stress loop is running. A terminate event that
		// arrives before the start is ignored.
		if (eventInput == inputTerminateStress && onStress)
		{
			terminateStress = true;
		}
	}
	#endregion
	
	/// <summary>
	/// Método que mediante un while y mediante intervalos de tiempo establecidos por el level, nos aplica un daño a la barra de
	/// salud de la celula, creando un estrés en-level para obligar al usuario a dividir el tiempo entre el estrés y el daño
	/// del RER.
	/// </summary>
	IEnumerator SetLevelStress() 
	{
		GameObject health = GameObject.Find("HealthGO");
		
		HealthProperties healthProperties = health.GetComponent(typeof(HealthProperties)) as HealthProperties; //script donde está la health del la celula
		
		// onStress is raised before the first damage, so a terminate sent in response to that
		// damage is accepted.
		onStress = true; //indica que el estrés está activado
		
		// Damage lands before the first wait. For example, 5 points every 2 seconds has taken 15
		// by t=4. After terminate, the loop ends at its next wake-up, up to timeInterval later.
		while(!terminateStress) //bucle while hasta que el nivel lo des-active
		{
			// No clamp is applied, so health can drop below zero.
			healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - damagePoints; //damos el daño a la salud
			
			yield return new WaitForSeconds(timeInterval); //establecemos un delay según el timeInterval recibido como parámetro
		}
		
		onStress = false; //el estrés ya no está activado
		
		// Clearing the flag means a later run starts without an old terminate pending.
		terminateStress = false; //ya podemos disponibilizar de nuevo el estrés
		
		if (output != string.Empty && output != " " && output != "  ") //Si el string lanzado en el evento tiene contenido..
		{
			//..invocamos el evento cuyo nombre es el string que el gameLogic tiene en su atributo.
			logicLevel.dLOGIC_GAME(output); 
		}
		
		if (loop) active_gl = false; //si el usuario quiere que el script pueda volver a ser escuchado puede setearlo en el editor
	}
}
