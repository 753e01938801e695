using UnityEngine;

public class FXControlVolume : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Mute overrides the FX volume. The volume is reapplied every frame, so VolumeControl
		// changes take effect at once.
		if ( VolumeControl.MUTE_ALLSOUNDS) {
			
			audio.volume = 0;
			
		} else {
		
			gameObject.audio.volume = VolumeControl.SOUNDFX_VOLUME;
		
		}
	}
}
