/*
 * Flashes this object and its children red when another script sets receiveDamage, and otherwise
 * keeps them in the passive material for the active visor. Start clones the three visor materials
 * and tints the clones red. Each frame, Update turns the damage flag into a flash coroutine and
 * then lets CorrectMaterials follow visor changes.
 */
using UnityEngine;
using System.Collections;

public class DamageNucleoEffect : MonoBehaviour {
	/// <summary>
	/// One-shot trigger: Update clears it on the same frame it starts the flash.
	/// </summary>
	public bool receiveDamage = false;
	private Material damageNormal;
    private Material damageEnergy;
    private Material damageMolecular;
	private Material currentMatOnDamage;
	private Material currentMatOnPassive;
	private Material currentNormal;
    private Material currentEnergy;
    private Material currentMolecular;
	private VisorSwitchMaterial visorSwitchMaterial;
	private bool onFlashAnimation = false;
	
	// Use this for initialization
	void Start () {
		visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		currentNormal =  visorSwitchMaterial.normal;
        currentEnergy = visorSwitchMaterial.energy;
        currentMolecular = visorSwitchMaterial.molecular;
		damageNormal = Instantiate(currentNormal) as Material;
        damageEnergy = Instantiate(currentEnergy) as Material;
        damageMolecular = Instantiate(currentMolecular) as Material;
		damageNormal.color = Color.red;
        damageEnergy.color = Color.red;
        damageMolecular.color = Color.red;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if (receiveDamage == true) {
			StartCoroutine(DamageRedFlashAnimation());
			receiveDamage = false;
		}
		CorrectMaterials();
	}
	
	private void CorrectMaterials(){
		// Compares against the stored passive material, not what is on screen, so a running flash
		// is left alone unless the visor changes; visor values other than 1, 2 or 3 change
		// nothing.
		if(currentMatOnPassive != currentNormal && visorSwitchMaterial.actualVisor == 1){
			
			currentMatOnDamage = damageNormal;
			currentMatOnPassive = currentNormal;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
			
		}else if(currentMatOnPassive != currentEnergy && visorSwitchMaterial.actualVisor == 2){
			
			currentMatOnDamage = damageEnergy;
			currentMatOnPassive = currentEnergy;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
			
		}else if(currentMatOnPassive != currentMolecular && visorSwitchMaterial.actualVisor == 3){
			
			currentMatOnDamage = damageMolecular;
			currentMatOnPassive= currentMolecular;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, currentMatOnPassive);
			
		}
	}
	
	private IEnumerator DamageRedFlashAnimation()
    {
		// A hit during a running flash ends this coroutine at once, so flashes never overlap.
		if(!onFlashAnimation){
			
			SoundsFXUtil.fx_kickNucleo[Random.Range(0, 3)].audio.Play();
	        // Integer Random.Range excludes its upper bound, so this gives 2 or 3 cycles of 0.2 s,
	        // about 0.4 or 0.6 s; the sound index above is 0, 1 or 2.
	        int flashTurn = Random.Range(2, 4);
			onFlashAnimation = true;
			
			for(int i = 0; i<flashTurn; i++) {
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject,
											 currentMatOnDamage);
				yield return new WaitForSeconds(.1f);
				GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject,
											 currentMatOnPassive);
				yield return new WaitForSeconds(.1f);
			}
			onFlashAnimation = false;
		}
    }

}
