/*
 * Lets a constructor nanobot find and claim a damaged organelle. Every 0.1 seconds a coroutine
 * finds the nearest "agujero_collider" child among organelles tagged as damaged and allows checks
 * when it is under 15 units away. Each frame, a 1-unit ray toward that child on the
 * OrganelleDamaged layer decides the outcome. A hit marks the repair zone on NBRepairOrganelle,
 * notifies LogicLevel, and claims the organelle through OrganelleToRepair.nbConstructorRelated if
 * it is free. Moving back to the recorded contact distance or beyond releases a claim held by this
 * bot, so each organelle has at most one constructor.
 */
using UnityEngine;
using System.Collections;

public class NBDetectOrgDamaged : MonoBehaviour {
	
	public GameObject organelleRelated;
	private GameObject organelleProbably;
	
	private LayerMask organelleDamagedLayers;
	private float distanceToDetect = 1;
	private RaycastHit hit;
	
	public float distanceToNullify;

	private float minDistanceToCheck = 15;
	private GameObject[] organellesDamaged;
	private bool canCheck;

	private NBRepairOrganelle nbRepairOrganelle;

	private LogicLevel logicLevel;

	// Use this for initialization
	void Start () {

		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	
		organelleDamagedLayers = 1 << LayerMask.NameToLayer("OrganelleDamaged");

		nbRepairOrganelle = gameObject.GetComponent(typeof(NBRepairOrganelle)) as NBRepairOrganelle;

		StartCoroutine(CheckOrganelleProbably());
	}
	
	// Update is called once per frame
	void Update () {
		CheckAreaToRepair();
	}

	IEnumerator CheckOrganelleProbably(){
		float dis = float.PositiveInfinity;
		while(true){
			// Resetting each pass makes the nearest search fresh; with no damaged organelles, dis
			// stays infinite and checking turns off.
			dis = float.PositiveInfinity;
			organellesDamaged = GameObject.FindGameObjectsWithTag("organelleDamagedTag");
			for(int i=0;i<organellesDamaged.Length;i++){
				if(Vector3.Distance(transform.position,organellesDamaged[i].transform.FindChild("agujero_collider").position) < dis){
					dis = Vector3.Distance(transform.position,organellesDamaged[i].transform.FindChild("agujero_collider").position);
					organelleProbably = organellesDamaged[i].transform.FindChild("agujero_collider").gameObject;
			   	}
			}
			
			if(dis < minDistanceToCheck){
				canCheck = true;
			}else{
				canCheck = false;
			}
			yield return new WaitForSeconds(0.1F);
		}
	}
	
	void CheckAreaToRepair(){
		if(organelleProbably == null || !canCheck){
			return;
		}

		OrganelleToRepair orgToRepair = organelleProbably.transform.parent.gameObject.GetComponent(typeof(OrganelleToRepair)) as OrganelleToRepair;

		// Because the ray is only 1 unit long, a hit means the bot is within about a unit of the
		// hole.
		if(Physics.Raycast(transform.position,(organelleProbably.transform.position - transform.position).normalized,out hit,distanceToDetect,organelleDamagedLayers)){
			
			// The contact distance becomes the threshold for releasing the organelle later.
			distanceToNullify = Vector3.Distance(transform.position,organelleProbably.transform.position);
			
			nbRepairOrganelle.onZoneToRepair = true;

			logicLevel.dLOGIC_GAME("ondamagedzone");

			// Only an unclaimed organelle is taken; the hit collider's parent becomes
			// organelleRelated.
			if(orgToRepair.nbConstructorRelated == null){
				organelleRelated = hit.collider.gameObject.transform.parent.gameObject;
				orgToRepair.nbConstructorRelated = gameObject;
				nbRepairOrganelle.canRepair = true;
			}
			return;
		}else{
			// The claim is dropped only when this bot holds it, so another constructor's claim is
			// never cleared.
			if(Vector3.Distance(transform.position,organelleProbably.transform.position) >= distanceToNullify){
				organelleRelated = null;

				nbRepairOrganelle.onZoneToRepair = false;
				
				if(orgToRepair.nbConstructorRelated == gameObject){
					orgToRepair.nbConstructorRelated = null;
					nbRepairOrganelle.canRepair = false;
				}
				return;
			}
		}
		
		// This covers a missed ray while still inside the contact distance. For example, contact
		// at 0.8 and now 0.6 away claims the organelle if it and this bot are both free.
		if(Vector3.Distance(transform.position,organelleProbably.transform.position) < distanceToNullify && orgToRepair.nbConstructorRelated == null && organelleRelated == null){
			organelleRelated = organelleProbably.transform.parent.gameObject;
			orgToRepair.nbConstructorRelated = gameObject;
			nbRepairOrganelle.canRepair = true;
		}
	}

}
