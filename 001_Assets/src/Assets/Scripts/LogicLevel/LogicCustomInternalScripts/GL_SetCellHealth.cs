/// <summary>
/// When its event arrives, copies its configured values into the HealthProperties component of
/// "HealthGO", which is looked up again on each run. healthMaxPoints, healthCurrentPoints and
/// specialHealth are copied as set; reticuleIntegrityMax, toxinaResistenceMax and adnIntegrityMax
/// are each replaced by 1000 when 0, and that value is written back to this component's own field.
/// Example: reticuleIntegrityMax 0 with current 400 gives max 1000, current 400. Start must run
/// first to cache the LogicLevel that receives output, which is skipped when empty or one or two
/// spaces.
/// </summary>
public class GL_SetCellHealth : GameLogic
{
	public bool specialHealth = false;
	
	public int healthMaxPoints = 0;
	
	public int healthCurrentPoints = 0;
	
	
	
	public int reticuleIntegrityMax = 0;
	
	public int reticuleIntegrityCurrentPoints = 0;
	
	public int toxinaResistenceMax = 0;
	
	public int toxinaResistenceCurrentPoints = 0;
	
	public int adnIntegrityMax = 0;
	
	public int adnIntegrityCurrentPoints = 0;
	
	
	UnityEngine.GameObject healthGO;
	HealthProperties healthProperties;
	LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () 
	{
		logicLevel = UnityEngine.GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	//eventInput is the input Param, p.e. "intro" == input
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && active_gl == false)
		{
			SetCellHealth();
			
			if(output != "" && output != " " && output != "  ")
			{
				logicLevel.dLOGIC_GAME(output);
			}
			
			if(loop == false)
			{
				active_gl = true;
			}
		}
		
	}
	
	void SetCellHealth()
	{
		healthGO =UnityEngine.GameObject.Find("HealthGO");
		healthProperties =  (HealthProperties)healthGO.GetComponent(typeof(HealthProperties));
		
		healthProperties.healthMax = healthMaxPoints;
		healthProperties.healthCurrentPoints = healthCurrentPoints;
		healthProperties.specialHealth = specialHealth;
		
		
		if(reticuleIntegrityMax == 0)
		{
			reticuleIntegrityMax = 1000;
		}
		
		healthProperties.reticuleIntegrityMax = reticuleIntegrityMax;
		healthProperties.reticuleIntegrityCurrentPoints = reticuleIntegrityCurrentPoints;
		
		if(toxinaResistenceMax == 0)
		{
			toxinaResistenceMax = 1000;
		}
		
		healthProperties.toxinaResistenceMax = toxinaResistenceMax;
		healthProperties.toxinaResistenceCurrentPoints = toxinaResistenceCurrentPoints;
		
		
		if(adnIntegrityMax == 0)
		{
			adnIntegrityMax = 1000;
		}
		
		healthProperties.adnIntegrityMax = adnIntegrityMax;
		healthProperties.adnIntegrityCurrentPoints = adnIntegrityCurrentPoints;
	}
}
