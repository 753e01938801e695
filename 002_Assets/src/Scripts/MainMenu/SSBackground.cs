/*
 * Draws the background texture stretched over the main camera's full pixel area, rebuilding the
 * target rect every frame so it follows resolution changes.
 */
using UnityEngine;

public class SSBackground : MonoBehaviour {
	
	public Texture2D background;

	// Texture rect.
	public Rect screenRect;
	
	// main camera
	private Camera mainCamera;
	
	void Start () {
		mainCamera = Camera.mainCamera;
	}
	
	void Update () {
		screenRect = new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight);
	}
	
	void OnGUI(){
		
		// A depth of 100 keeps it behind GUI drawn with lower depth values.
		GUI.depth = 100;
		// background texture
		GUI.DrawTexture(screenRect, background, ScaleMode.StretchToFill);
	}
	
}
