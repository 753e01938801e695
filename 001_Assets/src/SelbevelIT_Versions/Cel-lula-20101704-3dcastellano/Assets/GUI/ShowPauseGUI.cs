/*
 * Holds a pause image and a label style set in the inspector.
 */
using UnityEngine;

public class ShowPauseGUI : MonoBehaviour 
{
	public Texture pauseImage;
	public GUIStyle labelStyle;

}
