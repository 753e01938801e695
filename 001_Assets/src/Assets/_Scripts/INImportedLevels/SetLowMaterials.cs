/*
 * Applies the low-detail material swap to a fixed set of root objects, found by name when the
 * scene starts, then raises masterLevel.setLowMaterials. Each root that is found goes through
 * ChangeMaterial, which replaces renderer shared materials, and then ChangeMaterialVisorSwitchs,
 * which replaces the materials stored on VisorSwitchMaterial components. Roots that are missing
 * from the scene are skipped. Replacements are loaded from Resources by the current material's
 * name and applied only when found.
 */
using UnityEngine;

public class SetLowMaterials : MonoBehaviour 
{
	GameObject currentGO;
	MasterLevel masterLevel;
	
	// Use this for initialization
	void Start() 
	{
		
	masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;

		currentGO = GameObject.Find("Cell");
		
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO, true, true, false);
		}

		currentGO = GameObject.Find("CellMembranas");
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO, true, true, false);
		}
		
	
		currentGO = GameObject.Find("CellMicrotubulos");
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO, true, true, false);
		}
		
		currentGO = GameObject.Find("CellTransportadoresAnex");
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO, true, true, false);
		}

		currentGO = GameObject.Find("CellVesiculas");
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO, true, true, false);
		}

		currentGO = GameObject.Find("CommandCenter");
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			// Only CommandCenter and Precache also get their molecular-view materials swapped.
			ChangeMaterialVisorSwitchs(currentGO, true, true, true);
		}

		currentGO = GameObject.Find("Precache");
		if (currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO, true, true, true);
		}
		// Raised even when none of the roots exist.
		masterLevel.setLowMaterials = true;
	}
	
	/// <summary>
	/// Recurses depth first over every descendant, looking up each renderer's material under Low
	/// Materials/Normal_View low by its current name.
	/// </summary>
	void ChangeMaterial(GameObject myGameObject)
	{
		int childCount = 0;
		childCount = myGameObject.transform.childCount;
		
		if (myGameObject.renderer)
		{
			string currentMaterial = myGameObject.renderer.sharedMaterial.name;
			
			Material newMaterial = Resources.Load("Low Materials/Normal_View low/" + currentMaterial) as Material;
			if (newMaterial != null)
			{
				myGameObject.renderer.sharedMaterial = newMaterial;
			}
		}
		while(childCount > 0)
		{
			childCount--;
			
			ChangeMaterial(myGameObject.transform.GetChild(childCount).gameObject);
		}
	}
	
	/// <summary>
	/// The three flags choose which VisorSwitchMaterial slots are swapped, and they pass unchanged
	/// to every descendant. Each slot loads from its own Resources folder, and an empty slot is
	/// left alone whatever its flag says.
	/// </summary>
	void ChangeMaterialVisorSwitchs(GameObject myGameObject, bool normal, bool energy, bool molecule)
	{
		int childCount = 0;
		childCount = myGameObject.transform.childCount;
		
		VisorSwitchMaterial VSM = myGameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		if (VSM != null)
		{
			string currentMaterial;
			Material newMaterial;
			if (VSM.normal != null)
			{
				if (normal)
				{
					currentMaterial = VSM.normal.name;
				
					newMaterial = Resources.Load("Low Materials/Normal_View low/" + currentMaterial) as Material;
					if (newMaterial != null)
					{
						VSM.normal = newMaterial;
					}
				}
			}
			if (VSM.energy != null)
			{
				if (energy)
				{
					currentMaterial = VSM.energy.name;
					
					newMaterial = Resources.Load("Low Materials/Energy_view low/" + currentMaterial) as Material;
					if (newMaterial != null)
					{
						VSM.energy = newMaterial;
					}
				}
			}
			if (VSM.molecular != null)
			{
				if (molecule)
				{
					currentMaterial = VSM.molecular.name;
					
					newMaterial = Resources.Load("Low Materials/Molecules_view low/" + currentMaterial) as Material;
					if (newMaterial != null)
					{
						VSM.molecular = newMaterial;
					}
				}
			}
		}
		while(childCount > 0)
		{
			childCount--;
			// Children are visited from the last index to the first, each with the same three
			// flags.
			ChangeMaterialVisorSwitchs(myGameObject.transform.GetChild(childCount).gameObject, normal, energy, molecule);
		}
	}
}
