/*
 * Stores a position and normal; once checking is enabled, a group tagged atpGroupTag destroys
 * itself when one child remains.
 */
using UnityEngine;

public class ATPGroupProperties : MonoBehaviour {
	
	public Vector3 myPosition;

	public Vector3 myNormal;

	public bool canCheckCapacitie;
	
	void Update () {
		if (!canCheckCapacitie) {
			return;
		} else {
			if (gameObject.tag == "atpGroupTag" && gameObject.transform.childCount == 1) {
				Destroy(gameObject);			
			}
		}
	}	
}
