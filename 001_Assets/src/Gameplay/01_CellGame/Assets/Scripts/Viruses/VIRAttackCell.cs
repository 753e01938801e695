using UnityEngine;

public class VIRAttackCell : MonoBehaviour {
	
	public bool imAttackNow;
	
	private HealthProperties healthProperties;
	private int damage = 15;
	
	// Use this for initialization
	void Start () {
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
		
		if( imAttackNow ){
			// Cleared at once, so each set of the flag subtracts 15 from both health and DNA
			// integrity exactly once. No lower bound is applied here.
			imAttackNow = false;
			
			healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - damage;
			healthProperties.adnIntegrityCurrentPoints = healthProperties.adnIntegrityCurrentPoints - damage;
		}//end  if.
		
	}//end void Update ().
}//end public class VIRAttackCell : MonoBehaviour.
