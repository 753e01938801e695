/*
 * Draws a brief two-point beam with this object's LineRenderer: callers run normalFire as a
 * coroutine, which sets the material cached in Start, the two end points, and clears the vertices
 * after 0.14 s. Update forces the renderer on, so only the vertex count decides what is visible.
 */
using UnityEngine;
using System.Collections;

public class NBLightningFire : MonoBehaviour {
	
	Material normalFire_material;
	
	LineRenderer fire;
	
	void Start () {
		fire = gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		// Cached once so each shot restores the material the renderer started with.
		normalFire_material = fire.material;
	}
	
	void Update () {
		if(!fire.renderer.enabled){
			fire.renderer.enabled = true;
		}
	}	
	
	public IEnumerator normalFire(Vector3 init, Vector3 final){
	
		LineRenderer fire = gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		
		fire.material = normalFire_material;
		
		fire.renderer.receiveShadows = false;
		
		fire.renderer.castShadows = false;
		
		fire.SetVertexCount(2);
		
		fire.SetPosition(0, init);
		fire.SetPosition(1, final);
		
		yield return new WaitForSeconds(0.14f);
		
		fire.SetVertexCount(0);
		
	}

}
