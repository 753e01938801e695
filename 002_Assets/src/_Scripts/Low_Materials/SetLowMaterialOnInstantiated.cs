using UnityEngine;

// Next script is the same of SetLowMaterials but modify to objects instantiated, as the player and rockects.
// The only difference is that this script is inside of the object and switch its own materials.
public class SetLowMaterialOnInstantiated : MonoBehaviour {

	private void Start () {
		// Both passes walk the whole child hierarchy of this object. The visor pass only swaps
		// stored materials; the second swaps what renderers show.
		ChangeMaterialVisorSwitchs(gameObject);
		ChangeMaterial(gameObject);
	}
	
	// Iterate between the levels of heredity and change materials.
	private void ChangeMaterial(GameObject myGameObject){
		
		int cant = 0;
		cant = myGameObject.transform.childCount;
		
		// Search the originals materials in path for GameObject
		if(myGameObject.renderer){
			// The low version is looked up by the same material name. When Resources has none, the
			// current material stays.
			string materialNameString = myGameObject.renderer.sharedMaterial.name;
			Material materialNormalRef = Resources.Load("Low Materials/Normal_View low/"+materialNameString) as Material;
			if(materialNormalRef != null){
				myGameObject.renderer.sharedMaterial = materialNormalRef;
			}
		}
		// Children are visited from last to first; the order has no effect on the result.
		while(cant > 0){
			cant--;
			ChangeMaterial(myGameObject.transform.GetChild(cant).gameObject);
		}
	}
	
	// Special variation for script VisorSwitchMaterial
	private void ChangeMaterialVisorSwitchs(GameObject myGameObject){
		
		// Only normal and energy are replaced here; molecular is left as it is.
		int cant = 0;
		cant = myGameObject.transform.childCount;
		
		// Search the originals materials in path for GameObject
		VisorSwitchMaterial visorSwitchMaterial = myGameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		if(visorSwitchMaterial != null){
			// Normal
			if(visorSwitchMaterial.normal != null){
				string materialNormalString = visorSwitchMaterial.normal.name;
				Material materialNormalRef = Resources.Load("Low Materials/Normal_View low/"+materialNormalString) as Material;
				if(materialNormalRef != null){
					visorSwitchMaterial.normal = materialNormalRef;
				}
			}
			// Energy
			if(visorSwitchMaterial.energy != null){
				string materialStringEnergy = visorSwitchMaterial.energy.name;
				Material materialRefEnergy = Resources.Load("Low Materials/Energy_view low/"+materialStringEnergy) as Material;
				if(materialRefEnergy != null){
					visorSwitchMaterial.energy = materialRefEnergy;
				}
			}			
		}
		while(cant > 0){
			cant--;
			ChangeMaterialVisorSwitchs(myGameObject.transform.GetChild(cant).gameObject);
		}
	}
}
