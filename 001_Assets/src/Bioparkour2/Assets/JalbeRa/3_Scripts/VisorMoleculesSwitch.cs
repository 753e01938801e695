/*
 * Listens to VisorControl's four visor flags and switches this object's renderers, and its
 * children's, on or off when the visor mode changes. The four private flags remember which mode
 * was last applied, so the renderer call runs once per switch and not every frame.
 */
using UnityEngine;

/* Shows the renderers of this object only in the molecules cell visor
 */
public class VisorMoleculesSwitch : MonoBehaviour 
{
	private bool grayActive = false;
	private bool normalActive = false;
	private bool energyActive = false;
	private bool moleculesActive = false;
	
	private  VisorControl visorControl;
	// Use this for initialization
	void Start ()
	{
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl))as VisorControl;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Checks run in a fixed order: gray, normal, energy, molecules. The three other modes hide
		// the renderers and only molecules shows them. Each branch sets its own flag and clears
		// the others, so returning to an earlier mode triggers that mode's branch again.
		if (!grayActive && visorControl.visorGrayActive)
		{
			GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
			
			grayActive = true;	
			normalActive = false;
			energyActive = false;
			moleculesActive = false;
		}
		else if (!normalActive && visorControl.visorNormalActive)
		{
			GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
			
			grayActive = false;	
			normalActive = true;
			energyActive = false;
			moleculesActive = false;
		}
		else if (!energyActive && visorControl.visorEnergyActive)
		{
			GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
			
			grayActive = false;	
			normalActive = false;
			energyActive = true;
			moleculesActive = false;
		}
		else if (!moleculesActive && visorControl.visorMoleculesActive)
		{
			GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
			
			grayActive = false;	
			normalActive = false;
			energyActive = false;	
			moleculesActive = true;
		}
	}
}
