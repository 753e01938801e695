/*
 * Shares volume and mute settings through static fields that other audio components read. Start
 * copies the statics into the editable instance fields. Every Update writes those fields back to
 * the statics and clamps both to the range 0 to 1.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour 
{	
	public float music_volume ;
	public float soundfx_volume;
	
	public static float MUSIC_VOLUME =1.0f;
	public static float SOUNDFX_VOLUME= 1.0f;
	
	
	public static bool MUTE_ALLSOUNDS;
	public bool mute_allSounds;
	
	public static bool PAUSE_MUSIC;

	
	// Use this for initialization
	void Start () 
	{

		music_volume = MUSIC_VOLUME;
		soundfx_volume = SOUNDFX_VOLUME;
		
		mute_allSounds = MUTE_ALLSOUNDS;
	
		// In the editor the starting volumes become 0.1 for music and 0.5 for effects.
		if( Application.isEditor )
		{
			music_volume = 0.1f;
			soundfx_volume = 0.5f;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Example: a music_volume of 1.3 is copied, then clamped to 1.0 in both places.
		MUSIC_VOLUME = music_volume;
		SOUNDFX_VOLUME = soundfx_volume;
		
		MUTE_ALLSOUNDS = mute_allSounds;
	
		MusicVolumeController();
		FXVolumeController();
	}
	
	void MusicVolumeController()
	{
		if(MUSIC_VOLUME >=1.0f)
		{
			MUSIC_VOLUME = 1.0f;
		}
		
		if(MUSIC_VOLUME <= 0.0f)
		{
			MUSIC_VOLUME = 0.0f;	
		}
		
		// ---------------------------
		if(music_volume >= 1.0f)
		{
			music_volume = 1.0f;
		}
		
		if(music_volume <= 0.0f)
		{
			music_volume = 0.0f;	
		}
	}
	
	void FXVolumeController()
	{
		if(SOUNDFX_VOLUME >= 1.0f)
		{
			SOUNDFX_VOLUME = 1.0f;
		}
		
		if(SOUNDFX_VOLUME <= 0.0f)
		{
			SOUNDFX_VOLUME = 0.0f;	
		}
		
		// ---------------------------
		if(soundfx_volume >= 1.0f)
		{
			soundfx_volume = 1.0f;
		}
		
		if(soundfx_volume <= 0.0f)
		{
			soundfx_volume = 0.0f;	
		}
	}
}
