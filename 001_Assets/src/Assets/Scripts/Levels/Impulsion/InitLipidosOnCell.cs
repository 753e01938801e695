/*
 * Waits for MasterLevel's isLevelOk, then turns every "Position_Lipido" child into a
 * "LipidoGroup_GO" clone holding "Lipido_GO" clones scattered in a sphere. It enables capacity
 * checks on each group after filling it. The initialized flag stops the setup from repeating.
 */
using UnityEngine;

public class InitLipidosOnCell : MonoBehaviour
{
	private GameObject moleculeGroup;
	private GameObject molecule;
	private int densidad = 5;
	private float radioEsferaDensidad = 1.0f;
	private MoleculesGroupProperties lipidoGroupProperties;
	private MasterLevel masterLevel;
	private bool initialized;

	void Start () 
	{
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	void Update ()
	{
		if (masterLevel.isLevelOk && !initialized)
		{
			initialized = true;

			moleculeGroup = GameObject.Find("LipidoGroup_GO");
			molecule = GameObject.Find("Lipido_GO");
			
			// The marker is removed inside CreateGroup; that removal is what lets this loop
			// finish.
			while (gameObject.transform.FindChild("Position_Lipido") != null)
			{
				CreateGroup(gameObject.transform.FindChild("Position_Lipido").gameObject);
			}
		}
	}

	private void CreateGroup(GameObject positionGO)
	{
		GameObject group = Instantiate(moleculeGroup,
		                               positionGO.transform.position,
		                               positionGO.transform.rotation) as GameObject;
		
		// The marker's parent is this object, so the group takes the marker's place in the
		// hierarchy.
		group.transform.parent = positionGO.transform.parent;
		group.tag = "lipidoGroupTag";
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Moleculas"), group);
		
		CreateMolecule(group);
		
		// Immediate removal matters: a deferred Destroy would leave the marker findable and the
		// while loop above would spin forever.
		DestroyImmediate(positionGO);
		
		lipidoGroupProperties = (MoleculesGroupProperties)group.GetComponent(typeof(MoleculesGroupProperties));
		lipidoGroupProperties.canCheckCapacitie = true;
		
	}
	
	private void CreateMolecule(GameObject groupGO)
	{
		// Inclusive bound: densidad 5 gives six lipids, each within a unit-radius sphere around
		// the group.
		for (int i = 0; i <= densidad; i++)
		{
			Vector3 eSphere = Random.insideUnitSphere * radioEsferaDensidad + groupGO.transform.position;
			
			GameObject mol = Instantiate(molecule,
			                             eSphere,
			                             groupGO.transform.rotation) as GameObject;
			mol.transform.parent = groupGO.transform;
			mol.tag = "lipidoTag";
			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Molecula"),mol);
		}
	}
}
