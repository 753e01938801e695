/*
 * Once per second it raycasts from this object toward the world origin against the Membrana_ext
 * layer. While membrane lies in between, Update pushes the object toward the origin at one unit
 * per second.
 */
using UnityEngine;
using System.Collections;

public class VIRForceOnCell : MonoBehaviour {

	private bool inTheCell;
	private LayerMask layerMask;
	private bool forceMoveInTheCell;
	// Use this for initialization
	void Start () {
		layerMask = (LayerMask)(1 << LayerMask.NameToLayer("Membrana_ext"));
		StartCoroutine(CheckOnCell());
	}
	
	// Update is called once per frame
	void Update () {
		
		if(forceMoveInTheCell) {
			transform.Translate((Vector3.zero - transform.position).normalized * Time.deltaTime, Space.World);
		}
	}
	
	IEnumerator CheckOnCell () {
	
		while(true) {
			// The ray length equals the distance to the origin, so only membrane between the
			// object and the centre counts.
			if(!Physics.Raycast(transform.position, (Vector3.zero - transform.position).normalized, Vector3.Distance(transform.position, Vector3.zero), layerMask)) {
                forceMoveInTheCell = false;
            }else {
                forceMoveInTheCell = true;
            }
            yield return new WaitForSeconds(1);
        }
        
	}
}
