/*
 * Runs a molecule pickup-and-delivery cycle for the object that carries this component. When
 * collectMolecules is set and the object is stopped within distanceToMolecules of the assigned
 * group, Update starts the eat animation and the Working coroutine once. After two waits of
 * secsToEat with the collect sound, Working attaches one random child of the group to this object
 * and stores it as the NBSomeCharge charge. CheckOrgDamaged then polls for any object tagged as a
 * damaged organelle whose hole collider is close. The molecule is reparented into that organelle's
 * repair slot and the carry state is cleared.
 */
using UnityEngine;
using System.Collections;

public class NBtoCollectMolecules : MonoBehaviour
{
	public bool collectMolecules;
	public GameObject moleculesGroupRelated;
	
	private bool initChecked;
	private NBAnimationControl nbAnimationControl;
	private bool startedEatAnimation;
	private bool startWork;
	public GameObject moleculesClone;
	public bool withMolecules;
	private NBSomeCharge nbSomeCharge;
	private HealthProperties healthProperties;
	private NBSmoothMove nbSmoothMove;
	private GameObject soundCollect;
	
	public bool canCollectMolecules = true;
	private float secsToEat = 3;
	/// <summary>
	/// Delivery range is measured to the organelle's "agujero_collider" child, not to its root.
	/// </summary>
	private float distanceToOrganelo = 10f;
	private float distanceToMolecules = 4f;
	
	private LogicLevel logicLevel;
	
	void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		nbSomeCharge = gameObject.GetComponent(typeof(NBSomeCharge)) as NBSomeCharge;
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		
		soundCollect = gameObject.transform.FindChild("NB_Collect_snd").gameObject;
	}
	
	void Update(){
		// Unlike the other collectors, this check does not test the carry flag. Clearing the
		// target after pickup is what stops a new cycle from starting.
		if(!canCollectMolecules || moleculesGroupRelated == null){ moleculesGroupRelated = null; return; }
		if(!collectMolecules){ initChecked = false; return; }
		
		if(!initChecked){
			startedEatAnimation = false; 
			startWork = false;
			initChecked = true;
		}
		
		if(CheckIfIamOnDistance()){
			// These flags ensure the animation and the coroutine start only once per cycle while
			// the in-range condition holds.
			if(!startedEatAnimation){ nbAnimationControl.isEat = true; startedEatAnimation = true; }
			if(!startWork){ StartCoroutine(Working()); startWork = true; }
		}
		
	}
	
	private bool CheckIfIamOnDistance(){
		if(!moleculesGroupRelated){ return false; }
		
		bool toReturn = false;
		
		float distance = Vector3.Distance(transform.position, moleculesGroupRelated.transform.position);
		// For example, a distance of 3.5 while stopped returns true, and 4.5 returns false.
		if(distance <= distanceToMolecules && !nbSmoothMove.walk){ toReturn = true; }
		
		return toReturn;
	}
	
	IEnumerator Working(){
		yield return new WaitForSeconds(secsToEat);
		try{
			if(nbSomeCharge.someCharge != null){ DestroyImmediate(nbSomeCharge.someCharge); }
		}catch{ }
		
		soundCollect.audio.Play();
		yield return new WaitForSeconds(secsToEat);
		soundCollect.audio.Stop();
		
		startedEatAnimation = false;
		nbAnimationControl.isIdle = true;
		
		if(collectMolecules && !withMolecules && moleculesGroupRelated != null){
			withMolecules = true;
			AttachMoleculesToNanobot(moleculesGroupRelated);
			moleculesGroupRelated = null;
			
			// This event is raised once the attach step has run, whether or not that step kept a
			// molecule.
			logicLevel.dLOGIC_GAME(NBActions.recogimolecula);
		}else if(collectMolecules && !withMolecules && moleculesGroupRelated == null){
			withMolecules = false;
			collectMolecules = false;
		}
		
		RenewVars();
	}
	
	private void AttachMoleculesToNanobot(GameObject localMoleculesGroup){
		if(localMoleculesGroup == null){ return; }
		
		// The integer overload of Random.Range excludes its upper bound, so with 3 children the
		// index is 0, 1 or 2.
		moleculesClone = localMoleculesGroup.transform.GetChild(Random.Range(0, localMoleculesGroup.transform.childCount)).gameObject;
		
		// A child that has a collider is not taken. The carry state and clone are reset, and no
		// delivery polling starts.
		if(moleculesClone == null || moleculesClone.collider != null){ withMolecules = false; moleculesClone = null; return; }
		
		moleculesClone.transform.position = gameObject.transform.position;
		moleculesClone.transform.parent = gameObject.transform;
		
		nbSomeCharge.someCharge = moleculesClone;
		
		// VisorMoleculesSwitch is added to the carried molecule before delivery polling begins.
		moleculesClone.AddComponent(typeof(VisorMoleculesSwitch));
		
		StartCoroutine(CheckOrgDamaged(moleculesClone));
	}
	
	private void RenewVars(){
		startedEatAnimation = false;
		startWork = false;
	}
	
	
	IEnumerator CheckOrgDamaged(GameObject molecula){
		bool guard = true;
		while(withMolecules){
			GameObject[] allDamagedOrganeles;
			
			// Only the first pass waits 0.4 seconds before searching. Later passes rely on the 0.2
			// second wait at the end of the loop.
			if(guard){
				yield return new WaitForSeconds(0.4f);
				guard = false;
			}else{ guard = false; }
			
			allDamagedOrganeles = GameObject.FindGameObjectsWithTag("organelleDamagedTag");
			
			for(int i = 0; i < allDamagedOrganeles.Length; i++){
				
				float distance = Vector3.Distance(transform.position, allDamagedOrganeles[i].transform.FindChild("agujero_collider").position);
				
				
				if(distance < distanceToOrganelo){
					// The molecule is moved under the organelle's
					// "molecules_to_repair/molecule_generic_to_repair" child. The first organelle
					// in range wins, and the break skips the others.
					molecula.transform.parent = allDamagedOrganeles[i].transform.FindChild("molecules_to_repair").FindChild("molecule_generic_to_repair");
					
					GameObjectsUtils.ActivateGORendersIncludeChildrens(molecula, true);
					withMolecules = false;
					
					nbSomeCharge.someCharge = null;
					
					// Clearing the clone and the charge means a later pickup starts with no
					// carried molecule.
					moleculesClone = null;
					
					break;	
				}
			}
			
			yield return new WaitForSeconds(0.2f);
		}
		
	}
	
}
