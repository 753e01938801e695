/*
 * Flashes an object and its children red when another script sets receiveDamage. It also keeps
 * their material matched to the current visor of the sibling VisorSwitchMaterial. Start builds red
 * copies of the normal, energy and molecular materials. Each Update first starts any pending flash
 * and then reapplies the passive material for visors 1 to 3.
 */
using UnityEngine;
using System.Collections;

public class DamageNucleoEffect : MonoBehaviour {
	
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
	//END: Size Variables---------------
	

	void Start () {
		
		visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		currentNormal = visorSwitchMaterial.normal;
		currentEnergy = visorSwitchMaterial.energy;
		currentMolecular = visorSwitchMaterial.molecular;
		
		// Instantiate makes separate material copies, so tinting them red leaves the shared
		// originals untouched.
		damageNormal = Instantiate(currentNormal) as Material;
		damageEnergy = Instantiate(currentEnergy) as Material;
		damageMolecular = Instantiate(currentMolecular) as Material;
		
		damageNormal.color = Color.red;
		damageEnergy.color = Color.red;
		damageMolecular.color = Color.red;
	}

	void Update () {
		
		
		if(receiveDamage)
		{
			StartCoroutine(DamageRedFlashAnimation());
			receiveDamage = false;
		}	
		
		CorrectMaterials();
	}
	
	void CorrectMaterials()
	{
		// Swaps the passive and damage pair only when the visor's material differs from the one
		// already applied, so materials are not reassigned every frame. Any other visor value
		// keeps the previous pair.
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
		// A hit during a running flash starts a coroutine that does nothing, so the hit gets no
		// sound and no extra flash.
		if(!onFlashAnimation)
		{
			
			// Integer Random.Range excludes its maximum, so the sound index is 0 to 2 and the
			// repeat count is 2 or 3. Each repeat lasts 0.2 s.
			SoundsFXUtil.fx_kickNucleo[Random.Range(0, 3)].audio.Play();
			
			int repeats = Random.Range(2, 4);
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
