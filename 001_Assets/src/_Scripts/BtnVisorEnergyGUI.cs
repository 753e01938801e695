/*
 * Draws the visor-energy button and its blinking helper overlay, and reports mouse hover to the
 * shared GUI controllers. When the button is clickable, a click plays a sound; if visor energy is
 * inactive and functions are active, it also selects visor 2 on VisorControl, marks the change and
 * fires the "clickvisor02" logic event. When unAvailable is set, a plain texture is drawn instead
 * of a button. The blink coroutine started in Start drives the alpha field, and OnGUI paints the
 * helper texture with it while activeBlink is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Needed for lists

public partial class BtnVisorEnergyGUI : MonoBehaviour {
	private float left = PanelLeftGUI.panelLeft + 380;
	private float top = PanelLeftGUI.panelTop + 2;
	private float width = 38;
	private float height = 38;
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	public Rect buttonRect;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	public bool unAvailable;
	
	private VisorControl visorControl;
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private Camera mainCamera;
	
	public Texture helper;
	public bool activeBlink;
	private float alpha;
	private LogicLevel logicLevel;

    // FUNCTIONS                               
    void Start () {
    	logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof (LogicLevel)) as LogicLevel;
    	mainCamera = Camera.mainCamera;
    	mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof (MouseOnGUI)) as MouseOnGUI;
    	visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof (VisorControl)) as VisorControl;
    	infoLabelController = GameObject.Find ("CommonInfoController").GetComponent (typeof (InfoLabelController)) as InfoLabelController;
    	StartCoroutine(blink());
    }
	
    // FUNCTIONS                               
    void Update() {
	   	UpdateOnScreenChanged();
	   	CheckOnMouse();
 	}
    

    void OnGUI () {
    
    	if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// set the depth
		GUI.depth = 0;
		
		if(unAvailable == false) {
			// The click sound plays on every press, even when the selection below is refused.
			if (GUI.Button (buttonRect, "", buttonStyle)) {
				SoundsFXUtil.fx_click02.audio.Play();
				if (visorControl.visorEnergyActive == false && GUIProperties.FUNCTIONS_ACTIVE) {
					visorControl.visorSelected = 2;
					visorControl.changed = true;
					logicLevel.dLOGIC_GAME.Invoke ("clickvisor02");
				}
			}
		}
		else if(unAvailable == true) {
			GUI.DrawTexture(buttonRect, unAvailableBtn);
		}
		
		// Helper
		if(activeBlink == true) {
			Color newAlpha = GUI.color;
			// Keeps the current GUI tint but swaps in the blink alpha, so the helper fades in and
			// out over the button.
			Color colorAlpha = new Color(newAlpha.r, GUI.color.g, GUI.color.b, alpha);
			GUI.color = colorAlpha;
			GUI.DrawTexture(buttonRect, helper);
		}
     }
    
    private void CheckOnMouse() {
		// Input.mousePosition counts y from the bottom, but GUI rects count from the top, so y is
		// flipped with pixelHeight; with pixelHeight 768 and mouse y 700 the tested GUI y is 68.
		if(((Input.mousePosition.x >= buttonRect.xMin) && (Input.mousePosition.x <= buttonRect.xMax)) && ((mainCamera.pixelHeight-Input.mousePosition.y >= buttonRect.yMin) && (mainCamera.pixelHeight-Input.mousePosition.y <= buttonRect.yMax))) {
			infoLabelController.visor2OnMouse = true;
			mouseOnGUI.visor2OnMouse = true;
		}
		else {
			infoLabelController.visor2OnMouse = false;
			mouseOnGUI.visor2OnMouse = false;
		}
	}
	
	
	
	/// <summary>
	/// Alpha starts at 0. A 0.5 s fade runs from 0 up to 1, then from 1 back down to 0, for as long
	/// as activeBlink stays set. The exact 0 and 1 checks work because Mathf.Lerp clamps its t, so
	/// the last step of each fade lands exactly on 1 or 0.
	/// </summary>
	IEnumerator blink() {
		float firstDTime;
	
		while(true) {
			if(activeBlink == true) {
				firstDTime = 0.5f;
				float dTime;
				while(activeBlink) {
					if(alpha == 0) {
						dTime = firstDTime;
						float countdown = dTime;
						
						while(countdown > 0) {
							countdown -= Time.deltaTime;
							
							alpha = Mathf.Lerp(1, 0, countdown / dTime);
							
							yield return 0;
						}
						
					}
					else if(alpha == 1) {
						dTime = firstDTime;
						float countdown = dTime;
						
						while(countdown > 0) {
							countdown -= Time.deltaTime;
							
							alpha = Mathf.Lerp(0, 1, countdown / dTime);
							
							yield return 0;
						}
						
					}
				
					yield return 0;
				}
			}
			// Polls every 2 seconds, so blinking can start up to 2 s after activeBlink is set. A
			// fade that is already running finishes before the inner loop sees the flag cleared.
			yield return new WaitForSeconds(2);

		 }
	}




}
