/*
 * Spawns the damaged-RER cell prefab, links its rugoso1 child to the scene object rugoso1_03
 * through OrganelleRelated_bi, and gives that child the configured damage and delay. The first
 * spawn is renamed CellDamaged, and later spawns contribute only rugoso1 to that container.
 */
using UnityEngine;

/*
 * This class sets a Damaged RER
 */
public class GL_SetDamagedRERCell : GameLogic
{
	/// <summary>
	/// Copied into OrganelleSick.damage and OrganelleSick.delay on the spawned rugoso1 child.
	/// </summary>
	public int damageCellPoints;
	public float damageDelay;
	
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	private void Update() 
	{
	
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			SetDamagedRER();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private void SetDamagedRER ()
	{
		GameObject cloneCellDamagedImageRER;
		GameObject damagedGO;
		GameObject damagedGemGO;
		
		cloneCellDamagedImageRER = Instantiate(Resources.Load("cell/CellDamagedRER")) as GameObject;
		
		if(MasterGame.LOW_MODE)
		{ cloneCellDamagedImageRER.AddComponent(typeof(SetLowMaterialOnInstantiated)); }
		
		damagedGO = cloneCellDamagedImageRER.transform.FindChild("rugoso1").gameObject;
		damagedGemGO = GameObject.Find("rugoso1_03");
		
		OrganelleRelated_bi damagedGemRelated = damagedGO.GetComponent(typeof(OrganelleRelated_bi)) as OrganelleRelated_bi;
        damagedGemRelated.organelleRelatedGO = damagedGemGO;
		
		OrganelleSick cellDamagedProperties = damagedGO.GetComponent(typeof(OrganelleSick)) as OrganelleSick;
		cellDamagedProperties.damage = damageCellPoints;
		cellDamagedProperties.delay = damageDelay;
		
		GameObject cellDamagedGO = GameObject.Find("CellDamaged");
		if(cellDamagedGO == null)
		{ cloneCellDamagedImageRER.name = "CellDamaged"; }
		else
		{
			// Moving rugoso1 out first lets it survive when the rest of the clone is destroyed.
			damagedGO.transform.parent = cellDamagedGO.transform;
			Destroy(cloneCellDamagedImageRER);
		}
	}
}
