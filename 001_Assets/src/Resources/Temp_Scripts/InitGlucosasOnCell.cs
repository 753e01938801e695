/*
 * Waits until MasterLevel reports isLevelOk, then replaces every child named Position_Glucosa with
 * a clone of the GlucosaGroup_GO template. Each clone is filled with copies of Glucosa_GO
 * scattered around its centre. The initialized flag makes this run on one frame only.
 */
using UnityEngine;

public class InitGlucosasOnCell : MonoBehaviour {

	GameObject moleculeGroup;
	GameObject molecule;
	GlucosaGroupProperties glucosaGroupProperties;

	MasterLevel masterLevel;
	bool initialized;
	int densidad = 40;
	float radioEsferaDensidad = 2f;

	void Start(){
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	void Update(){
		if (masterLevel.isLevelOk && !initialized)
		{
			initialized = true;

			moleculeGroup = GameObject.Find("GlucosaGroup_GO");
			molecule = GameObject.Find("Glucosa_GO");

			// The loop ends only because CreateGroup removes the found child with
			// DestroyImmediate; a deferred Destroy would leave the child in place, and the same
			// child would be found forever.
			while(transform.gameObject.transform.FindChild("Position_Glucosa") != null)
			{
				CreateGroup(transform.gameObject.transform.FindChild("Position_Glucosa").gameObject);
			}
		}
	}

	void CreateGroup(GameObject positionGO)
	{
		GameObject group;

		group = Instantiate(moleculeGroup, positionGO.transform.position, positionGO.transform.rotation)as GameObject;
        group.transform.parent = positionGO.transform.parent;
		// GlucosaGroupUbication draws its marker only for objects that carry this tag.
		group.tag = "glucosaGroupTag";
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("GlucosaGroup"),group);
		CreateMolecule(group);

		DestroyImmediate(positionGO);
		glucosaGroupProperties = group.GetComponent(typeof(GlucosaGroupProperties))as GlucosaGroupProperties;

		glucosaGroupProperties.canCheckCapacitie = true;
	}

	void CreateMolecule(GameObject groupGO)
	{
		GameObject molec;

			// Runs for i from 0 to densidad inclusive, so 40 gives 41 molecules, each placed at a
			// random point within radioEsferaDensidad (2) units of the group centre.
			for (int i = 0; i <= densidad; i++)
			{
				Vector3 groupCenter = Random.insideUnitSphere * radioEsferaDensidad + groupGO.transform.position;

					molec = Instantiate(molecule, groupCenter, groupGO.transform.rotation) as GameObject;
					molec.transform.parent = groupGO.transform;
					molec.tag = "glucosaTag";
					GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Glucosa"), molec);
			}
	}
}
