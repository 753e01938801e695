/*
 * Once the level reports ready, replaces every child named Position_Ribosomas with a spawned
 * ribosome group. Update waits for MasterLevel.isLevelOk and then copies the scene objects
 * RibosomaGroup_GO and Ribosoma_GO as templates. CreateGroup places a group copy at the marker,
 * fills it through CreateMolecule, deletes the marker and arms the group's capacity check.
 */
using UnityEngine;


public class InitRibosomasOnCell : MonoBehaviour
{

	private GameObject moleculeGroup;//prefab
	private GameObject molecule;//prefab
	private MoleculesGroupProperties ribosomaGroupProperties;
	private int densidad = 5;
	private float radioEsferaDensidad = 1.0f;
	

	private MasterLevel masterLevel;
	private bool initialized = false;
	

	void Start()
	{
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel))as MasterLevel;	
    }

    void Update()
    {
		if(masterLevel.isLevelOk)
		{
			// The initialized flag limits the spawn pass to the first frame on which the level is
			// ready.
			if (!initialized)
			{
				initialized = true;

				moleculeGroup = GameObject.Find("RibosomaGroup_GO");
				molecule = GameObject.Find("Ribosoma_GO");
				
				// FindChild returns only the first match, so this loop depends on CreateGroup
				// removing that marker with DestroyImmediate. A deferred Destroy would leave the
				// marker in place, and the loop would never end.
				while (gameObject.transform.FindChild("Position_Ribosomas")!=null)
				{
					CreateGroup(gameObject.transform.FindChild("Position_Ribosomas").gameObject);
				}
				
			}
		}
	}

	private void CreateGroup(GameObject positionGO)
	{
		GameObject groupGO = Instantiate(moleculeGroup, positionGO.transform.position, positionGO.transform.rotation) as GameObject;
		groupGO.transform.parent = positionGO.transform.parent;
		
		groupGO.tag = "ribosomaGroupTag";

		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Moleculas"), groupGO);
		
		CreateMolecule(groupGO);
		
		DestroyImmediate(positionGO);
		
		ribosomaGroupProperties = groupGO.GetComponent(typeof(MoleculesGroupProperties))as MoleculesGroupProperties;
		ribosomaGroupProperties.canCheckCapacitie = true;
	}

	private void CreateMolecule(GameObject groupGO)
	{
		// Runs densidad + 1 times, so the default 5 gives 6 molecules. Each one sits at a random
		// point within radioEsferaDensidad (1 unit) of the group centre.
		for (int i = 0; i <= densidad;i++)
		{
			Vector3 verticesAleatorios = Random.insideUnitSphere*radioEsferaDensidad+ groupGO.transform.position;
		
			GameObject myMolecule = Instantiate(molecule, verticesAleatorios, groupGO.transform.rotation) as GameObject;
			myMolecule.transform.parent = groupGO.transform;

			myMolecule.tag = "ribosomaTag";

			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Molecula"), myMolecule);

		}
	}

	

}
