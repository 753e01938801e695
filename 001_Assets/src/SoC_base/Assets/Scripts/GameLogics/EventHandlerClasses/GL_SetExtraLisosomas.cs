/*
 * Instantiates the CellLisosomasExtras prefab when its input event fires, optionally switching it
 * to low materials, and turns its SetAgroLisosoma component on or off according to agroLisosomas.
 */
using UnityEngine;

/*
 * This class sets a Extra lysosoma
 */

public class GL_SetExtraLisosomas : GameLogic
{
	public bool agroLisosomas;
	
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	private void Update () 
	{
		
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			SetExtraLisosomas();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private void SetExtraLisosomas ()
	{
		GameObject cloneExtraLisosomas;
		SetAgroLisosoma cloneExtraLisosomasProperties;
		
		cloneExtraLisosomas = Instantiate(Resources.Load("cell/CellLisosomasExtras")) as GameObject;
		
		if(MasterGame.LOW_MODE)
		{ cloneExtraLisosomas.AddComponent(typeof(SetLowMaterialOnInstantiated)); }
		
		cloneExtraLisosomasProperties = cloneExtraLisosomas.GetComponent(typeof(SetAgroLisosoma)) as SetAgroLisosoma;
		// Each activation makes a new clone, so with loop set, repeated inputs add further clones
		// rather than reconfiguring the first one.
		cloneExtraLisosomasProperties.enabled = agroLisosomas;
	}
}
