/*
 * Applies one hit to the cell each time imAttackNow is set; VIRMultiply sets it after a virus
 * duplicates.
 */
using UnityEngine;

public class VIRAttackCell : MonoBehaviour {
	
	private HealthProperties healthProperties;
	private DamageNucleoEffect damageNucleoEffect;
	public bool imAttackNow;
	private int damage = 15;
	// Use this for initialization
	void Start () {
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		damageNucleoEffect = GameObject.Find("nucleo_p_01").GetComponent(typeof(DamageNucleoEffect)) as DamageNucleoEffect;
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared in the same frame, so each set subtracts 15 from both health and
		// adnIntegrity and triggers the nucleus damage effect once.
		if(imAttackNow) {
			damageNucleoEffect.receiveDamage = true;
			imAttackNow = false;
			healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - damage;
			healthProperties.adnIntegrityCurrentPoints = healthProperties.adnIntegrityCurrentPoints - damage;
		}
	}
}
