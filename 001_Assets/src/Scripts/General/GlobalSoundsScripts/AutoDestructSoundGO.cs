/*
 * Destroys its own GameObject as soon as its audio stops playing.
 */
using UnityEngine;

public class AutoDestructSoundGO : MonoBehaviour
{

	void Start ()
	{
	
	}

	void Update ()
	{
		if (!audio.isPlaying) {
			DestroyImmediate (gameObject);
		}
	}

}
