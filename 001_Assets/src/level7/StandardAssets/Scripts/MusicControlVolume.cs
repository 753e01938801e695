using UnityEngine;

public class MusicControlVolume : MonoBehaviour 
{
	/// <summary>
	/// Marks that this script paused the clip, so only a clip paused here is resumed.
	/// </summary>
	bool paused;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(VolumeControl.MUTE_ALLSOUNDS)
		{			
			audio.volume = 0.0f;
		}
		else
		{
			gameObject.audio.volume = VolumeControl.MUSIC_VOLUME;
			
			// PAUSE AUDIO
			
			if(VolumeControl.PAUSE_MUSIC && audio.isPlaying && !paused)
			{
				paused = true;
				
				audio.Pause();
			}
			else if(!VolumeControl.PAUSE_MUSIC && !audio.isPlaying && paused)
			{
				paused = false;
				
				audio.Play();
			}
		}		
	}
}
