using UnityEngine;

/*Las Propiedades del CommandCenter------------------------------
*------------------------------------------------------------*/

public class CCProperties : MonoBehaviour {
	
	public float healthPercent;
	
	//ints de ATP(todo lo de las NODOS es de la enegía)
	public int aTPCurrentPoints;
	public int aTPMax = 300;		
	
	//----------------------------------------------
	void Start () {
	
	}
	
	void Update () {
		
		// Integer division runs before the float store, so 150 of 300 gives 50 and 2 of 300 gives
		// 0. It runs before the clamp below, and aTPMax must not be 0.
		healthPercent = (aTPCurrentPoints*100)/aTPMax;
		
		if (aTPCurrentPoints > aTPMax) {
			aTPCurrentPoints = aTPMax;
		}
		
		else if (aTPCurrentPoints < 0) {
			aTPCurrentPoints = 0;
		}
		
	}
}
