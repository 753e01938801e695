/*
 * Flickers the object's Halo: each cycle waits, then switches the halo on, off and on again zero
 * to three times with 0.01 to 0.05 s pauses. The loop checks enabled only between cycles.
 */
using UnityEngine;
using System.Collections;

public class NBFlickerHalo : MonoBehaviour
{
	
	Behaviour halo;

	void Start()
	{
		halo = gameObject.GetComponent("Halo") as Behaviour;
		
		StartCoroutine("FlickerAnimation");
	}
	
	void Update()
	{
	}
	
	IEnumerator FlickerAnimation()
	{
		float timeRandom = 0;
		
		int repeatFlicker = 1;
		
		while(enabled){
			// Integer overload, so this is always 1 second.
			timeRandom = Random.Range(1, 2);
			
			yield return new WaitForSeconds(timeRandom);
			
			// Gives 0 to 3 flicker bursts; on 0 the halo state is left as it was.
			repeatFlicker = Random.Range(0, 4);
			
			for (int i = 0; i < repeatFlicker; i++) {
				halo.enabled = true;
			
				timeRandom = Random.Range(0.01f, 0.05f);
			
				yield return new WaitForSeconds(timeRandom);
			
				halo.enabled = false;
			
				timeRandom = Random.Range(0.01f, 0.05f);
			
				yield return new WaitForSeconds(timeRandom);
			
				halo.enabled = true;
			
				timeRandom = Random.Range(0.01f, 0.05f);
			
				yield return new WaitForSeconds(timeRandom);
			}
			
			yield return 0;
		}
	}

}
