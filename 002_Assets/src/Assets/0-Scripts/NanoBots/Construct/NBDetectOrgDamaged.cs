/*
 * Finds the nearest damaged organelle and decides whether this nanobot claims it for repair. A
 * coroutine scans every 0.1 s for objects tagged organelleDamagedTag, keeps the closest
 * "agujero_collider" child, and sets canCheck when it lies under 15 units away. Each frame,
 * CheckAreaToRepair raycasts toward that target and updates three things: organelleRelated, the
 * organelle's nbConstructorRelated claim, and the flags on the sibling NBRepairOrganelle, which
 * reads organelleRelated to pick its work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NBDetectOrgDamaged : MonoBehaviour {
	
	public GameObject organelleRelated;
	
	private GameObject organelleProbably;
	
	private LayerMask organelleDamagedLayers;

	private RaycastHit hit;

	/// <summary>
	/// Raycast reach: the damaged layer must be hit within 1 unit for the bot to count as in the
	/// zone.
	/// </summary>
	private float distanceToDetect = 1.0f;

 	private float minDistanceToCheck = 15.0f;
	
	/// <summary>
	/// Distance to the hole at the last raycast hit. Moving beyond it releases the claim, and
	/// staying inside it lets the bot claim again; NBRepairOrganelle also compares right-click
	/// positions against it.
	/// </summary>
	public float distanceToNullify = 0.0f;

	private GameObject[] organellesDamaged;

	private bool canCheck;

	private NBRepairOrganelle nbRepairOrganelle;

	private LogicLevel logicLevel;

	// Use this for initialization
	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		// Bit mask with only the OrganelleDamaged layer set, so the raycast ignores every other
		// collider.
		organelleDamagedLayers = 1 << LayerMask.NameToLayer("OrganelleDamaged");

		nbRepairOrganelle = gameObject.GetComponent(typeof(NBRepairOrganelle)) as NBRepairOrganelle;

		StartCoroutine(CheckOrganelleProbably ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckAreaToRepair ();
	}
	
	private IEnumerator CheckOrganelleProbably ()
	{
		float distance = float.PositiveInfinity;
		
		while (true) 
		{
			// Reset on each pass so a target from the previous scan cannot win. With no damaged
			// organelles the distance stays infinite and canCheck becomes false, while
			// organelleProbably keeps its last value.
			distance = float.PositiveInfinity;
			
			organellesDamaged = GameObject.FindGameObjectsWithTag ("organelleDamagedTag");
			
			for (int i = 0; i < organellesDamaged.Length; i++)
			{
				if (Vector3.Distance (transform.position,organellesDamaged[i].transform.FindChild("agujero_collider").position) < distance)
				{
					distance = Vector3.Distance (transform.position,organellesDamaged[i].transform.FindChild("agujero_collider").position);
					organelleProbably = organellesDamaged[i].transform.FindChild("agujero_collider").gameObject;
				}
			}
			if (distance < minDistanceToCheck) 
			{
				canCheck = true;
			}
			else
			{
				canCheck = false;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}
	
	private void CheckAreaToRepair ()
	{
		if (organelleProbably == null || !canCheck) 
		{
			return;	
		}
		
		OrganelleToRepair organelleToRepair = organelleProbably.transform.parent.gameObject.GetComponent(typeof(OrganelleToRepair)) as OrganelleToRepair;

		
		// Example: with the bot at (0,0,0) and the hole at (0,0,0.8), the 1-unit ray reaches the
		// hole's layer, so the bot is in the zone and distanceToNullify becomes 0.8.
		if (Physics.Raycast (transform.position,(organelleProbably.transform.position - transform.position).normalized ,out hit, distanceToDetect,organelleDamagedLayers))
		{
			distanceToNullify = Vector3.Distance (transform.position, organelleProbably.transform.position);
			
			nbRepairOrganelle.onZoneToRepair = true;

			logicLevel.dLOGIC_GAME ("ondamagedzone");

			// Claims only when no other constructor holds this organelle, so one bot works each
			// hole.
			if (organelleToRepair.nbConstructorRelated == null)
			{
				organelleRelated = hit.collider.gameObject.transform.parent.gameObject;
				organelleToRepair.nbConstructorRelated = gameObject;
				nbRepairOrganelle.canRepair = true;
			}
		}
		else if (Vector3.Distance (transform.position, organelleProbably.transform.position) >= distanceToNullify)
		{
			organelleRelated = null;
			
			nbRepairOrganelle.onZoneToRepair = false;

			if (organelleToRepair.nbConstructorRelated == gameObject) 
			{
				organelleToRepair.nbConstructorRelated = null;
				nbRepairOrganelle.canRepair = false;
			}
		}
		else if (Vector3.Distance (transform.position, organelleProbably.transform.position) < distanceToNullify)
		{
			if (organelleToRepair.nbConstructorRelated == null && organelleRelated == null)
			{
				organelleRelated = organelleProbably.transform.parent.gameObject;
				organelleToRepair.nbConstructorRelated = gameObject;
				nbRepairOrganelle.canRepair = true;
			}
		}
	}
}
