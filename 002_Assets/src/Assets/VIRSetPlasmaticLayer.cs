/*
 * Hides the virus_ball child until no Membrana_ext surface lies between the virus and the origin,
 * then shows it and destroys it 7 seconds later.
 */
using UnityEngine;
using System.Collections;

public class VIRSetPlasmaticLayer : MonoBehaviour
{
    private bool inTheCell;
    private LayerMask layerMask;
    private GameObject virus_ball;

    // Use this for initialization
    void Start()
    {
        // Without a virus_ball child, FindChild returns null and .gameObject throws; the catch
        // sets inTheCell, so the check loop never runs.
        try {
        	virus_ball = (GameObject)this.transform.FindChild("virus_ball").gameObject;
        	virus_ball.active = false;
        }catch {
        	inTheCell = true;
        }
        layerMask = (LayerMask)(1 << LayerMask.NameToLayer("Membrana_ext"));
		StartCoroutine(CheckOnCell());
    }

    IEnumerator CheckOnCell()
    {
        while(!inTheCell) {
        	if(virus_ball != null) {
	            // This is checked once per second, and the loop stops at the first check that
	            // finds no membrane in the way.
	            if(!Physics.Raycast(transform.position, (Vector3.zero - transform.position).normalized, Vector3.Distance(transform.position, Vector3.zero), layerMask)) {
	                virus_ball.active = true;
	                StartCoroutine(DestroyPlasmaticLayer());
	                inTheCell = true;
	                break;
	            }
            }
            yield return new WaitForSeconds(1);
        }
    }
    
    IEnumerator DestroyPlasmaticLayer() {
    
    	yield return new WaitForSeconds(7.0f);
        GameObject.DestroyImmediate(virus_ball);
    }
}
