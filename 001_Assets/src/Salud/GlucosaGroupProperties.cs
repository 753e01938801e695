/*
 * Once canCheckCapacitie is set, destroys an object tagged glucosaGroupTag as soon as it has
 * exactly one child.
 */
using UnityEngine;

public class GlucosaGroupProperties : MonoBehaviour {
	
	public Vector3 myPosition;
	public Vector3 myNormal;
	public bool canCheckCapacitie;
	
	// Update is called once per frame
	void Update () {
		if(!canCheckCapacitie){return;}
		if(gameObject.tag == "glucosaGroupTag" && gameObject.transform.childCount == 1){ 
			Destroy(gameObject);
		}
	}
}
