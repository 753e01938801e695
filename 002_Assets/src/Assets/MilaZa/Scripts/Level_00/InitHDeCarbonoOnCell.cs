/*
 * Replaces marker children named Position_HDeCarbono with HDeCarbono molecule groups once the
 * level is ready. On the first ready frame, Update finds the template group and molecule by name.
 * It then repeatedly clones the group at a marker, fills it with molecules and removes the marker.
 * Each group is tagged and layered, and then armed for MoleculesGroupProperties.
 */
using UnityEngine;

public class InitHDeCarbonoOnCell : MonoBehaviour {

    GameObject moleculeGroup;
    GameObject molecule;
    MoleculesGroupProperties hdeCarbonoGroupProperties;

    int densidad = 5;
    float radioEsferaDensidad = 1.0f;
    MasterLevel masterLevel;
    bool initialized;

	// Use this for initialization
	void Start () {
        this.masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	// Update is called once per frame
	void Update () {
        if (this.masterLevel.isLevelOk && !initialized) {
            initialized = true;
            moleculeGroup = GameObject.Find("HDeCarbonoGroup_GO");
            molecule = GameObject.Find("HDeCarbono_GO");
            // The loop ends only because CreateGroup removes each marker with DestroyImmediate; a
            // deferred Destroy would leave it findable and the loop would never exit.
            while (transform.gameObject.transform.FindChild("Position_HDeCarbono") != null) {
                CreateGroup(transform.gameObject.transform.FindChild("Position_HDeCarbono").gameObject);
            }
        }
	}

    void CreateGroup(GameObject positionGO) {
        GameObject moleculeGroupInstance = Instantiate(moleculeGroup, positionGO.transform.position, positionGO.transform.rotation) as GameObject;
        moleculeGroupInstance.transform.parent = positionGO.transform.parent;
        moleculeGroupInstance.tag = "hdecarbonoGroupTag";
        // The group layer is set before the molecules are added, so they keep their own Molecula
        // layer.
        GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Moleculas"), moleculeGroupInstance);
        CreateMolecule(moleculeGroupInstance);
        DestroyImmediate(positionGO);
        hdeCarbonoGroupProperties = moleculeGroupInstance.GetComponent(typeof(MoleculesGroupProperties)) as MoleculesGroupProperties;
        // The self-removal check in MoleculesGroupProperties stays off until this flag is set.
        hdeCarbonoGroupProperties.canCheckCapacitie = true;
    }

    void CreateMolecule(GameObject groupGO) {
        // i runs from 0 through densidad, so 5 gives six molecules, each within 1 unit of the
        // group centre.
        for (int i = 0; i <= densidad; i++) {
            Vector3 initPosition = Random.insideUnitSphere * radioEsferaDensidad + groupGO.transform.position;
            GameObject moleculeInstance = Instantiate(molecule, initPosition, groupGO.transform.rotation) as GameObject;
            moleculeInstance.transform.parent = groupGO.transform;
            moleculeInstance.tag = "hdecarbonoTag";
            GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Molecula"), moleculeInstance);
        }
    }
}
