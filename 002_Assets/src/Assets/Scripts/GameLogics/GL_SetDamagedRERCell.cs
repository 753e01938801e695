using UnityEngine;

/// <summary>
/// GL que nos crea un RER dañado en la celula y setea todos sus datos atendiendo a los atributos puestos en el editor.
/// </summary>
public class GL_SetDamagedRERCell : GameLogic 
{
	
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
			SetDamagedRER();
			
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
	/// Crea el RER y lo setea con sus propiedades y lo dispone en el GameObject CellDamaged
	/// </summary>
	private void SetDamagedRER()
	{
		// Each firing instantiates a new CellDamagedRER. In LOW_MODE the low-material component
		// goes on the root.
		GameObject damagedRERPremade = Instantiate(Resources.Load("cell/CellDamagedRER")) as GameObject;
		
		if (MasterGame.LOW_MODE){
			damagedRERPremade.AddComponent(typeof(SetLowMaterialOnInstantiated));
		}
		
		// Only the rugoso1 child is configured. It is linked to the scene object rugoso1_03, which
		// must exist.
		GameObject damagedRER = damagedRERPremade.transform.FindChild("rugoso1").gameObject;
		
		GameObject nucleoLinked = GameObject.Find("rugoso1_03");
		
		// RER uses OrganelleRelated_bi, where the REL GL uses OrganelleRelated_tri.
		OrganelleRelated_bi organelleRelated_bi = damagedRER.GetComponent(typeof(OrganelleRelated_bi)) as OrganelleRelated_bi;
		organelleRelated_bi.organelleRelatedGO = nucleoLinked;

		OrganelleSick organelleSick = damagedRER.GetComponent(typeof(OrganelleSick)) as OrganelleSick;
		
		organelleSick.damage = damageCellPoints;
		
		organelleSick.delay = damageDelay;
		
		// This follows the same container rule as the REL GL. The first instance is renamed
		// CellDamaged, and later ones hand rugoso1 to it. Reparenting must come before Destroy, or
		// the child goes with the root.
		GameObject cellDamagedOR = GameObject.Find("CellDamaged");
		
		if (cellDamagedOR == null)
		{
			damagedRERPremade.name = "CellDamaged";
		}
		else 
		{
			damagedRER.transform.parent = cellDamagedOR.transform;
			
			Destroy(damagedRERPremade);
		}
		
		
		
	}
	
}
