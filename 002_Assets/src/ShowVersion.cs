/*
 * Draws a fixed version label 20 pixels above the camera's bottom edge, at GUI depth -10.
 */
using UnityEngine;

public class ShowVersion : MonoBehaviour {
	
	private Camera mainCamera;
	
	void Start () {
		mainCamera = Camera.mainCamera;
	}
	
	void Update () {
		
	}
	
	void OnGUI()
	{
		GUI.depth = -10;
		GUI.Label(new Rect(5, mainCamera.pixelHeight - 20, 500, 25), "selbevel version release: 1.2.1.20 [date : January 20, 2012]");
	}
}
