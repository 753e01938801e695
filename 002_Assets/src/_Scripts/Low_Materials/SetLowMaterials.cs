/*
 * On start, swaps materials on several named scene hierarchies for counterparts loaded by name
 * from the Low Materials resource folders, then sets masterLevel.setLowMaterials. For each root
 * found, ChangeMaterial replaces every renderer's shared material. ChangeMaterialVisorSwitchs
 * replaces the materials stored on each VisorSwitchMaterial component. Both recurse through all
 * children. Roots missing from the scene are skipped, and a material is kept whenever no resource
 * of the same name loads.
 */
using UnityEngine;

public class SetLowMaterials : MonoBehaviour {
	
	// Gets
	private GameObject currentGO = null;
	
	private MasterLevel masterLevel;
	
	private void Start () {
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		// Search objects
		currentGO = GameObject.Find("Cell");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,false);
		}
		currentGO = GameObject.Find("CellMembranas");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,false);
		}
		currentGO = GameObject.Find("CellMicrotubulos");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,false);
		}
		currentGO = GameObject.Find("CellTransportadoresAnex");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,false);
		}
		currentGO = GameObject.Find("CellVesiculas");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,false);
		}
		// Only CommandCenter and Precache also get their molecular materials swapped; the other
		// roots pass false for molecule.
		currentGO = GameObject.Find("CommandCenter");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,true);
		}
		currentGO = GameObject.Find("Precache");
		if(currentGO)
		{
			ChangeMaterial(currentGO);
			ChangeMaterialVisorSwitchs(currentGO,true,true,true);
		}
		// Set even when none of the roots were found, so it marks that this pass ran, not that
		// anything changed.
		masterLevel.setLowMaterials = true;
	}
	
	// Iterate between the levels of heredity and change materials.
	private void ChangeMaterial(GameObject myGameObject){
		
		int cant = 0;
		cant = myGameObject.transform.childCount;
		
		// Search the originals materials in path for GameObject
		if(myGameObject.renderer){
			// The low resource is found purely by the current material's name: a material named X
			// becomes Low Materials/Normal_View low/X when that asset exists.
			string materialNameString = myGameObject.renderer.sharedMaterial.name;
			Material materialNormalRef = Resources.Load("Low Materials/Normal_View low/"+materialNameString) as Material;
			if(materialNormalRef != null){
				// sharedMaterial is set rather than material, so no per-renderer material copy is
				// created.
				myGameObject.renderer.sharedMaterial = materialNormalRef;
			}
		}
		// Children are visited from last index to first; each child is handled independently, so
		// the order has no effect.
		while(cant > 0){
			cant--;
			ChangeMaterial(myGameObject.transform.GetChild(cant).gameObject);
		}
	}
	
	// Special variation for script VisorSwitchMaterial
	private void ChangeMaterialVisorSwitchs(GameObject myGameObject, bool normal, bool energy, bool molecule){
		
		int cant = 0;
		cant = myGameObject.transform.childCount;
		
		// Search the originals materials in path for GameObject
		VisorSwitchMaterial visorSwitchMaterial = myGameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		if(visorSwitchMaterial != null){
			// Normal
			if(visorSwitchMaterial.normal != null && normal){
				string materialNormalString = visorSwitchMaterial.normal.name;
				Material materialNormalRef = Resources.Load("Low Materials/Normal_View low/"+materialNormalString) as Material;
				if(materialNormalRef != null){
					visorSwitchMaterial.normal = materialNormalRef;
				}
			}
			// Energy
			if(visorSwitchMaterial.energy != null && energy){
				string materialStringEnergy = visorSwitchMaterial.energy.name;
				Material materialRefEnergy = Resources.Load("Low Materials/Energy_view low/"+materialStringEnergy) as Material;
				if(materialRefEnergy != null){
					visorSwitchMaterial.energy = materialRefEnergy;
				}
			}
			// Molecule
			if(visorSwitchMaterial.molecular != null && molecule){
				string materialStringMolecule = visorSwitchMaterial.molecular.name;
				Material materialRefMolecule = Resources.Load("Low Materials/Molecules_view low/"+materialStringMolecule) as Material;
				if(materialRefMolecule != null){
					visorSwitchMaterial.molecular = materialRefMolecule;
				}
			}
		}
		while(cant > 0){
			cant--;
			ChangeMaterialVisorSwitchs(myGameObject.transform.GetChild(cant).gameObject,normal,energy,molecule);
		}
	}
}
