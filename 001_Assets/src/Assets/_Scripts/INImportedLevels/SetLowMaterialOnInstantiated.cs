/*
 * Swaps the materials of this object and all its descendants for low-detail versions, loaded from
 * Resources by the current material's name. ChangeMaterialVisorSwitchs first updates the normal
 * and energy materials held by any VisorSwitchMaterial component. ChangeMaterial then replaces
 * each renderer's shared material. When no asset with that name is found, the material is left as
 * it was.
 */
using UnityEngine;

public class SetLowMaterialOnInstantiated : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
		ChangeMaterialVisorSwitchs(this.gameObject);
		ChangeMaterial(this.gameObject);
	}
	
	void ChangeMaterial(GameObject myGameObject)
	{
		int childCount = 0;
		childCount = myGameObject.transform.childCount;
		
		if (myGameObject.renderer)
		{
			// The current name is used as the asset name inside the low-detail folder, so a low
			// version is found only if it has exactly the same name.
			string currentMaterial = myGameObject.renderer.sharedMaterial.name;
			
			Material newMaterial = Resources.Load("Low Materials/Normal_View low/" + currentMaterial) as Material;
			if (newMaterial != null)
			{
				myGameObject.renderer.sharedMaterial = newMaterial;
			}
		}
		// Children are visited from the last index to the first, depth first.
		while(childCount > 0)
		{
			childCount--;
			
			ChangeMaterial(myGameObject.transform.GetChild(childCount).gameObject);
		}
	}
	
	void ChangeMaterialVisorSwitchs(GameObject myGameObject)
	{
		int childCount = 0;
		childCount = myGameObject.transform.childCount;
		
		// Objects without a VisorSwitchMaterial skip straight to their children.
		VisorSwitchMaterial VSM = myGameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		if (VSM != null)
		{
			string currentMaterial;
			Material newMaterial;
			if (VSM.normal != null)
			{
				currentMaterial = VSM.normal.name;
			
				newMaterial = Resources.Load("Low Materials/Normal_View low/" + currentMaterial) as Material;
				if (newMaterial != null)
				{
					VSM.normal = newMaterial;
				}
			}
			if (VSM.energy != null)
			{
				currentMaterial = VSM.energy.name;
				
				newMaterial = Resources.Load("Low Materials/Energy_view low/" + currentMaterial) as Material;
				if (newMaterial != null)
				{
					VSM.energy = newMaterial;
				}
			}

		}
		while(childCount > 0)
		{
			childCount--;
			ChangeMaterialVisorSwitchs(myGameObject.transform.GetChild(childCount).gameObject);
		}
	}
}
