/*
 * Draws a fixed texture on the left panel. Its position and size are recomputed every frame from
 * base layout values, scaled by the camera's pixel height relative to GUIBaseResolution.HEIGHT.
 */
using UnityEngine;

public class CommandCenterLabelGUI : MonoBehaviour {

	public Texture image;
	private float 	left = PanelLeftGUI.panelLeft + 11f;
	private float	top = PanelLeftGUI.panelTop + 10.5f;
	private float 	width = 130f;
	private float 	height = 130f;
	private float 	newLeft;
	private float 	newTop;
	private float 	newWidth;
	private float	newHeight;
	private Camera 	mainCamera;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateOnScreenChanged();
	}
	
	void UpdateOnScreenChanged() {		
		// On a screen half the base height, the 130 by 130 image is drawn at 65 by 65.
		newLeft = left * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
	}
	
	void OnGUI ()
	{
		
		if(!GUIProperties.ON_SCREEN) return;		
		
		// Depth 0 draws beneath GUI drawn at negative depths.
		GUI.depth = 0;
		Rect labelPosition = new Rect(newLeft, newTop, newWidth, newHeight);
		GUI.DrawTexture(labelPosition, image, ScaleMode.StretchToFill);
	}
}
