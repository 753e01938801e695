/*
 * Shows the recycle-nanobots button in the left panel, scaled by screen height like the other
 * panel labels. Update rebuilds the button rectangle and publishes the hover state to both
 * InfoLabelController and MouseOnGUI. OnGUI draws either the live button or, when unAvailable, a
 * disabled texture, and can overlay a blinking helper texture. A click plays a sound and, only
 * when GUIProperties.FUNCTIONS_ACTIVE is set, sets the recycleNanobots flag on the RecycleNanobots
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class RecycleNB : MonoBehaviour {
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;

	float left = PanelLeftGUI.panelLeft + 3; 
	float top = PanelLeftGUI.panelTop + 105;
	float width = 46; 
	float height = 46; 
	
	Rect buttonRect;
	float newLeft;
	float newTop;
	float newWidth; 
	float newHeight;
	
	/// <summary>
	/// When true, the button cannot be clicked and unAvailableBtn is drawn in its place.
	/// </summary>
	public bool unAvailable = false;
	
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private RecycleNanobots recycleNanobots;
	private Camera mainCamera;
	
	public Texture helper;
	/// <summary>
	/// Turns on the blinking helper overlay; nothing in this class sets it.
	/// </summary>
	public bool activeBlink = false; 
	private float alpha;

	void Start () {
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		recycleNanobots = GameObject.Find("Nanobots").GetComponent(typeof(RecycleNanobots)) as RecycleNanobots;
		StartCoroutine(blink());
	}
	
	void Update () {
		UpdateOnScreenChanged();
		CheckOnMouse();
	}
	
	void UpdateOnScreenChanged() {
		// Same scaling as elsewhere: the 46-pixel base size becomes 69 on a 1152-pixel-high view.
		newLeft = left*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newTop = top*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = width*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = height*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		buttonRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}
	
	void OnGUI () {
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// Lower depth than the health label's 0, so this control draws above it.
		GUI.depth = -1;
		// Short-circuiting means GUI.Button is only created, and can only be clicked, while the
		// button is available.
		if (!unAvailable && GUI.Button (buttonRect, string.Empty, buttonStyle)) {
			SoundsFXUtil.fx_click02.audio.Play();
			// The click sound plays regardless; only the recycle action depends on
			// FUNCTIONS_ACTIVE.
			if (GUIProperties.FUNCTIONS_ACTIVE) {
				recycleNanobots.recycleNanobots = true;
			}
		} else if (unAvailable) {
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
		}
		if (activeBlink) {
			GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
			GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
		}
	}
	
	void CheckOnMouse () {
		if (Input.mousePosition.x >= buttonRect.xMin) {
			if (Input.mousePosition.x <= buttonRect.xMax) {
				// Flips the bottom-based mouse y into the top-based GUI space before testing.
				if (mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin) {
					if (mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax) {
						infoLabelController.nanobotBtnROnMouse = true;
						mouseOnGUI.nanobotBtnROnMouse = true;
						return;
					}
				}
			}
		}
		// Both hover flags are cleared together, so within this class the two listeners always
		// match.
		infoLabelController.nanobotBtnROnMouse = false;
		mouseOnGUI.nanobotBtnROnMouse = false;
	}
	
	/// <summary>
	/// Same fade cycle as the health label, but 0.5 s per fade, followed by a 2 s wait once
	/// activeBlink turns off.
	/// </summary>
	IEnumerator blink () {
		float TIME = 0.5f;
		while (true) {
			while (activeBlink) {
				if (alpha == 0) {
					float time = TIME;
					float originalTime = time; 
	    			while (time > 0) {
						time -= Time.deltaTime; 
						alpha = Mathf.Lerp(1f, 0f, time / originalTime);
						yield return 0; 
					}
				} else if (alpha == 1) {
					float time = TIME;
					float originalTime = time; 
	    			while (time > 0) {
						time -= Time.deltaTime; 
						alpha = Mathf.Lerp(0f, 1f, time / originalTime);
						yield return 0; 
					}
				}
	    		yield return 0;
			}
    		yield return new WaitForSeconds(2f);
		}
	}
	
}
