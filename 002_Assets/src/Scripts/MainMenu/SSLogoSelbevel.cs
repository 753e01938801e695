/*
 * Draws the logo image centred horizontally near the top of the screen, scaled by the camera
 * height relative to GUIBaseResolution.HEIGHT. It is hidden while the main menu is on any of the
 * five sub-screens tested in OnGUI.
 */
using UnityEngine;

public class SSLogoSelbevel : MonoBehaviour {
 
	public Texture image;
	
	private float newLeft;
    private float newTop;
    private float newWidth;
    private float newHeight;
	
	// main camera
	private Camera mainCamera;
	
	// resolution in pixels
	private float reasonScr;
	
	// menu
	private MainMenu mainMenu;
	
	private float top = 50;
	private float width = 500;
	private float height = 145;

    // Use this for initialization
	void Start () {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		
		// calc new screen resolution position
		reasonScr = (float) mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        // Only top, width and height are scaled, because the left edge is recomputed from the
        // screen width when drawing; e.g. a camera twice the base height gives a 1000 x 290 logo
        // at top 100.
        newTop = top * reasonScr;
        newWidth = width * reasonScr;
        newHeight = height * reasonScr;

    }
	
	void OnGUI(){
		
		if(mainMenu.MENUSCREEN == eMenu.CREDITS || 
			mainMenu.MENUSCREEN == eMenu.MANUAL ||
			mainMenu.MENUSCREEN == eMenu.OPTIONS ||
			mainMenu.MENUSCREEN == eMenu.PLAY ||
			mainMenu.MENUSCREEN == eMenu.TOPTEN
			){
			return;
		}

		GUI.depth = -1;
		// The left edge is half of the leftover screen width, which centres the logo.
		GUI.DrawTexture(new Rect((mainCamera.pixelWidth - newWidth) *.5f, newTop, newWidth, newHeight), image, ScaleMode.StretchToFill, true, 0);
		
	}
	
}
