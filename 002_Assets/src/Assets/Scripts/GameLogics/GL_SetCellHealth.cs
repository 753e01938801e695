using UnityEngine;

/// <summary>
/// Set cell health.
/// GL para insertar la salud a la celula y sus diferentes tipos de salud de estres (celular, por toxinas etc;) por medio de eventos
/// nos encargaremos de definir cada propiedad de estas atendiendo al maxPoints y currentPoints. Estas variables se almacenan en el script
/// HealthProperties en la celula "en vivo".
/// </summary>
public class GL_SetCellHealth : GameLogic 
{
	
	/// <summary>
	/// These editor values are copied onto HealthProperties each time the input event fires.
	/// </summary>
	public bool specialHealth;
	
	public int healthMaxPoints;
	
	public int healthCurrentPoints;
	
	public int reticuleIntegrityMax;
	
	public int reticuleIntegrityCurrentPoints;
	
	public int toxinaResistenceMax;
	
	public int toxinaResistenceCurrentPoints;
	
	public int adnIntegrityMax;
	
	public int adnIntegrityCurrentPoints;
	
	private GameObject healthGO;
	
	private HealthProperties healthProperties;
	
	private LogicLevel logicLevel;
	
	/// <summary>
	/// LogicLevelGO must exist when Start runs, because the handler uses the cached LogicLevel to
	/// send output.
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
			SetCellHealth();
			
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
	/// Definimos la salud de la celula atendiendo a los atributos puestos en el editor y el script HealthProperties del GameObject HealthGO.
	/// </summary>
	private void SetCellHealth()
	{
		// HealthGO is looked up on every firing rather than in Start, so it only has to exist by
		// the time the event arrives.
		healthGO = GameObject.Find("HealthGO");
		
		healthProperties = healthGO.GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		// Health max and current are copied exactly as given, with no default and no clamp. A
		// current value above max is passed through.
		healthProperties.healthMax = healthMaxPoints;
		
		healthProperties.healthCurrentPoints = healthCurrentPoints;
		
		healthProperties.specialHealth = specialHealth;
		
		// A max of 0 is treated as unset and becomes 1000. The field itself is overwritten, so the
		// default is kept on later firings. Current points get no default, so 0 stays 0.
		if(reticuleIntegrityMax == 0) //Si nos hemos dejado en el editor el valor a 0 él mismo lo setea a 1000 (el premade de celula).
			reticuleIntegrityMax = 1000;
		healthProperties.reticuleIntegrityMax = reticuleIntegrityMax;
		
		healthProperties.reticuleIntegrityCurrentPoints = reticuleIntegrityCurrentPoints;
		
		if(toxinaResistenceMax == 0) 
			toxinaResistenceMax = 1000;
		healthProperties.toxinaResistenceMax = toxinaResistenceMax;
		
		healthProperties.toxinaResistenceCurrentPoints = toxinaResistenceCurrentPoints;
		
		if(adnIntegrityMax == 0) 
			adnIntegrityMax = 1000;
		healthProperties.adnIntegrityMax = adnIntegrityMax;

		healthProperties.adnIntegrityCurrentPoints = adnIntegrityCurrentPoints;
	}
	

}
