/*
 * Draws the command center's panel image, with position and size given in base-resolution pixels
 * and rescaled each frame by the main camera's height over GUIBaseResolution.HEIGHT. Nothing is
 * drawn while GUIProperties.ON_SCREEN is false.
 */
using UnityEngine;

public class CommandCenterLabelGUI : MonoBehaviour {
	
	private float left = PanelLeftGUI.panelLeft + 11;
	private float top = PanelLeftGUI.panelTop + 10.5f;
	private float width = 130;
	private float height = 130;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private Camera mainCamera;
		
	public Texture image;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateOnScreenChanged ();
	}
	
	private void UpdateOnScreenChanged () {	
		newLeft = left * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	}
	
	void OnGUI () {
		if(!GUIProperties.ON_SCREEN){return;}		
		// Depth 0 keeps this image behind the buttons and labels drawn at negative depths.
		GUI.depth = 0;
		GUI.DrawTexture(new Rect(newLeft,newTop,newWidth,newHeight),image);
		
	}
	
}
