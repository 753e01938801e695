/*
 * Drains global health from the moment it starts: the coroutine started in Start loops without
 * end, subtracting damage from both health and reticule integrity points on HealthGO, then waiting
 * delay seconds.
 */
using UnityEngine;
using System.Collections;

public class OrganelleSick : MonoBehaviour {

	private GameObject health;
	private HealthProperties healthProperties;
	public int damage = 1;
	public float delay = 1;


	// Use this for initialization
	void Start () {
		health = GameObject.Find ("HealthGO");
		healthProperties =  health.GetComponent (typeof(HealthProperties))as HealthProperties;
		StartCoroutine (DamageCell ());
	}
	
	IEnumerator DamageCell(){
		healthProperties = health.GetComponent (typeof(HealthProperties))as HealthProperties;
		for(;;){
			healthProperties.healthCurrentPoints -= damage;
			healthProperties.reticuleIntegrityCurrentPoints -= damage;
			yield return new WaitForSeconds(delay);
		}
	}
}
