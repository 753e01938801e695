using UnityEngine;

public class CCProperties : MonoBehaviour {
    
    public float healthPercent;
    public int   aTPCurrentPoints;
    public int   aTPMax = 300;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    // Integer division: 150 * 100 / 300 = 50. The percent is computed before clamping, so 330
	    // points shows 110 for one frame. aTPMax of 0 divides by zero.
	    healthPercent = (aTPCurrentPoints * 100 ) / aTPMax;
	    if ( aTPCurrentPoints > aTPMax) {
	        aTPCurrentPoints = aTPMax;
	    } else if ( aTPCurrentPoints < 0) {
	        aTPCurrentPoints = 0;
	    }
	}
}
