/*
 * Applies the same red damage flash and visor-based material switching as DamageNucleoEffect,
 * without a sound. The setup waits until the MasterLevel on "MasterLevelGO" reports isLevelOk. It
 * then runs once, inside Update, instead of in Start. The VisorSwitchMaterial may sit on this
 * object or on any ancestor, so a nested organelle part follows the visor of its owner.
 */
using UnityEngine;
using System.Collections;

public class DamageOrganelleEffect : MonoBehaviour {
	
	//Size Variables---------------
	Material damageNormal;
	Material damageEnergy;
	Material damageMolecular;
	Material currentMatOnDamage;
	Material currentMatOnPassive;
	
	Material currentNormal;
	Material currentEnergy;
	Material currentMolecular;
	VisorSwitchMaterial visorSwitchMaterial;
	
	public bool receiveDamage = false;
	bool onFlashAnimation = false;
	
	MasterLevel masterLevel;
	bool varsInitialized = false;
	//END: Size Variables---------------
	

	void Start () {
		
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	void Update () {
		
		// Until the level is ready, nothing is initialised and damage requests stay pending in
		// receiveDamage.
		if(!masterLevel.isLevelOk) return;
		
		
		// One-time setup copies the visor's three materials and makes red-tinted instances of
		// them. varsInitialized keeps the setup from running again.
		if(!varsInitialized)
		{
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
		
		
		if(receiveDamage)
		{
			StartCoroutine(DamageRedFlashAnimation());
			receiveDamage = false;
		}	
		
		CorrectMaterials();
	}
	
	VisorSwitchMaterial GetComponentVisorSwitch()
	{
		GameObject parent = gameObject;
		VisorSwitchMaterial visor = parent.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		
		// Walks up the transform hierarchy until a parent carries a VisorSwitchMaterial, and
		// returns the first one it finds.
		while(visor == null)
		{
			parent = parent.transform.parent.gameObject;
			visor = parent.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		}
		
		return visor;
	}
	
	void CorrectMaterials()
	{
		// Reapplies materials only when the visor changes to 1, 2 or 3. The pair chosen here feeds
		// the flash coroutine.
		if(currentMatOnPassive != currentNormal && visorSwitchMaterial.actualVisor == 1)
		{
			currentMatOnDamage = damageNormal;
			currentMatOnPassive = currentNormal;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);	
		}
		else if(currentMatOnPassive != currentEnergy && visorSwitchMaterial.actualVisor == 2)
		{
			currentMatOnDamage = damageEnergy;
			currentMatOnPassive = currentEnergy;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
		}
		else if(currentMatOnPassive != currentMolecular && visorSwitchMaterial.actualVisor == 3)
		{
			currentMatOnDamage = damageMolecular;
			currentMatOnPassive = currentMolecular;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);			
		}
	}
	
	IEnumerator DamageRedFlashAnimation()
	{
		// onFlashAnimation rejects overlapping flashes. Random.Range(2, 4) yields 2 or 3
		// red/passive cycles of 0.1 s each.
		if(!onFlashAnimation)
		{
			int repeats;
			
			repeats = Random.Range(2, 4);
			
			onFlashAnimation = true;
			for(int i = 0; i < repeats; i++)
			{
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnDamage);
				yield return new WaitForSeconds(0.1f);
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);	
				yield return new WaitForSeconds(0.1f);
			}
			onFlashAnimation = false;
			
		}
	}
}
