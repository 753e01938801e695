using UnityEngine;

/// <summary>
/// Destroys its own object the first frame its sound is not playing, so playback must already be
/// running.
/// </summary>
public class AutoDestructSoundGO : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!audio.isPlaying){
			DestroyImmediate(gameObject);
		}
	
	}
}
