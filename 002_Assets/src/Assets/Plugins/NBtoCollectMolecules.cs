/*
 * Picks up a molecule and takes it to a damaged organelle, in the same collect-then-deliver cycle
 * as glucose. The unit must stand still within 4 units, and Working then waits 3 s. A random child
 * of moleculesGroupRelated is attached with a VisorMoleculesSwitch, and LogicLevel is told.
 * CheckOrgDamaged delivers the molecule to any organelleDamagedTag object whose "agujero_collider"
 * lies within 10 units.
 */
using UnityEngine;
using System.Collections;

public class NBtoCollectMolecules : MonoBehaviour {
		
		//Inits scripts and visible vars
		public bool collectMolecules = false;
		public GameObject moleculesGroupRelated;
		
		private bool initChecked = false;
		private NBAnimationControl nbAnimationControl;		
		private float secsToEat = 3f;
		
		private float distanceToOrganelo = 10f;		
		private float distanceToMolecules = 4f;
		
		private bool startedEatAnimation = false;
		private bool startWork = false;
		public GameObject moleculesClone;
		public bool withMolecules=false;
		private NBSomeCharge nbSomeCharge;
		private HealthProperties healthProperties;
		private NBSmoothMove nbSmoothMove;
		
		private GameObject soundCollect;
		
		public bool canCollectMolecules = true;
		private LogicLevel logicLevel;
		
		
		// Use this for initialization
		void Start () {
				logicLevel = GameObject.Find ("LogicLevelGO").GetComponent (typeof(LogicLevel)) as LogicLevel;
				nbAnimationControl = gameObject.GetComponent (typeof(NBAnimationControl)) as NBAnimationControl;
				nbSomeCharge = gameObject.GetComponent (typeof(NBSomeCharge)) as NBSomeCharge;
				nbSmoothMove = gameObject.GetComponent (typeof(NBSmoothMove)) as NBSmoothMove;
				soundCollect = gameObject.transform.FindChild ("NB_Collect_snd").gameObject;
		}
		
		// Update is called once per frame
		void Update () {
		
				//Init initial data
	
					if (!canCollectMolecules || moleculesGroupRelated == null) {
							moleculesGroupRelated = null;
							return;
					}
		
					if (collectMolecules == false) {
							initChecked = false;
							return;
					}
			
					if (initChecked == false) {
							startedEatAnimation = false;
							startWork = false;
							initChecked = true;
					}
			
					//Need to check all conditions to get in:
		
					if (CheckIfIamOnDistance ()) {
				
							// On distance OK
							if (!startedEatAnimation) {
									nbAnimationControl.isEat = true;
									startedEatAnimation = true;
							}
				
							if (!startWork) {
									//Do things like eating and throw the glucosa
									StartCoroutine (Working ());
									startWork = true;
							}
			
							// Set Ok
					}		
		
		}
		
		private bool CheckIfIamOnDistance ()
		{
				// The object's bool conversion treats a destroyed or unassigned group as false.
				if (!moleculesGroupRelated) {
					return false;	
				}
				
				bool distanceResult = false;
		
				float distanceCurrent = Vector3.Distance (this.transform.position, moleculesGroupRelated.transform.position);
		
				if (distanceCurrent <= distanceToMolecules && nbSmoothMove.walk == false) {
						distanceResult = true;
				}
		
				return distanceResult;
		}
		
		private IEnumerator Working()
		{
				// The old charge is destroyed and withMolecules is reset, so the new pickup
				// replaces it.
				if (nbSomeCharge.someCharge != null) {
						DestroyImmediate (nbSomeCharge.someCharge);
						withMolecules = false;
				}
		
				
				
				soundCollect.audio.Play ();
				yield return new WaitForSeconds (secsToEat);
				soundCollect.audio.Stop ();
		
				startedEatAnimation = false;
		
				nbAnimationControl.isIdle = true;
				
		
				if (collectMolecules && withMolecules == false && moleculesGroupRelated != null) {
						withMolecules = true;
						AttachMoleculesToNanobot (moleculesGroupRelated);
					
						moleculesGroupRelated = null;
						// "recogimolecula" is sent right after the attach call.
						logicLevel.dLOGIC_GAME.Invoke("recogimolecula");
				} else if (collectMolecules && withMolecules == false && moleculesGroupRelated == null) {
						withMolecules = false;
						collectMolecules = false;
				}
		
				RenewVars ();
		
		}
		
		private void AttachMoleculesToNanobot (GameObject localMoleculesGroup)
		{
				if (localMoleculesGroup == null) {
						return;
				}
				
				
				// Random.Range with ints never returns the maximum, so with 3 children the index
				// is 0, 1 or 2.
				moleculesClone = localMoleculesGroup.transform.GetChild(Random.Range(0,localMoleculesGroup.transform.childCount)).gameObject;
				// A chosen child that still has a collider is rejected, and nothing is carried.
				if(!moleculesClone || moleculesClone.collider!=null){
						withMolecules = false;
						return ;
				}
				
				moleculesClone.transform.position = this.gameObject.transform.position;
				moleculesClone.transform.parent = this.gameObject.transform;

		
				nbSomeCharge.someCharge = moleculesClone;	
				moleculesClone.AddComponent(typeof(VisorMoleculesSwitch));
				StartCoroutine(CheckOrgDamaged(moleculesClone));
		}
		
		private void RenewVars ()
		{
				startedEatAnimation = false;
				startWork = false;
		
		}
		
		private IEnumerator CheckOrgDamaged(GameObject molecula)
		{
				while (withMolecules) {
				
						
		
						// The organelles are looked up again on every pass. Each organelle checked
						// adds a 0.2 s wait, so five organelles take about 1 s per pass.
						GameObject[] organelles = GameObject.FindGameObjectsWithTag ("organelleDamagedTag");
			
						for (int i =0; i<organelles.Length; i++) {
								float distanceFromZoneOrgDamaged = Vector3.Distance (this.transform.position, organelles [i].transform.FindChild ("agujero_collider").position);
				
				
								if (molecula != null && distanceFromZoneOrgDamaged < distanceToOrganelo) {
										// The molecule is placed under
										// "molecules_to_repair/molecule_generic_to_repair" and
										// shown, and the carry is cleared, which ends the loop.
										molecula.transform.parent = organelles [i].transform.FindChild ("molecules_to_repair").FindChild ("molecule_generic_to_repair");
					
										GameObjectsUtils.ActivateGORendersIncludeChildrens (molecula, true);
										withMolecules=false;
										
										nbSomeCharge.someCharge=null;
										moleculesClone=null;
										break;
								}
								
								yield return new WaitForSeconds(0.2f);
						}
		
		
		
						yield return 0;
				}
		}
		
}
