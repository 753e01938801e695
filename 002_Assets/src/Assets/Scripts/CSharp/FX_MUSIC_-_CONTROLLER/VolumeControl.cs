/*
 * Links Inspector fields to static audio settings that the volume components read. Start copies
 * the statics into the fields, with quieter values in the editor. Each Update writes the fields
 * back to the statics, then clamps both to the range 0 to 1.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour {
	
	public static float MUSIC_VOLUME = 1;
	public static float SOUNDFX_VOLUME = 1;
	
	public static bool MUTE_ALLSOUNDS;
	
	public float music_volume;
	
	public float soundfx_volume;
	
	public bool mute_allSounds;
	
	public static bool PAUSE_MUSIC;
	
	void Start () {
		
		music_volume = MUSIC_VOLUME;
		soundfx_volume = SOUNDFX_VOLUME;
		
		mute_allSounds = MUTE_ALLSOUNDS;
		
		
		// These editor values reach the statics on the first Update, so editor sessions play at
		// 0.1 music and 0.5 effects.
		if ( Application.isEditor ) {
			
			music_volume = 0.1f;
			soundfx_volume = 0.5f;
			
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The statics are overwritten every frame, so other code changing MUSIC_VOLUME directly
		// lasts only until the next Update.
		MUSIC_VOLUME = music_volume;
		SOUNDFX_VOLUME = soundfx_volume;
		MUTE_ALLSOUNDS = mute_allSounds;
		
		
		MusicVolumeController();
		FXVolumeController();
		
		
	}
	
	void MusicVolumeController () {
		
		// Clamping follows the copy, so an Inspector value of 1.5 ends up as 1 in both places
		// within the same frame.
		if ( MUSIC_VOLUME >= 1 ) {
			MUSIC_VOLUME = 1;
		}
		
		if ( MUSIC_VOLUME <= 0 ) {
			MUSIC_VOLUME = 0;
		}
		
		if ( music_volume >= 1 ) {
			music_volume = 1;
		}
		
		if ( music_volume <= 0 ) {
			music_volume = 0;
		}
		
		
	}
	
	void FXVolumeController () {
	
		if ( SOUNDFX_VOLUME >= 1 ) {
			SOUNDFX_VOLUME = 1;
		}
		
		if ( SOUNDFX_VOLUME <= 0 ) {
			SOUNDFX_VOLUME = 0;
		}
		
		if ( soundfx_volume >= 1 ) {
			soundfx_volume = 1;
		}
		
		if ( soundfx_volume <= 0 ) {
			soundfx_volume = 0;
		}

	}
	
}
