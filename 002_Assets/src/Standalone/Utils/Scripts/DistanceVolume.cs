/*
 * Each frame sets this object's audio volume from its distance to the main camera, scaled by the
 * shared sound-effects volume; the global mute flag or the Invisible layer silences it.
 */
using UnityEngine;

public class DistanceVolume : MonoBehaviour {

	private Camera selbevelKamera=null;
	public float distanceActiveSound=20.0f;
	// Use this for initialization
	void Start () {
		selbevelKamera=Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(VolumeControl.MUTE_ALLSOUNDS){
			audio.volume=0;
			return;
		}
		
		if(this.gameObject.layer == LayerMask.NameToLayer("Invisible")){
			audio.volume=0;
			return;
		}
		if(Vector3.Distance(transform.position, selbevelKamera.transform.position) <= distanceActiveSound)
		{
			audio.volume=0.5f*VolumeControl.SOUNDFX_VOLUME;
			
			// With the default range of 20, beyond 20 is silent, 10 to 20 is half volume, and 10
			// or less is full.
			if(Vector3.Distance(transform.position, selbevelKamera.transform.position) <= distanceActiveSound/2)
			{
				audio.volume=1.0f*VolumeControl.SOUNDFX_VOLUME;
			}
		}else{
			audio.volume=0;
		}
	
	}
}
