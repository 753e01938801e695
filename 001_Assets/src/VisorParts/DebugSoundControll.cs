/*
 * Each frame, copies a local toggle flipped by the keypad multiply key onto VolumeControl's shared
 * mute_allSounds, overriding any other change to it; the copy runs before the key check, so a
 * press takes effect on the next frame.
 */
using UnityEngine;

public class DebugSoundControll : MonoBehaviour {

    private VolumeControl volumeControl;
    /// <summary>
    /// Starts false, so the first frame unmutes all sounds.
    /// </summary>
    private bool muted = false;

	// Use this for initialization
	void Start () {
        volumeControl = GameObject.Find("VolumeControl").GetComponent(typeof(VolumeControl)) as VolumeControl;
	}
	
	// Update is called once per frame
	void Update () {
        
        //Control to init setup
        if (!volumeControl.mute_allSounds && muted)
        {
            volumeControl.mute_allSounds = true;
        }
        else if (volumeControl.mute_allSounds && !muted)
        {
            volumeControl.mute_allSounds = false;
        }

        //Control mute
        if (Input.GetKeyDown(KeyCode.KeypadMultiply))
        {
            if (!muted)
            {
                muted = true;
            }
            else if (muted)
            {
                muted = false;
            }
        }

	}
}
