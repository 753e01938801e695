using UnityEngine;

/// <summary>
/// Set damaged REL cell.
/// GL que nos permite poner un REL dañado en la célula, atendiendo a los atributos puestos en el editor.
/// </summary>
public class GL_SetDamagedRELCell : GameLogic 
{
	public int damagedId;
	
	public int damageCellPoints;
	
	public float damageDelay;
	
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
			SetDamagedREL();
			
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
	/// Invoca y setea todos los datos de el rel dañado en la celula atendiendo a los atributos puestos en el editor.
	/// </summary>
	private void SetDamagedREL()
	{		
		// The prefab holds three damaged variants, rliso_d1 to rliso_d3. One is kept and the other
		// two are destroyed.
		GameObject damagedRELPremade = Instantiate(Resources.Load("cell/CellDamagedREL")) as GameObject;
		
		// The low-material component goes on the prefab root, not on the kept child.
		if (MasterGame.LOW_MODE){
			damagedRELPremade.AddComponent(typeof(SetLowMaterialOnInstantiated));
		}
		
		GameObject damagedREL;
		
		GameObject nucleoLinked;
		
		// A damagedId of 1, 2 or 3 picks the matching variant and scene link. Any other value
		// falls back to variant 1 linked to r_liso_01.
		if (damagedId == 1)
		{
			damagedREL = damagedRELPremade.transform.FindChild("rliso_d1").gameObject;
			nucleoLinked = GameObject.Find("r_liso_01");
			
			Destroy(damagedRELPremade.transform.FindChild("rliso_d2").gameObject);
			Destroy(damagedRELPremade.transform.FindChild("rliso_d3").gameObject);
		}
		else if (damagedId == 2)
		{
			damagedREL = damagedRELPremade.transform.FindChild("rliso_d2").gameObject;
			nucleoLinked = GameObject.Find("r_liso_02");
			
			Destroy(damagedRELPremade.transform.FindChild("rliso_d1").gameObject);
			Destroy(damagedRELPremade.transform.FindChild("rliso_d3").gameObject);
		}	
		else if (damagedId == 3)
		{
			damagedREL = damagedRELPremade.transform.FindChild("rliso_d3").gameObject;
			nucleoLinked = GameObject.Find("r_liso_3");
			
			Destroy(damagedRELPremade.transform.FindChild("rliso_d1").gameObject);
			Destroy(damagedRELPremade.transform.FindChild("rliso_d2").gameObject);
		}
		else
		{
			damagedREL = damagedRELPremade.transform.FindChild("rliso_d1").gameObject;
			nucleoLinked = GameObject.Find("r_liso_01");
			
			Destroy(damagedRELPremade.transform.FindChild("rliso_d2").gameObject);
			Destroy(damagedRELPremade.transform.FindChild("rliso_d3").gameObject);
		}
		
			
		// The kept variant is linked through OrganelleRelated_tri to the scene object chosen
		// above.
		OrganelleRelated_tri organelleRelated_tri = damagedREL.GetComponent(typeof(OrganelleRelated_tri)) as OrganelleRelated_tri;
		organelleRelated_tri.organelleRelatedGO = nucleoLinked;

		OrganelleSick organelleSick = damagedREL.GetComponent(typeof(OrganelleSick)) as OrganelleSick;
		
		organelleSick.damage = damageCellPoints;
		
		organelleSick.delay = damageDelay;
		
		// The first damaged organelle becomes the CellDamaged container by renaming its own
		// instance. Later ones move their kept child under that container and destroy the rest.
		GameObject cellDamagedOR = GameObject.Find("CellDamaged");
		
		if (cellDamagedOR == null)
		{
			damagedRELPremade.name = "CellDamaged";
		}
		else 
		{
			// Reparenting must happen before Destroy. Otherwise the kept child would be destroyed
			// along with its prefab root.
			damagedREL.transform.parent = cellDamagedOR.transform;
			
			Destroy(damagedRELPremade);
		}
	}
	
}
