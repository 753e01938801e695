/*
 * Lets this nanobot repair a damaged organelle by using up its spare molecule objects one at a
 * time. CheckOrgDamaged caches the organelle that NBDetectOrgDamaged reports, along with its four
 * molecule groups. The CheckMaterials coroutine polls, picks a random molecule, sets repairing and
 * starts MoveMaterialToConstructor and WorkingTime. When WorkingTime ends uninterrupted,
 * RepairOrganelle credits the organelle and destroys the molecule. A right click while selected
 * raises cancelWork, and CancelWorkTypes then resets the job if a right click lands far from the
 * damage.
 */
using UnityEngine;
using System.Collections;

public class NBRepairOrganelle : MonoBehaviour {
	public bool onZoneToRepair;
	public bool canRepair;
	public bool repairing;
	public GameObject orgDamagedRelated;
	public bool cancelWork;
	
	private Vector3 centerDamaged;
	public GameObject currentMaterial;
	public GameObject currentOrgDamaged;
	private NBDetectOrgDamaged nbDetectOrgDamaged;
	private NBAnimationControl nbAnimationControl;
	
	private GameObject molecules_to_repair;
	private GameObject hdecarbono_to_repair;
	private GameObject lipido_to_repair;
	private GameObject proteina_to_repair;
	private GameObject ribosoma_to_repair;
	
	private GameObject model;
	private NBSelection nbSelection;
	/// <summary>
	/// Count of 0.5 s steps WorkingTime waits, so 5 gives 2.5 s of building.
	/// </summary>
	private int timeToRepair = 5;
	private GameObject soundRepair;
	private NBUbication nbUbication;
	
	void Start () {
		model = transform.FindChild("model").gameObject;
		nbDetectOrgDamaged = gameObject.GetComponent(typeof(NBDetectOrgDamaged)) as NBDetectOrgDamaged;
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		nbSelection = gameObject.GetComponent(typeof(NBSelection)) as NBSelection;
		soundRepair = gameObject.transform.FindChild("NB_RepairOrg_snd").gameObject;
		nbUbication = gameObject.GetComponent(typeof(NBUbication)) as NBUbication;
		StartCoroutine(CheckMaterials());
		StartCoroutine(CancelWorkTypes());
	}
	
	void Update () {
		CheckOrgDamaged();
		UpdateRepairing();
		CheckIfCanceledWork();
	}
	
	void CheckOrgDamaged(){
		// The cache is filled only on the change from no organelle to one. A different organelle
		// reported while one is cached is not picked up until detection first returns null.
		if(nbDetectOrgDamaged.organelleRelated == null && currentOrgDamaged != null){
			currentOrgDamaged = null;
		}else if(nbDetectOrgDamaged.organelleRelated != null && currentOrgDamaged == null){
			currentOrgDamaged = nbDetectOrgDamaged.organelleRelated;
			molecules_to_repair = currentOrgDamaged.transform.FindChild("molecules_to_repair").gameObject;
			hdecarbono_to_repair = molecules_to_repair.transform.FindChild("hdecarbono_to_repair").gameObject;
			lipido_to_repair = molecules_to_repair.transform.FindChild("lipido_to_repair").gameObject;
			proteina_to_repair = molecules_to_repair.transform.FindChild("proteina_to_repair").gameObject;
			ribosoma_to_repair = molecules_to_repair.transform.FindChild("ribosoma_to_repair").gameObject;
			// This centre is the reference point for the cancel distance in CancelWorkTypes.
			centerDamaged = molecules_to_repair.transform.position;
		}
	}
	
	IEnumerator CheckMaterials(){
		while(true){
			// Groups are tried in fixed order: hdecarbono, lipido, proteina, then ribosoma. A
			// later group is used only once every earlier one is empty.
			if(currentOrgDamaged != null && !repairing  && !cancelWork && currentMaterial == null){
					//Hdecarbono
					if(hdecarbono_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing){
							currentMaterial = hdecarbono_to_repair.transform.GetChild(Random.Range(0,hdecarbono_to_repair.transform.childCount)).gameObject;
							if(currentMaterial != null){
								repairing = true;
								StartCoroutine(MoveMaterialToConstructor(currentMaterial));
								StartCoroutine(WorkingTime(currentMaterial));
							}
					}else if(lipido_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing){
							currentMaterial = lipido_to_repair.transform.GetChild(Random.Range(0,lipido_to_repair.transform.childCount)).gameObject;
							if(currentMaterial != null){
							repairing = true;
							StartCoroutine(MoveMaterialToConstructor(currentMaterial));
							StartCoroutine(WorkingTime(currentMaterial));
							}
					}else if(proteina_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing){
							currentMaterial = proteina_to_repair.transform.GetChild(Random.Range(0,proteina_to_repair.transform.childCount)).gameObject;
							if(currentMaterial != null){
							repairing = true;
							StartCoroutine(MoveMaterialToConstructor(currentMaterial));
							StartCoroutine(WorkingTime(currentMaterial));
							}
					}else if(ribosoma_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing){
							currentMaterial = ribosoma_to_repair.transform.GetChild(Random.Range(0,ribosoma_to_repair.transform.childCount)).gameObject;
							if(currentMaterial != null){
							repairing = true;
							StartCoroutine(MoveMaterialToConstructor(currentMaterial));
							StartCoroutine(WorkingTime(currentMaterial));
							}
					}
			}
			// Polls five times a second.
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	void MoveToCenter(){
		NBSmoothMove NB_move = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		GameObject objecttoFollow = NB_move.goToFollow;
		objecttoFollow.transform.position = currentOrgDamaged.transform.FindChild("agujero_collider").position;	
	}
	
	IEnumerator MoveMaterialToConstructor(GameObject material){	
		Vector3 initPos = material.transform.position;
		
		// The result is used as the duration of the pull, which starts after a 2 s delay.
		float distToFinalPos = GameObjectsUtils.TimeFrom2VectorsAndVeloc(transform.position, material.transform.position, 0.1f);
		float adjustFloat = distToFinalPos;
		
		yield return new WaitForSeconds(2f);
		
		// adjustFloat counts down to 0, so the Lerp fraction runs from 1 (initPos) to 0 (this
		// nanobot). Frames where the conditions fail still use up time, so the molecule may stop
		// short.
		while (adjustFloat > 0){
			adjustFloat -= Time.deltaTime;
			if(material != null && onZoneToRepair && canRepair && repairing){
			material.transform.position = Vector3.Lerp(transform.position, initPos, adjustFloat/distToFinalPos);
			}
			yield return 0;
		}
	}
	
	IEnumerator WorkingTime(GameObject material){
		
		int i = 0;
		bool cancelType2 = false;
		
		// This check runs once; if walking, a fixed 3 s delay comes before building starts.
		if(model.animation.IsPlaying("walk")){
			yield return new WaitForSeconds(3);
		}
		nbAnimationControl.isConstruct = true;
		soundRepair.audio.Play();
		
		nbUbication.building = true;
		
		while (i < timeToRepair){
			// The job ends early if cancelWork is raised or currentMaterial was replaced or
			// cleared, for example by UpdateRepairing.
			if(cancelWork || currentMaterial != material){
				cancelType2 = true;
				soundRepair.audio.Stop();
				nbAnimationControl.isIdle = true;
				nbUbication.building = false;
				break;
			}
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		
		soundRepair.audio.Stop();
		nbUbication.building = false;
		nbAnimationControl.isIdle = true;
		// Only an uninterrupted run on the same existing material repairs. Otherwise repairing is
		// left for UpdateRepairing or CancelWorkTypes to reset.
		if(!cancelType2 && material != null && currentMaterial == material){
			RepairOrganelle(material);
		}else{
			nbAnimationControl.isIdle = true;
		}
	}
	
	void RepairOrganelle(GameObject material){
		if(currentOrgDamaged == null){
			return;
		}
		// A bicapa organelle credits only lipido and proteina, and a tricapa organelle also
		// credits hdecarbono. Ribosoma material credits neither, yet it is still destroyed below.
		OrganelleType organelleType = currentOrgDamaged.GetComponent(typeof(OrganelleType)) as OrganelleType;
		if(organelleType.organelleType == eOrganelleType.BICAPA){
			OrganelleHealthBicapa organelleHealthBicapa = currentOrgDamaged.GetComponent(typeof(OrganelleHealthBicapa)) as OrganelleHealthBicapa;
			nbAnimationControl.isIdle = true;
			if(material.tag == "lipidoTag"){
				organelleHealthBicapa.materia_lip_Restored++;
			}else if(material.tag == "proteinaTag"){
				organelleHealthBicapa.materia_pro_Restored++;
			}
			organelleHealthBicapa.updateData = true;
		
		}else if (organelleType.organelleType == eOrganelleType.TRICAPA){
			OrganelleHealthTricapa organelleHealthTricapa = currentOrgDamaged.GetComponent(typeof(OrganelleHealthTricapa)) as OrganelleHealthTricapa;
			nbAnimationControl.isIdle = true;
			if(material.tag == "hdecarbonoTag"){
				organelleHealthTricapa.materia_hdc_Restored++;
			}else if(material.tag == "lipidoTag"){
				organelleHealthTricapa.materia_lip_Restored++;
			}else if(material.tag == "proteinaTag"){
				organelleHealthTricapa.materia_pro_Restored++;
			}
			organelleHealthTricapa.updateData = true;
		}
	
		// After Destroy, Unity's == reports currentMaterial as null, so clearing repairing lets
		// CheckMaterials pick the next molecule.
		Destroy(material);
		repairing = false;
		soundRepair.audio.Stop();
	}
	
	void UpdateRepairing(){
		// Leaving the zone drops the job. WorkingTime then stops on its next step because
		// currentMaterial no longer matches.
		if(!onZoneToRepair && repairing){
			repairing = false;
			soundRepair.audio.Stop();
			currentMaterial = null;
		}
	}
	
	void CheckIfCanceledWork (){
		// This only raises the flag; CancelWorkTypes decides whether the job really ends.
		if(nbSelection.nanoBotSelected && Input.GetMouseButtonDown(1) && repairing){		
				cancelWork = true;
		}
	}
	
	IEnumerator CancelWorkTypes(){
		bool cancel;
		while (true){
		if(Input.GetMouseButtonDown(1)){
			Ray myRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			// The ray can hit any of these seven layers.
			LayerMask layerMask = (1 << LayerMask.NameToLayer("Navigation"))  | (1 << LayerMask.NameToLayer("ATPGroup")) | (1 << LayerMask.NameToLayer("GlucosaGroup"))| (1 << LayerMask.NameToLayer("Membrana"))| (1 << LayerMask.NameToLayer("BadGuys"))|  (1 << LayerMask.NameToLayer("CommandCenter")) | (1 << LayerMask.NameToLayer("Moleculas"));
					RaycastHit myHit;
					if (Physics.Raycast(myRay, out myHit, Mathf.Infinity, layerMask)) {
							if (myHit.collider != null) {
								Vector3 hitPosition = myHit.point;
								if(cancelWork){
									// The job is cancelled only when the click lands farther than
									// distanceToNullify from centerDamaged. With a limit of 5, a
									// hit 8 units away cancels, while one 3 units away leaves
									// cancelWork set.
									cancel = nbDetectOrgDamaged.distanceToNullify < Vector3.Distance(hitPosition, centerDamaged);
									if(cancel){
										// This coroutine pauses for the 3 s, so right clicks
										// during that time are not examined.
										yield return new WaitForSeconds(3);
										cancelWork = false;
										repairing = false;
										soundRepair.audio.Stop();
										currentMaterial = null;
									}
								}
							}
					}
		}	
		yield return 0;
		}
	}
}
