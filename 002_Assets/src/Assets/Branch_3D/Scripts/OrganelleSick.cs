/*
 * Subtracts damage from both the health points and the reticule integrity points on HealthGO's
 * HealthProperties, once at start and then every delay seconds. With damage 1 and delay 1, each
 * loses 1 point per second for as long as the object is active.
 */
using UnityEngine;
using System.Collections;

public class OrganelleSick : MonoBehaviour {
	public int damage = 1;
	public float delay = 1;

	GameObject health;
	HealthProperties healthProperties;

	void Start () {
		health = GameObject.Find("HealthGO");
		healthProperties = health.GetComponent(typeof(HealthProperties)) as HealthProperties;
		StartCoroutine (DamageCell ());
	}

	IEnumerator DamageCell() {
		
		healthProperties = health.GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		while (true) {
			healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - damage;
			healthProperties.reticuleIntegrityCurrentPoints = healthProperties.reticuleIntegrityCurrentPoints - damage;
			yield return new WaitForSeconds (delay);
		}
	}
}
