/*
 * Sorts the molecules that land in the molecule_generic_to_repair holder under this organelle.
 * Each frame, every child found there is flown toward one of four anchor points and reparented.
 * The first molecule tagged hdecarbonoTag, lipidoTag or proteinaTag goes to its own repair holder,
 * is marked ok and is reported to LogicLevel. Any other molecule moves to molecule_lossed and is
 * marked not ok. Reparenting takes each molecule out of the generic holder, so it is handled once.
 */
using UnityEngine;
using System.Collections;

public class OrganelleCollectMol_tri : MonoBehaviour {
	
	private GameObject hdecarbonoToRepair;
	private GameObject lipidoToRepair;
	private GameObject proteinaToRepair;
	private GameObject moleculeGenericToRepair;
	private GameObject moleculeLossed;
	private LogicLevel logicLevel;
	/// <summary>
	/// These flags are set once and never cleared, so only one molecule of each tag is ever
	/// accepted; later ones with that tag fall through to the lost branch.
	/// </summary>
	private bool hdcColected = false;
	private bool lipidoColected = false;
	private bool protColected = false;
	private GameObject[] aPoints = new GameObject[4];
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		hdecarbonoToRepair = gameObject.transform.FindChild("molecules_to_repair").FindChild("hdecarbono_to_repair").gameObject;
		lipidoToRepair = gameObject.transform.FindChild("molecules_to_repair").FindChild("lipido_to_repair").gameObject;
		proteinaToRepair = gameObject.transform.FindChild("molecules_to_repair").FindChild("proteina_to_repair").gameObject;
		moleculeGenericToRepair = gameObject.transform.FindChild("molecules_to_repair").FindChild("molecule_generic_to_repair").gameObject;
		moleculeLossed = gameObject.transform.FindChild("molecules_to_repair").FindChild("molecule_lossed").gameObject;
		aPoints[0] = gameObject.transform.FindChild("molecules_to_repair").FindChild("apoint_1").gameObject;
		aPoints[1] = gameObject.transform.FindChild("molecules_to_repair").FindChild("apoint_2").gameObject;
		aPoints[2] = gameObject.transform.FindChild("molecules_to_repair").FindChild("apoint_3").gameObject;
		aPoints[3] = gameObject.transform.FindChild("molecules_to_repair").FindChild("apoint_4").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		CheckForNewMaterials();
	}
	
	private void CheckForNewMaterials(){
		
		if(moleculeGenericToRepair.transform.childCount > 0){

			for(int x = 0; x < moleculeGenericToRepair.transform.childCount; x++){
				
				// The flight starts before the child is reparented; the coroutine keeps its own
				// reference, so the molecule keeps moving whichever holder it ends up in.
				StartCoroutine(MoveMaterialToAPoint(moleculeGenericToRepair.transform.GetChild(x).gameObject));
				
				if(!hdcColected && moleculeGenericToRepair.transform.GetChild(x).tag == "hdecarbonoTag"){ 
					
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(x).gameObject, true);
					moleculeGenericToRepair.transform.GetChild(x).parent = hdecarbonoToRepair.transform;
					// The same event string is sent for all three accepted tags.
					logicLevel.dLOGIC_GAME("conmoleculanecesaria");
					hdcColected = true;
					
				}else if(!lipidoColected && moleculeGenericToRepair.transform.GetChild(x).tag == "lipidoTag"){ 
					
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(x).gameObject, true);
					moleculeGenericToRepair.transform.GetChild(x).parent = lipidoToRepair.transform;
					logicLevel.dLOGIC_GAME("conmoleculanecesaria");
					lipidoColected = true;
					
				}else if(!protColected && moleculeGenericToRepair.transform.GetChild(x).tag == "proteinaTag"){ 
					
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(x).gameObject, true);
					moleculeGenericToRepair.transform.GetChild(x).parent = proteinaToRepair.transform;
					logicLevel.dLOGIC_GAME("conmoleculanecesaria");
					protColected = true;
					
				}else{
					
					SetChecksToMolecules(moleculeGenericToRepair.transform.GetChild(x).gameObject, false);
					moleculeGenericToRepair.transform.GetChild(x).parent = moleculeLossed.transform;
					
				}
				
			}
		}
	}
	
	
	private IEnumerator MoveMaterialToAPoint(GameObject localMaterial){

		Vector3 startPos = localMaterial.transform.position ;
		// Integer Random.Range(0, 4) yields 0 to 3, so any of the four anchors can be picked.
		int rand = Random.Range( 0,4 );
		GameObject APoint = aPoints[rand];
		// The target comes from GameObjectsUtils, which is given the chosen anchor, the first
		// three anchors and a radius of 2.
		Vector3 endPos = GameObjectsUtils.InsideUnitCircleOnPlane(APoint.transform.position, aPoints[0].transform.position, aPoints[1].transform.position, aPoints[2].transform.position, 2f);
		float timeFlight = GameObjectsUtils.TimeFrom2VectorsAndVeloc(startPos, endPos, 0.2f);
		
		// t counts down from the flight time, so t / timeFlight goes from 1 toward 0 and the Lerp
		// moves the molecule from startPos toward endPos; e.g. with timeFlight 2 s, after 1.5 s
		// the ratio is 0.25, three quarters of the way. Yielding 0 resumes on the next frame.
		for(float t = timeFlight;  t > 0 ; t-= Time.deltaTime){
			
			localMaterial.transform.position = Vector3.Lerp(endPos, startPos, t/ timeFlight);
			yield return 0;
			
		}
	}
	
	
	private void SetChecksToMolecules(GameObject localMolecule, bool ok){
		
		// Each molecule must carry a MoleculeCheckOnOrg; ok is written before the component is
		// enabled.
		MoleculeCheckOnOrg molCheckOnOrg = localMolecule.GetComponent(typeof(MoleculeCheckOnOrg)) as MoleculeCheckOnOrg;
		molCheckOnOrg.ok = ok;
		molCheckOnOrg.enabled = true;
		
	}
}
