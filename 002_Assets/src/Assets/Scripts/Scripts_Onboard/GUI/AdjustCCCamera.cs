/*
 * Draws a scaled button on the left panel that, when clicked while functions are active, moves the
 * main camera and the SelbevelCamera's fix camera next to the command center. Each Update rebuilds
 * the button rect from base-resolution units and reports to MouseOnGUI whether the pointer is over
 * it. OnGUI then uses that rect for the button and for a helper overlay whose alpha the blink
 * coroutine, started once in Start, animates while activeBlink is set.
 */
using UnityEngine;
using System.Collections;

public class AdjustCCCamera : MonoBehaviour {

	public GUIStyle buttonStyle;
	
	private Rect buttonRect;
	/// <summary>
	/// Offsets in base-resolution pixels from the panel origin. Field initializers read
	/// PanelLeftGUI only when the component is created, so later changes to the panel position are
	/// not picked up.
	/// </summary>
	private float left = PanelLeftGUI.panelLeft + 48;
	private float top = PanelLeftGUI.panelTop + 47;
	private float width = 57;
	private float height = 57;
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	private Camera mainCamera;
	
	private SelbevelCamera selbevelCamera;
	
	private GameObject commandCenter;
	
	private MouseOnGUI mouseOnGUI;

	public Texture helper;
	public bool activeBlink;
	/// <summary>
	/// Starts at 0, one of the two exact values the blink coroutine tests, so the first fade can
	/// begin.
	/// </summary>
	private float alpha;
				
	void Start(){
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find ("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		selbevelCamera = mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		commandCenter = GameObject.Find ("CommandCenter");
		StartCoroutine(blink());
	}
		
	void Update () {
		UpdateOnScreenChanged();
		CheckOnMouse();
	}

	private void UpdateOnScreenChanged () {
		// Scales by height only. With a camera twice GUIBaseResolution.HEIGHT tall, the 57-pixel
		// button becomes 114 pixels.
		newLeft = left * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		buttonRect = new Rect(newLeft,newTop,newWidth,newHeight);
	}

	void OnGUI () {		
		if(!GUIProperties.ON_SCREEN){return;}
		GUI.depth = -1;
		// The click sound plays even when FUNCTIONS_ACTIVE is false; only the camera move is
		// gated.
		if(GUI.Button(buttonRect, string.Empty, buttonStyle)){	
			SoundsFXUtil.fx_click02.audio.Play();	
			if(GUIProperties.FUNCTIONS_ACTIVE){
				SetCameraPosition();
			}
		}
		if(activeBlink){
			GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b, alpha);
			GUI.DrawTexture(buttonRect, helper);
		}
	}
	
	private void SetCameraPosition(){
		Vector3 thisPosition = commandCenter.transform.position;
		// Unit vector pointing from the world origin out through the command center, so both
		// cameras end up one unit beyond the center along that line.
		Vector3 direction = (thisPosition - Vector3.zero).normalized;
		selbevelCamera.enabled = false;
		mainCamera.transform.position = thisPosition + direction;
		mainCamera.transform.LookAt(selbevelCamera.target.position);
		selbevelCamera.fixCamera.transform.position = thisPosition + direction;
		selbevelCamera.fixCamera.transform.LookAt(selbevelCamera.target.position);
		selbevelCamera.enabled = true;
		selbevelCamera.radio = 150;
	}
	
	private void CheckOnMouse(){
		if(Input.mousePosition.x >= buttonRect.xMin){
			if(Input.mousePosition.x <= buttonRect.xMax){
				// Input.mousePosition counts y from the bottom and GUI rects count from the top,
				// so y is flipped with pixelHeight before comparing. Edges count as inside.
				if((mainCamera.pixelHeight - Input.mousePosition.y)  >= buttonRect.yMin){
					if((mainCamera.pixelHeight - Input.mousePosition.y) <= buttonRect.yMax){
						mouseOnGUI.adjustCameraOnMouse = true;
					}else{
						mouseOnGUI.adjustCameraOnMouse = false;
					}
				}else{
					mouseOnGUI.adjustCameraOnMouse = false;
				}
			}else{
				mouseOnGUI.adjustCameraOnMouse = false;
			}
		}else{
			mouseOnGUI.adjustCameraOnMouse = false;
		}
	}
		
	IEnumerator blink(){
		float TIME = 0.5f;
		float time;
		float originalTime;
		while(true){		
			while(activeBlink){
				// Lerp(1,0,t), with t falling from 1 to 0, raises alpha from 0 to 1 over half a
				// second. Once time goes negative, Lerp clamps t to 0, so alpha lands on exactly 1
				// and the next pass fades back down.
				if(alpha == 0){
					time = TIME;
					originalTime = time;
					while(time > 0){
						time -=Time.deltaTime;
						alpha = Mathf.Lerp(1f,0f, time/originalTime);				
						yield return 0;
					}
				}else if(alpha == 1){
					time = TIME;
					originalTime = time;
					while(time > 0){
						time -=Time.deltaTime;
						alpha = Mathf.Lerp(0f,1f, time/originalTime);
						yield return 0;	
					}
				}
				
				yield return 0;
			}                             
			// While blinking is off, the flag is rechecked only every 2 seconds, so the overlay
			// can start up to 2 seconds late.
			yield return new WaitForSeconds(2);
		}
	}

}
