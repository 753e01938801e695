/*
 * Spawns a damaged-REL cell prefab, keeps one of its three damaged variants as chosen by
 * damagedId, and gives that variant damage settings and a link to a gem object in the scene. The
 * first spawn becomes the shared CellDamaged container. Later spawns move only the chosen variant
 * into that container and discard the rest of their clone.
 */
using UnityEngine;

/*
 * This class sets a Damaged REL
 */
public class GL_SetDamagedRELCell : GameLogic
{
	/// <summary>
	/// Values other than 1, 2 or 3 fall through to the same setup as 1.
	/// </summary>
	public int damagedId; // 1, 2, 3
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
			SetDamagedREL();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private void SetDamagedREL ()
	{
		GameObject cloneCellDamagedImageREL;
		GameObject damagedGO;
        GameObject damagedGemGO;
		
		cloneCellDamagedImageREL = Instantiate(Resources.Load("cell/CellDamagedREL")) as GameObject;
		
		if(MasterGame.LOW_MODE)
		{ cloneCellDamagedImageREL.AddComponent(typeof(SetLowMaterialOnInstantiated)); }
		
		// Each branch keeps one rliso_dN child and destroys its two siblings. For example,
		// damagedId 2 keeps rliso_d2, links it to r_liso_02, and removes rliso_d1 and rliso_d3.
		if(damagedId == 1)
		{
			damagedGO = cloneCellDamagedImageREL.transform.FindChild("rliso_d1").gameObject;
            damagedGemGO = GameObject.Find("r_liso_01");
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d2").gameObject);
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d3").gameObject);
		}
		else if(damagedId == 2)
		{
			damagedGO = cloneCellDamagedImageREL.transform.FindChild("rliso_d2").gameObject;
            damagedGemGO = GameObject.Find("r_liso_02");
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d1").gameObject);
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d3").gameObject);
		}
		else if(damagedId == 3)
		{
			damagedGO = cloneCellDamagedImageREL.transform.FindChild("rliso_d3").gameObject;
            damagedGemGO = GameObject.Find("r_liso_3");
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d1").gameObject);
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d2").gameObject);
		}
		else
		{
			damagedGO = cloneCellDamagedImageREL.transform.FindChild("rliso_d1").gameObject;
			damagedGemGO = GameObject.Find("r_liso_01");
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d2").gameObject);
			Destroy(cloneCellDamagedImageREL.transform.FindChild("rliso_d3").gameObject);
		}
		
		// The kept variant's OrganelleRelated_tri is pointed at the matching gem found in the
		// scene.
		OrganelleRelated_tri damagedGemRelated = damagedGO.GetComponent(typeof(OrganelleRelated_tri)) as OrganelleRelated_tri;
        damagedGemRelated.organelleRelatedGO = damagedGemGO;
		
		OrganelleSick cellDamagedProperties = damagedGO.GetComponent(typeof(OrganelleSick)) as OrganelleSick;
		cellDamagedProperties.damage = damageCellPoints;
		cellDamagedProperties.delay = damageDelay;
		
		GameObject cellDamagedGO = GameObject.Find("CellDamaged");
		// GameObject.Find only returns active objects with that exact name, so the renamed first
		// clone is what later activations find and reuse.
		if(cellDamagedGO == null)
		{ cloneCellDamagedImageREL.name = "CellDamaged"; }
		else
		{
			// The kept variant must be reparented before the clone is destroyed, because
			// destroying a parent also destroys its children.
			damagedGO.transform.parent = cellDamagedGO.transform;
			Destroy(cloneCellDamagedImageREL);
		}
	}
}
