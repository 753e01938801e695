/*
 * At start, looks up a Halo component by type name and prints whether it is enabled.
 */
using UnityEngine;

public class TestHalo : MonoBehaviour {
	
	Behaviour c;
	
	Color color;
	
	void Start () {
		
		 c = gameObject.GetComponent("Halo") as Behaviour;
		
		if (c) {
			MonoBehaviour.print( c.enabled );
		} else {
			print("no hay halo");
		}
		
    }
	
	
	void Update () {
	
	}
}
