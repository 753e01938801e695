/*
 * Sets imAttackNow once, on the first frame that a ray from this object to the world origin hits
 * nothing on the Membrana_ext layer, and never clears it.
 */
using UnityEngine;

public class BACAttackCell : MonoBehaviour {

    private LayerMask layerMask;
    public bool imAttackNow = false;

    // Use this for initialization
    void Start ()
    {
        layerMask = 1 << LayerMask.NameToLayer("Membrana_ext");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!imAttackNow)
        {
            if(!Physics.Raycast(transform.position, (Vector3.zero - transform.position).normalized, Vector3.Distance(transform.position, Vector3.zero), layerMask))
            {
                imAttackNow = true;
            }
        }
    }
}
