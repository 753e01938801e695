/*
 * Sets this object's audio volume from its distance to the main camera. Within half of
 * distanceActiveSound it plays at full effect volume, up to distanceActiveSound at half volume,
 * and beyond that it is silent. It is also silent when global mute is on or the object is on the
 * Invisible layer.
 */
using UnityEngine;

public class DistanceVolume : MonoBehaviour
{

	private Camera selbevelKamera;
	public float distanceActiveSound = 20.0f;

	void Start ()
	{
		selbevelKamera = Camera.mainCamera;
		
	}

	void Update ()
	{
		if (VolumeControl.MUTE_ALLSOUNDS) {
			audio.volume = 0.0f;
			return;
		}

		if (gameObject.layer == LayerMask.NameToLayer ("Invisible")) {
			audio.volume = 0.0f;
			return;
		}
		
		if (Vector3.Distance (transform.position, selbevelKamera.transform.position) <= distanceActiveSound) {
			audio.volume = 0.5f * VolumeControl.SOUNDFX_VOLUME;
			// With the default of 20, the volume is full at 8 units, half at 15 units and zero at
			// 25 units.
			if (Vector3.Distance (transform.position, selbevelKamera.transform.position) <= distanceActiveSound * 0.5f) {
				audio.volume = 1.0f * VolumeControl.SOUNDFX_VOLUME;
			}
		} else {
			audio.volume = 0.0f;
		}
		
	}

}
