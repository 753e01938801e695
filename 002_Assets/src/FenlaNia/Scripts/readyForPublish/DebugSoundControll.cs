/*
 * Keypad multiply toggles a local muted flag, and every frame VolumeControl.mute_allSounds is
 * forced to match it, so any other change to that flag is overwritten on this component's next
 * Update. The VolumeControl object is found by name in Start and must exist by then.
 */
using UnityEngine;

public class DebugSoundControll : MonoBehaviour 
{
    //Refferences
    private VolumeControl volumeControl;
    private bool muted;
	
	void Start () 
	{
        volumeControl = GameObject.Find("VolumeControl").GetComponent(typeof(VolumeControl)) as VolumeControl;


    }
	
	void Update () 
	{
        if (!volumeControl.mute_allSounds && muted)
        {
            volumeControl.mute_allSounds = true;
        }
        else if (volumeControl.mute_allSounds && !muted)
        {
            volumeControl.mute_allSounds = false;
        }

        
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
