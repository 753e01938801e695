/*
 * Turns a virus smoothly toward a target rotation while VIRUbication reports it within camera
 * rendering limits. A coroutine picks the target. It chooses a random rotation each one to two
 * seconds while idle, faces point (1,1,1) while toCore is set, or faces away from the origin while
 * toOutside is set; VIRMultiply sets these flags.
 */
using UnityEngine;
using System.Collections;

public class VIRRotation : MonoBehaviour {
	
	// Private
	
	private Quaternion wantedRotation;
	private float rotationDamping = 2.0f;
	
	private VIRUbication virUbication;
	
	// Public
	public bool toCore;
	public bool toOutside;
	
	// Use this for initialization
	void Start () {
		virUbication = gameObject.GetComponent(typeof(VIRUbication)) as VIRUbication;
		StartCoroutine(RandomRotation());
	}
	
	// Update is called once per frame
	void Update () {
		if (virUbication.onCameraLimitToRendering)
		{
			// Eases a fraction of the remaining angle each frame, about 2×deltaTime, so turning
			// slows near the target.
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
	}
	
	IEnumerator RandomRotation () {
		var secsDelay = 0.0f;
		
		while (true)
		{
			// Integer Random.Range excludes its upper bound, giving 1 or 2.
			secsDelay = Random.Range(1,3);
			
			if(!virUbication.onCameraLimitToRendering)
			{
				yield return 0;
			}
			
			if (!toCore && !toOutside)
			{
				wantedRotation = Random.rotation;
				yield return new WaitForSeconds(secsDelay);
			}
			else if (toCore)
			{
				// Recomputed every frame while moving, so facing follows the changing position.
				wantedRotation = Quaternion.LookRotation((new Vector3(1,1,1) - transform.position).normalized);
			}
			else if (toOutside)
			{
				wantedRotation = Quaternion.LookRotation((transform.position - Vector3.zero).normalized);
			}
			
			yield return 0;
		}
	}
}
