/*
 * Each frame, sets this AudioSource's volume from VolumeControl's statics, with zero when muted,
 * and pauses or resumes the music when PAUSE_MUSIC changes.
 */
using UnityEngine;

public class MusicControlVolume : MonoBehaviour {

	/// <summary>
	/// Marks a pause made here, so a clip that stops on its own is not restarted.
	/// </summary>
	bool paused = false;
	
	void Start () {}

	void Update () {
		
		
		if ( VolumeControl.MUTE_ALLSOUNDS ) {
			
			audio.volume = 0;
		
		} else { 
			
			gameObject.audio.volume = VolumeControl.MUSIC_VOLUME;
			
			if ( VolumeControl.PAUSE_MUSIC && audio.isPlaying && !paused) {
					
				paused = true;
				audio.Pause();
			
			} else if ( !VolumeControl.PAUSE_MUSIC && !audio.isPlaying && paused ) {
				
				paused = false;
				audio.Play();
				
			}
			
		}
			
	}
}
