/*
 * Draws a fixed version label near the bottom-left corner of the screen, 20 pixels above the
 * camera's bottom edge.
 */
using UnityEngine;

public class ShowVersion : MonoBehaviour
{

	private Camera mainCamera;
	
	void Start ()
	{
		mainCamera = Camera.mainCamera;
	}

	void Update ()
	{

	}

	void OnGUI ()
	{
		Rect versionRect = new Rect (5, mainCamera.pixelHeight - 20, 500, 25);
		GUI.Label (versionRect, "selbevel teacher version release: 1.1.6.3 [date : June 3, 2011]"); 
	}

}
