/*
 * After isLevelOk, builds one "ProteinaGroup_GO" clone at each "Position_Proteinas" child of this
 * object, parented where the marker was. Each group is filled with "Proteina_GO" clones, and
 * canCheckCapacitie is set only after its molecules exist. The setup runs once.
 */
using UnityEngine;

public class InitProteinasOnCell : MonoBehaviour
{
	private GameObject moleculeGroup;
	private GameObject molecule;
	private int densidad = 5;
	private float radioEsferaDensidad = 1.0f;
	private MoleculesGroupProperties proteinaGroupProperties;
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

			moleculeGroup = GameObject.Find("ProteinaGroup_GO");
			molecule = GameObject.Find("Proteina_GO");
			
			// Terminates because every CreateGroup call removes one marker.
			while (gameObject.transform.FindChild("Position_Proteinas") != null)
			{
				CreateGroup(gameObject.transform.FindChild("Position_Proteinas").gameObject);
			}
		}
	}

	private void CreateGroup(GameObject positionGO)
	{
		GameObject group = Instantiate(moleculeGroup,
		                               positionGO.transform.position,
		                               positionGO.transform.rotation) as GameObject;
		
		group.transform.parent = positionGO.transform.parent;
		group.tag = "proteinaGroupTag";
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Moleculas"), group);
		
		CreateMolecule(group);
		
		// DestroyImmediate rather than Destroy, since the marker has to be gone before the next
		// FindChild or the loop repeats on it.
		DestroyImmediate(positionGO);
		
		proteinaGroupProperties = (MoleculesGroupProperties)group.GetComponent(typeof(MoleculesGroupProperties));
		proteinaGroupProperties.canCheckCapacitie = true;
		
	}

	private void CreateMolecule(GameObject groupGO)
	{
		// Runs densidad + 1 times, six for the default 5; positions are random inside a sphere of
		// radius radioEsferaDensidad.
		for (int i = 0; i <= densidad; i++)
		{
			Vector3 eSphere = Random.insideUnitSphere * radioEsferaDensidad + groupGO.transform.position;
			
			GameObject mol = Instantiate(molecule,
			                             eSphere,
			                             groupGO.transform.rotation) as GameObject;
			mol.transform.parent = groupGO.transform;
			mol.tag = "proteinaTag";
			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Molecula"),mol);
		}
	}
}
