/*
 * Draws a short shot as a two-point line: normalFire, run by callers as a coroutine, sets the
 * LineRenderer's endpoints, waits 0.14 seconds, then removes the vertices, while Update keeps the
 * renderer enabled.
 */
using UnityEngine;
using System.Collections;

public class NBLightningFire : MonoBehaviour
{
    private Material normalFire_material;
    private LineRenderer fire;

	void Start()
	{
		fire=gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		// Captured once so every shot restores the starting material.
		normalFire_material=fire.material;
	}
	
    void Update()
	{
		if(fire.renderer.enabled == false)
		{
		fire.renderer.enabled=true;
		}
	}
	
	public IEnumerator normalFire(Vector3 init, Vector3 final)
	{		
		LineRenderer fire=gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		
        fire.material = normalFire_material;
        fire.receiveShadows=false;
        fire.castShadows=false;
        fire.SetVertexCount(2);
        fire.SetPosition(0, init);
        fire.SetPosition(1, final);        
		
		yield return new WaitForSeconds(.14f);
        fire.SetVertexCount(0);
	}
}
