/*
 * Draws a menu button that scales with the screen, centred on x 512 of the base layout. A click
 * plays this object's sound, waits one second so it can be heard, then loads the second mission's
 * cinematic.
 */
using UnityEngine;
using System.Collections;

public class SSLevel_02_Btn : MonoBehaviour {
	
	float left = 512f; 
	/// <summary>
	/// Multiplying and dividing by the same base value leaves 250, 250 and 30 in base pixels.
	/// </summary>
	float top = GUIBaseResolution.HEIGHT * 250 / GUIBaseResolution.HEIGHT;
	float width = GUIBaseResolution.WIDTH  * 250 / GUIBaseResolution.WIDTH; 
	float height = GUIBaseResolution.HEIGHT * 30 / GUIBaseResolution.HEIGHT;
	
	float newLeft;
	float newTop;
	float newWidth;
	float newHeight;
	
	private Camera mainCamera;
	
	void Start () {
		mainCamera = Camera.mainCamera;
	}
		
	void Update(){
		newLeft = left * mainCamera.pixelWidth/GUIBaseResolution.WIDTH;
		newTop = top * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		// Width is scaled by the height ratio to keep the button's shape. At half the base height
		// it is 125 by 15, with its top at 125.
		newWidth = width * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;		
	}
	

	void OnGUI () {
		GUI.depth = 1;
		if (GUI.Button (new Rect (newLeft - newWidth / 2, newTop, newWidth, newHeight), "JUGAR MISIÓN II")) {
			StartCoroutine(Delay());
		}	
	}
	
	IEnumerator Delay() {
		audio.Play();
		yield return new WaitForSeconds(1);
		Application.LoadLevel("level_02_cinematic");
	}
}
