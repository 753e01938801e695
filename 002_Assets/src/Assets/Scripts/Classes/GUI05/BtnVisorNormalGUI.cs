/*
 * Draws a square HUD button that selects visor 1 when clicked. The selection only happens if the
 * normal visor is not already active and functions are enabled: the click sets VisorControl's
 * selection and changed flag and sends "clickvisor01" to LogicLevel. Update rescales the rectangle
 * to the camera height each frame and reports mouse hover to InfoLabelController and MouseOnGUI,
 * and OnGUI draws from that rectangle. When unAvailable is set, a greyed texture is drawn instead
 * of the button. A blink coroutine started in Start pulses a helper overlay while activeBlink is
 * true.
 */
using UnityEngine;
using System.Collections;

public class BtnVisorNormalGUI : MonoBehaviour {

    public GUIStyle buttonStyle;
    public Texture unAvailableBtn;
    /// <summary>
    /// These offsets are in base-resolution units, measured from the left panel's static origin,
    /// and are scaled every frame in UpdateOnScreenChanged.
    /// </summary>
    private float left = PanelLeftGUI.panelLeft + 341;
    private float top = PanelLeftGUI.panelTop + 2;
    private float width = 38;
    private float height = 38;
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
	
	void Start() {
        logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
        mainCamera = Camera.mainCamera;
        mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
        visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
        infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;

        StartCoroutine(blink());
	}
	
	
	void Update() {

        // Check size screen
        UpdateOnScreenChanged();

        // Check mouse on button
        CheckOnMouse();
	}

    private void UpdateOnScreenChanged() {

        // Check current screensize
        newLeft = (left * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;
        newTop = (top * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;
        newWidth = (width * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;
        newHeight = (height * mainCamera.pixelHeight) / GUIBaseResolution.HEIGHT;

        buttonRect = new Rect(newLeft, newTop, newWidth, newHeight);
    }

    private void OnGUI() {

        // Show button according to level
        if(!GUIProperties.ON_SCREEN) {
            return;
        }
        
        GUI.depth = 0;

        // Show button and functionality
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
        
        if(!unAvailable) {
            if(GUI.Button(buttonRect, string.Empty, buttonStyle)) {

                SoundsFXUtil.fx_click02.audio.Play();
				
                // The click sound plays on every press; the selection and the logic event happen
                // only when this visor is inactive and functions are enabled.
                if(!visorControl.visorNormalActive && GUIProperties.FUNCTIONS_ACTIVE) {
                    visorControl.visorSelected = 1;
                    visorControl.changed = true;
                    logicLevel.dLOGIC_GAME("clickvisor01");
                }
            }
        }
        else {
            GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
        }

        // Blink
        if(activeBlink) {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
        }
    }

    private void CheckOnMouse() {
        // Mouse y grows upward from the bottom, but GUI rectangles grow downward from the top, so
        // y is converted with pixelHeight before the comparison.
        if(Input.mousePosition.x >= buttonRect.xMin && Input.mousePosition.x <= buttonRect.xMax && 
            mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin && mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax) {
            infoLabelController.visor1OnMouse = true;
            mouseOnGUI.visor1OnMouse = true;
        }
        else {
            infoLabelController.visor1OnMouse = false;
            mouseOnGUI.visor1OnMouse = false;
        }
    }

    private IEnumerator blink() {

        float TIME = 0.5f;

        while(true) {

            // Alpha alternates between rising and falling half-second legs. Because Mathf.Lerp
            // clamps t, each leg ends exactly on 1 or 0, which the equality checks rely on.
            // Example: with deltaTime 0.1, a falling leg from 1 gives time 0.4, t 0.8 and alpha
            // 0.8. A leg that has begun always completes before activeBlink is checked again.
            while(activeBlink) {

                if(alpha == 0) {

                    float time = TIME;
                    float originalTime = time;
                    while(time > 0) {
                        time = time - Time.deltaTime;
                        alpha = Mathf.Lerp(1.0f, 0.0f, time / originalTime);
                        yield return 0; 
                    }			
                }
                else if(alpha == 1) {

                    float time = TIME;
                    float originalTime = time;

                    while(time > 0) {
                        time = time - Time.deltaTime;
                        alpha = Mathf.Lerp(0.0f, 1.0f, time / originalTime);
                        yield return 0;	
                    }				
                }
                yield return 0;
            }
            // With blinking off, the flag is rechecked every two seconds, so a new blink request
            // can wait up to two seconds.
            yield return new WaitForSeconds(2);
        }
    }//end

}
