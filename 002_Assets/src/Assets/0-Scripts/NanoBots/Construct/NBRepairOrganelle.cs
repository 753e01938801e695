/*
 * Drives a constructor nanobot's repair work on the damaged organelle chosen by
 * NBDetectOrgDamaged. Each frame it mirrors that component's organelleRelated into
 * currentOrgDamaged and caches the four "_to_repair" molecule groups. The CheckMaterials coroutine
 * picks one random child molecule, sets repairing, and starts two coroutines: one pulls the
 * molecule toward the bot, the other runs a timed work loop. If that loop is not cancelled, it
 * credits the organelle's health component and destroys the molecule. A right click while selected
 * sets cancelWork, and CancelWorkTypes clears it after a right click near the damaged centre.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NBRepairOrganelle : MonoBehaviour {
	
	public bool onZoneToRepair;
	
	public bool canRepair = false;
	
	public bool repairing = false;
	
	public GameObject orgDamagedRelated;
	
	public bool cancelWork;

	private Vector3 centerDamaged;

	public GameObject currentMaterial;

	public GameObject currentOrgDamaged;
	
	/// <summary>
	/// Number of 0.5 s ticks in WorkingTime, so an uncancelled repair lasts about 2.5 s after any
	/// walk delay.
	/// </summary>
	private int timeToRepair = 5;

	private NBDetectOrgDamaged nbDetectOrgDamaged;

	private NBAnimationControl nbAnimationControl;

	private GameObject molecules_to_repair;

	private GameObject hdecarbono_to_repair;

	private GameObject lipido_to_repair;

	private GameObject proteina_to_repair;

	private GameObject ribosoma_to_repair;

	private GameObject model;

	private NBSelection nbSelection;

	private GameObject soundRepair;

	private NBUbication nbUbication;

	void Start () 
	{
		model = transform.FindChild("model").gameObject;

		nbDetectOrgDamaged = gameObject.GetComponent(typeof(NBDetectOrgDamaged)) as NBDetectOrgDamaged;

		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;

		nbSelection = gameObject.GetComponent(typeof(NBSelection)) as NBSelection;

		soundRepair = gameObject.transform.FindChild("NB_RepairOrg_snd").gameObject;

		nbUbication = gameObject.GetComponent(typeof(NBUbication)) as NBUbication;

		StartCoroutine (CheckMaterials ());

		StartCoroutine (CancelWorkTypes ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckOrgDamaged ();

		UpdateRepairing ();

		CheckIfCanceledWork ();
	}

	private void CheckOrgDamaged ()
	{
		// Target lost: clearing it lets the next non-null organelleRelated trigger a fresh lookup
		// of its molecule groups.
		if (nbDetectOrgDamaged.organelleRelated == null && currentOrgDamaged != null)
		{
			currentOrgDamaged = null;
		}
		else 
		if (nbDetectOrgDamaged.organelleRelated != null && currentOrgDamaged == null)
		{
			// The lookup runs only when currentOrgDamaged goes from null to a target, so it
			// changes only by passing through null first.
			currentOrgDamaged = nbDetectOrgDamaged.organelleRelated;

			molecules_to_repair = currentOrgDamaged.transform.FindChild("molecules_to_repair").gameObject;

			hdecarbono_to_repair = molecules_to_repair.transform.FindChild("hdecarbono_to_repair").gameObject;

			lipido_to_repair = molecules_to_repair.transform.FindChild("lipido_to_repair").gameObject;

			proteina_to_repair = molecules_to_repair.transform.FindChild("proteina_to_repair").gameObject;

			ribosoma_to_repair = molecules_to_repair.transform.FindChild("ribosoma_to_repair").gameObject;

			// CancelWorkTypes uses this point to test whether a right click landed near the
			// damage.
			centerDamaged = molecules_to_repair.transform.position;
		}
	}

	private IEnumerator CheckMaterials ()
	{
		while (true) 
		{
			// Waits one frame at a time until there is a target, no work in progress, no
			// cancellation and no held material, so at most one repair starts at a time.
			while (currentOrgDamaged == null || repairing || cancelWork || currentMaterial != null)
			{
				yield return 0;
			}
			
			// Groups are tried in a fixed order: hdecarbono, lipido, proteina, then ribosoma, so a
			// group is used only once all earlier ones are empty. Random.Range with int bounds
			// excludes the upper bound, so the index is always a valid child.
			if (hdecarbono_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing) 
			{
				currentMaterial = hdecarbono_to_repair.transform.GetChild(Random.Range(0,hdecarbono_to_repair.transform.childCount)).gameObject;
				
				if (currentMaterial != null)
				{
					repairing = true;
					// Both coroutines run side by side: one moves the molecule, the other times
					// the work and performs the repair.
					StartCoroutine (MoveMaterialToConstructor(currentMaterial));
					StartCoroutine (WorkingTime(currentMaterial));
				}
			}
			else 
			if (lipido_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing) 
			{
				currentMaterial = lipido_to_repair.transform.GetChild(Random.Range(0,lipido_to_repair.transform.childCount)).gameObject;
				
				if (currentMaterial != null)
				{
					repairing = true;
					StartCoroutine (MoveMaterialToConstructor(currentMaterial));
					StartCoroutine (WorkingTime(currentMaterial)); 
				}
			}
			else 
			if (proteina_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing) 
			{
				currentMaterial = proteina_to_repair.transform.GetChild(Random.Range(0,proteina_to_repair.transform.childCount)).gameObject;
				
				if (currentMaterial != null)
				{
					repairing = true;
					StartCoroutine (MoveMaterialToConstructor(currentMaterial));
					StartCoroutine (WorkingTime(currentMaterial)); 
				}
			}
			else 
			if (ribosoma_to_repair.transform.childCount > 0 && currentMaterial == null && !repairing) 
			{
				currentMaterial = ribosoma_to_repair.transform.GetChild(Random.Range(0,ribosoma_to_repair.transform.childCount)).gameObject;
				
				if (currentMaterial != null)
				{
					repairing = true;
					StartCoroutine (MoveMaterialToConstructor(currentMaterial));
					StartCoroutine (WorkingTime(currentMaterial)); 
				}
			}
			// Once the bot is free, the groups are rescanned five times a second.
			yield return new WaitForSeconds (0.2f);
		}
	}

	/// <summary>
	/// Moves the NBSmoothMove follow target onto the damaged organelle's "agujero_collider"
	/// position.
	/// </summary>
	private void MoveToCenter ()
	{
		NBSmoothMove nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		
		GameObject goToMove = nbSmoothMove.goToFollow;
		
		goToMove.transform.position = currentOrgDamaged.transform.FindChild("agujero_collider").position;
	}
	
	private IEnumerator MoveMaterialToConstructor (GameObject material)
	{
		Vector3 init = material.transform.position;
		
		// The move duration comes from GameObjectsUtils.TimeFrom2VectorsAndVeloc for the
		// bot-to-material gap. The 2 s wait below delays the start of the move.
		float originalTime = GameObjectsUtils.TimeFrom2VectorsAndVeloc( transform.position, material.transform.position, 0.1f );
		float time = originalTime;
		
		yield return new WaitForSeconds(2.0f);

		while (time > 0)
		{
			time -= Time.deltaTime;
			// Stops the pull as soon as the molecule is gone, the bot leaves the zone, loses its
			// claim or stops repairing; the molecule then stays where it is.
			if (material == null || !onZoneToRepair || !canRepair || !repairing)
			{
				break;
			}
			// time/originalTime falls from 1 to 0, so the molecule slides from its start point to
			// the bot's current position; at half the time it sits midway.
			material.transform.position = Vector3.Lerp( transform.position, init, time/originalTime );
			yield return 0;
		}
	}
	
	private IEnumerator WorkingTime (GameObject material)
	{
		int count = 0;
		bool canceled = false;

		// A walking bot gets 3 s to finish moving before the build animation and sound begin.
		if (model.animation.IsPlaying ("walk")) 
		{
			yield return new WaitForSeconds (3.0f); 
		}

		nbAnimationControl.isConstruct = true;

		soundRepair.audio.Play ();

		nbUbication.building = true;

		while (count < timeToRepair) 
		{
			// A cancel, or any change of currentMaterial, aborts this run. UpdateRepairing sets
			// currentMaterial to null when the bot leaves the zone.
			if (cancelWork || currentMaterial != material)
			{
				canceled = true;
				soundRepair.audio.Stop ();
				nbAnimationControl.isIdle = true;

				nbUbication.building = false;

				break;
			}
			yield return new WaitForSeconds(0.5f);
			count ++;
		}
		soundRepair.audio.Stop ();

		nbUbication.building = false;

		nbAnimationControl.isIdle = true;

		// Credits only if the loop ran to the end and the same molecule is still current and
		// alive.
		if (!canceled && material != null && currentMaterial == material)
		{
			RepairOrganelle (material);
		} 
		else 
		{
			nbAnimationControl.isIdle = true;
		}
	}

	private void RepairOrganelle (GameObject material)
	{
		if (currentOrgDamaged == null)
		{
			return;
		}

		OrganelleType organelleType = currentOrgDamaged.GetComponent(typeof(OrganelleType)) as OrganelleType;

		// Bicapa organelles count only lipid and protein; a molecule with any other tag is
		// destroyed without credit.
		if (organelleType.organelleType == eOrganelleType.BICAPA) 
		{
			OrganelleHealthBicapa organelleHealth = currentOrgDamaged.GetComponent(typeof(OrganelleHealthBicapa)) as OrganelleHealthBicapa;

			nbAnimationControl.isIdle = true;

			if (material.tag == "lipidoTag")
			{
				organelleHealth.materia_lip_Restored ++;
			} 
			else 
			if (material.tag == "proteinaTag")
			{
				organelleHealth.materia_pro_Restored ++;
			}
			organelleHealth.updateData = true;
		}
		else if (organelleType.organelleType == eOrganelleType.TRICAPA)
		{
			OrganelleHealthTricapa organelleHealth = currentOrgDamaged.GetComponent(typeof(OrganelleHealthTricapa)) as OrganelleHealthTricapa;

			nbAnimationControl.isIdle = true;

			if (material.tag == "hdecarbonoTag")
			{
				organelleHealth.materia_hdc_Restored ++;
			} 
			else 
			if (material.tag == "lipidoTag")
			{
				organelleHealth.materia_lip_Restored ++;
			} 
			else 
			if (material.tag == "proteinaTag")
			{
				organelleHealth.materia_pro_Restored ++;
			} 
			organelleHealth.updateData = true;
		}
		
		// Unity treats a destroyed object as equal to null. CheckMaterials therefore sees
		// currentMaterial as empty and, with repairing cleared, picks the next molecule.
		Destroy (material);

		repairing = false;

		soundRepair.audio.Stop ();
	}

	private void UpdateRepairing ()
	{
		// Leaving the zone mid-repair drops the molecule, which also makes WorkingTime see that
		// currentMaterial changed and stop.
		if (!onZoneToRepair && repairing) 
		{
			repairing = false;

			soundRepair.audio.Stop ();

			currentMaterial = null;
		}
	}

	private void CheckIfCanceledWork ()
	{
		// Only a right click on the selected bot while it is repairing requests cancellation.
		if (nbSelection.nanoBotSelected && Input.GetMouseButtonDown(1) && repairing)
		{
			cancelWork = true;
		}
	}

	private IEnumerator CancelWorkTypes ()
	{
		// Layers that the right-click ray can hit for the cancel check.
		LayerMask layerMask = 1 << LayerMask.NameToLayer("Navigation") | 
								  1 << LayerMask.NameToLayer("ATPGroup") | 
								  1 << LayerMask.NameToLayer("GlucosaGroup") | 
								  1 << LayerMask.NameToLayer("Membrana") | 
								  1 << LayerMask.NameToLayer("BadGuys") | 
								  1 << LayerMask.NameToLayer("CommandCenter") |  
								  1 << LayerMask.NameToLayer("Moleculas");

		Camera mainCamera = Camera.mainCamera;
		Vector3 clickPosition = new Vector3();

		while (true) 
		{
			if (Input.GetMouseButtonDown(1))
			{
				Ray mouseRay = mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit mouseHit;
				if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMask) && mouseHit.collider != null)
				{
					clickPosition = mouseHit.point;
					
					// After a cancel request, a right click within distanceToNullify of
					// centerDamaged ends the cancel and the current work. Example: with
					// centerDamaged at (0,0,0) and distanceToNullify 0.8, a click at (0.5,0,0)
					// qualifies.
					if (cancelWork && Vector3.Distance (clickPosition, centerDamaged) < nbDetectOrgDamaged.distanceToNullify)
					{
						// During this 3 s wait the loop reads no other clicks.
						yield return new WaitForSeconds(3.0f);
						
						cancelWork = false;
						
						repairing = false;
						
						soundRepair.audio.Stop ();
						
						currentMaterial = null;
					}
				}
			}
			yield return 0;
		}
	}
}
