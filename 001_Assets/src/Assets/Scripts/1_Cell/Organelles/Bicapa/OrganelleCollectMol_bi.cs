/*
 * Sorts molecules dropped into this organelle's molecule_generic_to_repair container. Each frame
 * every child found there starts a coroutine that glides it to a random spot near one of four
 * anchor points, and is moved under the lipid slot, the protein slot or the lost container.
 * Accepting a lipid or protein marks its MoleculeCheckOnOrg as ok and sends "conmoleculanecesaria"
 * to the level logic.
 */
using UnityEngine;
using System.Collections;

public class OrganelleCollectMol_bi : MonoBehaviour {

	private GameObject lipidoToRepair;
	private GameObject proteinaToRepair;
	private GameObject moleculeGenericToRepair;
	private GameObject moleculeLossed;

	private LogicLevel logicLevel;
	private bool lipidoColected;
	private bool proteinaColected;
	/// <summary>
	/// Four anchor objects; the first three are also passed to
	/// GameObjectsUtils.InsideUnitCircleOnPlane with the chosen anchor when a target is picked.
	/// </summary>
	private GameObject[] aPoints = new GameObject[4];

	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find ("LogicLevelGO").GetComponent (typeof(LogicLevel))as LogicLevel;
	
		lipidoToRepair = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("lipido_to_repair").gameObject;
		proteinaToRepair = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("proteina_to_repair").gameObject;
		moleculeGenericToRepair = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("molecule_generic_to_repair").gameObject;
		moleculeLossed = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("molecule_lossed").gameObject;
		aPoints[0] = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("apoint_1").gameObject;
		aPoints[1] = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("apoint_2").gameObject;
		aPoints[2] = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("apoint_3").gameObject;
		aPoints[3] = gameObject.transform.FindChild ("molecules_to_repair").FindChild ("apoint_4").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		CheckForNewMaterials ();
	}

	void CheckForNewMaterials(){
		if (moleculeGenericToRepair.transform.childCount > 0) {
			for (int i=0; i<moleculeGenericToRepair.transform.childCount; i++){
				StartCoroutine(MoveMaterialToAPoint(moleculeGenericToRepair.transform.GetChild(i).gameObject));
				// Only the first lipid and the first protein are accepted; once a flag is set,
				// later molecules with that tag fall to the else branch and are marked not ok.
				if(!lipidoColected && moleculeGenericToRepair.transform.GetChild(i).tag == "lipidoTag"){
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(i).gameObject, true);

					// Reparenting takes the molecule out of the generic container, so it is not
					// found there again on later frames.
					moleculeGenericToRepair.transform.GetChild(i).parent = lipidoToRepair.transform;
					logicLevel.dLOGIC_GAME.Invoke("conmoleculanecesaria");
					lipidoColected = true;
				} else if (!proteinaColected && moleculeGenericToRepair.transform.GetChild(i).tag == "proteinaTag" ){
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(i).gameObject, true);
					moleculeGenericToRepair.transform.GetChild(i).parent = proteinaToRepair.transform;
					logicLevel.dLOGIC_GAME.Invoke("conmoleculanecesaria");
					proteinaColected = true;
				} else {
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(i).gameObject, false);
					moleculeGenericToRepair.transform.GetChild(i).parent = moleculeLossed.transform;
				}
			}
		}
	}

	IEnumerator MoveMaterialToAPoint(GameObject localMaterial){
		Vector3 localMaterialPosition = localMaterial.transform.position;
		// Random.Range with int bounds excludes the upper bound, so the index is 0 to 3.
		int randomPointIndex = Random.Range(0, 4);
		GameObject currentaPoint = aPoints[randomPointIndex];

		Vector3 targetPos = GameObjectsUtils.InsideUnitCircleOnPlane(currentaPoint.transform.position, aPoints[0].transform.position, aPoints[1].transform.position, aPoints[2].transform.position, 2);

		float totalTime = GameObjectsUtils.TimeFrom2VectorsAndVeloc (localMaterialPosition, targetPos, 0.2f);
		float time = totalTime;
		while(time > 0.0f){
			time -=  Time.deltaTime;
			// time counts down from totalTime, so the lerp factor falls from 1 to 0 and the
			// molecule moves from its start toward targetPos. On the last frame time can drop
			// below zero, and Vector3.Lerp clamps the factor, leaving it exactly on targetPos.
			localMaterial.transform.position = Vector3.Lerp(targetPos, localMaterialPosition, time / totalTime);
			yield return 0;
		}
	}

	void SetChecksToMolecules(GameObject localMolecule, bool ok){
		MoleculeCheckOnOrg localMolMcOrg = localMolecule.GetComponent (typeof(MoleculeCheckOnOrg))as MoleculeCheckOnOrg;
		localMolMcOrg.ok = ok;
		localMolMcOrg.enabled = true;
	}
}
