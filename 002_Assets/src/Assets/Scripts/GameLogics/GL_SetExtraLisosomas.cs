using UnityEngine;

/// <summary>
/// GL que crea los lisosomas extras en la celula y activa o no su comportamiento agresivo segun los atributos puestos en el editor.
/// </summary>
public class GL_SetExtraLisosomas : GameLogic 
{	
	public bool agroLisosomas;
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
			SetExtraLisosomas();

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
	/// Seteado de los lisosomas extra atendiendo a los atributos puestos en el editor
	/// </summary>
	private void SetExtraLisosomas()
	{
		// Each firing instantiates a new CellLisosomasExtras set. With loop on, repeated events
		// add more sets instead of replacing the first one.
		GameObject lisosomasExtra = Instantiate(Resources.Load("cell/CellLisosomasExtras")) as GameObject;
		
		if (MasterGame.LOW_MODE){
			lisosomasExtra.AddComponent(typeof(SetLowMaterialOnInstantiated));
		}
		
		SetAgroLisosoma setAgroLisosoma = lisosomasExtra.GetComponent(typeof(SetAgroLisosoma)) as SetAgroLisosoma;
		// agroLisosomas only toggles SetAgroLisosoma on the new instance. Sets created earlier
		// keep their own state.
		setAgroLisosoma.enabled = agroLisosomas;	

	}
}
