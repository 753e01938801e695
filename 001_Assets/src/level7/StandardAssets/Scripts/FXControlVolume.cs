using UnityEngine;

public class FXControlVolume : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reads the static values every frame, so VolumeControl changes apply on the next frame.
		if(VolumeControl.MUTE_ALLSOUNDS)
		{
			audio.volume = 0.0f;
		}
		else
		{
			gameObject.audio.volume = VolumeControl.SOUNDFX_VOLUME;
		}
	}
}
