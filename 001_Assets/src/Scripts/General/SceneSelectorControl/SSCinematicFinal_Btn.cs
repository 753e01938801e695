/*
 * Draws a centred menu button laid out in base-resolution units and rescaled to the camera every
 * frame. A click plays this object's audio, waits one second, then loads the cinematica_final
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SSCinematicFinal_Btn : MonoBehaviour
{
	private float left = 512, top = 600, width = 250, height = 30;
	private float newLeft, newTop, newWidth, newHeight;
	private Camera mainCamera;
	
	void Start ()
	{
		mainCamera = Camera.mainCamera;
	}

	void Update ()
	{
		newLeft = (left * mainCamera.pixelWidth) / GUIBaseResolution.WIDTH;
		newTop = (top * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;
		// Width and height both scale by the height ratio to keep the button's shape; at half the
		// base height, 250 by 30 becomes 125 by 15.
		newWidth = (width * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;
		newHeight = (height * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;
	}

	void OnGUI ()
	{
		GUI.depth = 1;
		Rect myButtonRect = new Rect (newLeft - newWidth / 2, newTop, newWidth, newHeight);
		if (GUI.Button (myButtonRect, "CINEMATICA FINAL")) {
			StartCoroutine (Delay ());
		}
	
	}

	private IEnumerator Delay ()
	{
		audio.Play ();
		yield return new WaitForSeconds (1.0f);
		Application.LoadLevel ("cinematica_final");
	}

}
