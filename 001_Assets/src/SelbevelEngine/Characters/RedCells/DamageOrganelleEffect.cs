/*
 * Flashes an organelle red when receiveDamage is set, using red copies of the three materials held
 * by the nearest VisorSwitchMaterial. Nothing runs until MasterLevel reports the level ready. The
 * copies are then made once, and each frame the passive and damage materials are matched to the
 * current visor and applied to the whole hierarchy.
 */
using UnityEngine;
using System.Collections;

public class DamageOrganelleEffect : MonoBehaviour {
	
	private Material damageNormal;

	private Material damageEnergy;

	private Material damageMolecular;	
	
	private Material currentMatOnDamage;

	private Material currentMatOnPassive;

	private Material currentNormal;	

	private Material currentEnergy;

	private Material currentMolecular;	
	
	private VisorSwitchMaterial visorSwitchMaterial;
	
	public bool receiveDamage;

	private bool onFlashAnimation;
	
	private MasterLevel masterLevel;

	private bool varsInitialized;

	void Start () {		
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	void Update () {				
		if(!masterLevel.isLevelOk) {
			return;
		}
		// Cloning the materials lets the copies be tinted red while the visor's own materials keep
		// their colour.
		if (!varsInitialized) {
			visorSwitchMaterial = GetComponentVisorSwitch();
			currentNormal = visorSwitchMaterial.normal;
			currentEnergy = visorSwitchMaterial.energy;
			currentMolecular = visorSwitchMaterial.molecular;
			
			damageNormal = Instantiate(currentNormal) as Material;
			damageEnergy = Instantiate(currentEnergy) as Material;
			damageMolecular = Instantiate(currentMolecular) as Material;		
			
			damageNormal.color = Color.red;
			damageEnergy.color = Color.red;
			damageMolecular.color = Color.red;
			
			varsInitialized = true;
		}
		// receiveDamage is a one-shot trigger, cleared as soon as the flash starts.
		if (receiveDamage) {			
			StartCoroutine(DamageRedFlashAnimation());
			receiveDamage = false;
		}
		CorrectMaterials();
	}

	/// <summary>
	/// Checks this GameObject, then each parent in turn, and returns the first VisorSwitchMaterial
	/// it finds.
	/// </summary>
	VisorSwitchMaterial GetComponentVisorSwitch() {		
		GameObject gameObj = gameObject;
		VisorSwitchMaterial visor = gameObj.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		while(visor == null) {
			gameObj = gameObj.transform.parent.gameObject;
			visor = gameObj.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		}
		return visor;
	}
	
	void CorrectMaterials() {		
		// Visors 1, 2 and 3 map to the normal, energy and molecular sets. Materials are reapplied
		// only when the visor's passive material differs from the last one applied, and any other
		// visor value leaves them unchanged.
		if (currentMatOnPassive != currentNormal && visorSwitchMaterial.actualVisor == 1) {			
			currentMatOnDamage = damageNormal;			
			currentMatOnPassive = currentNormal;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
		} else if (currentMatOnPassive != currentEnergy && visorSwitchMaterial.actualVisor == 2) { 
			currentMatOnDamage = damageEnergy;
			currentMatOnPassive = currentEnergy;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
		} else if (currentMatOnPassive != currentMolecular && visorSwitchMaterial.actualVisor == 3) {
			currentMatOnDamage = damageMolecular;	
			currentMatOnPassive = currentMolecular;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
		}		
	}
	
	IEnumerator DamageRedFlashAnimation() {
		// While a flash is running, new triggers do nothing; Random.Range(2, 4) gives 2 or 3 red
		// blinks of 0.1 s each, ending on the passive material.
		if (!onFlashAnimation) {
			int limit = Random.Range(2, 4);
			onFlashAnimation = true;
			for (int count = 0; count < limit; ++count) {
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnDamage);
				yield return new WaitForSeconds(0.1f);
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
				yield return new WaitForSeconds(0.1f);
			}
			onFlashAnimation = false;
		}
	}
}
