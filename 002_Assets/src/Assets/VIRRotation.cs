using UnityEngine;
using System.Collections;

/// <summary>
/// Turns the virus smoothly toward wantedRotation, but only while VIRUbication reports it within
/// the camera rendering limit. The coroutine picks a random rotation every delay seconds when idle.
/// It faces the virus toward (1,1,1) while toCore is set and away from the origin while toOutside
/// is set.
/// </summary>
public class VIRRotation : MonoBehaviour {
	
	public bool toCore;
	public bool toOutside;
	private Quaternion wantedRotation;
	private float rotationDamping = 2.0f;
	private VIRUbication virUbication;
	
	// Use this for initialization
	void Start () {
		virUbication = this.gameObject.GetComponent(typeof(VIRUbication)) as VIRUbication;
		StartCoroutine(RandomRotation());
	}
	
	// Update is called once per frame
	void Update () {
		
		if(virUbication.onCameraLimitToRendering) {	
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
		
	}
	
	IEnumerator RandomRotation() {
		
		// Integer arguments make the delay 1 or 2 seconds, chosen once per object.
		float delay = UnityEngine.Random.Range(1, 3);
		
		while(true) {
		
			if(virUbication.onCameraLimitToRendering == false) {
				yield return 0;
			}
			
			if(!toCore && !toOutside) {
		        wantedRotation = Random.rotation;
		        yield return new WaitForSeconds(delay);
		    }else if(toCore) {
		    	wantedRotation = Quaternion.LookRotation((new Vector3(1, 1, 1) - this.transform.position).normalized); 
		    }else if(toOutside) {
		    	wantedRotation = Quaternion.LookRotation((this.transform.position- Vector3.zero).normalized);
		    }
			yield return 0;
		}
	}
	
}
