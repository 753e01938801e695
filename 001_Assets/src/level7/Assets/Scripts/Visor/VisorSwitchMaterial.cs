/*
 * Restyles this object and its children whenever VisorControl.eVisorSelected moves to another view
 * mode. Update polls the mode each frame. For a new mode it hides every renderer when no material
 * is assigned for that mode; otherwise it shows them and applies that material through
 * GameObjectsUtils. It then records the mode in actualVisor. The VisorControlGO object must exist
 * when Start runs.
 */
using UnityEngine;

public class VisorSwitchMaterial : MonoBehaviour
{
	VisorControl visorControl;
	
	public int actualVisor = 1;  // 0 = GRAY , 1 = NORMAL , 2 = ENERGY , 3 = MOLECULE
	
	public Material normal;
	public Material gray;
	public Material energy;
	public Material molecular;
	
	/// <summary>
	/// One flag per mode, set for the mode last applied and cleared for the others, so each mode is
	/// applied once on entry rather than every frame.
	/// </summary>
	public bool changedVisor_0;
	public bool changedVisor_1;
	public bool changedVisor_2;
	public bool changedVisor_3;
	

	void Start () 
	{
		visorControl = GameObject
			.Find("VisorControlGO")
			.GetComponent(typeof(VisorControl)) as VisorControl;
	}
	
	void Update () 
	{
		if(!changedVisor_0 && visorControl.eVisorSelected == VisorController.GRAY)
		{
			// Leaving a mode's material empty in the Inspector hides the object in that mode
			// instead of keeping its previous look.
			if(!gray)
			{			
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
				
				actualVisor = 0;
				
				changedVisor_0 = true;
				changedVisor_1 = false;
				changedVisor_2 = false;
				changedVisor_3 = false;
			}
			else
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
				
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, gray);
				
				actualVisor = 0;
				
				changedVisor_0 = true;
				changedVisor_1 = false;
				changedVisor_2 = false;
				changedVisor_3 = false;
			}
		}
		else if(!changedVisor_1 && visorControl.eVisorSelected == VisorController.NORMAL)
		{
			// Example: switching from gray to normal with normal unset turns the renderers off;
			// returning to gray turns them back on with the gray material.
			if(!normal)
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
				
				actualVisor = 1;
				
				changedVisor_0 = false;
				changedVisor_1 = true;
				changedVisor_2 = false;
				changedVisor_3 = false;
			}
			else
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
				
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, normal);
				
				actualVisor = 1;
				
				changedVisor_0 = false;
				changedVisor_1 = true;
				changedVisor_2 = false;
				changedVisor_3 = false;
			}
		}
		else if(!changedVisor_2 && visorControl.eVisorSelected == VisorController.ENERGY)
		{
			if(!energy)
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
				
				actualVisor = 2;
				
				changedVisor_0 = false;
				changedVisor_1 = false;
				changedVisor_2 = true;
				changedVisor_3 = false;
			}
			else
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
				
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, energy);
				
				actualVisor = 2;
				
				changedVisor_0 = false;
				changedVisor_1 = false;
				changedVisor_2 = true;
				changedVisor_3 = false;
			}
		}
		else if(!changedVisor_3 && visorControl.eVisorSelected == VisorController.MOLECULE)
		{
			if(!molecular)
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
				
				actualVisor = 3;
				
				changedVisor_0 = false;
				changedVisor_1 = false;
				changedVisor_2 = false;
				changedVisor_3 = true;
			}
			else
			{
				GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
				
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, molecular);
				
				actualVisor = 3;
				
				changedVisor_0 = false;
				changedVisor_1 = false;
				changedVisor_2 = false;
				changedVisor_3 = true;
			}
		}
	}
}
