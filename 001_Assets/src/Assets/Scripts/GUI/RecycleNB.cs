/*
 * Draws the recycle button beside the left panel and reports mouse hover to two components every
 * frame. A click sets recycleNanobots on the Nanobots object's RecycleNanobots. unAvailable swaps
 * the button for a plain texture, and activeBlink fades a helper texture over it.
 */
using UnityEngine;
using System.Collections;

public partial class RecycleNB : MonoBehaviour {
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	
	Rect buttonRect;
	/// <summary>
	/// Field initializers run when the component is created, so later panel changes don't move
	/// these values.
	/// </summary>
	float left = PanelLeftGUI.panelLeft + 3;
	float top = PanelLeftGUI.panelTop + 105;
	float width = 46;
	float height = 46;
	
	float newLeft, newTop, newWidth, newHeight;
	
	public bool unAvailable = false;
	
	InfoLabelController infoLabelController;
	MouseOnGUI mouseOnGUI;
	RecycleNanobots recycleNanobots;
	
	Camera mainCamera;
	
	public Texture helper;
	public bool activeBlink = false;
	
	float alpha;
	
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
		
	
	
	void OnGUI() {
		
		if(!GUIProperties.ON_SCREEN) return;
		
		GUI.depth = -1;
		
		if(!unAvailable){
			
			if (GUI.Button(buttonRect, "", buttonStyle)) {
				
				SoundsFXUtil.fx_click02.audio.Play();
				
				// The click sound plays even when FUNCTIONS_ACTIVE is false.
				if(GUIProperties.FUNCTIONS_ACTIVE)recycleNanobots.recycleNanobots = true;
				
			}
			
		}else if (unAvailable){
			
			GUI.DrawTexture (buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
			
		}
		
		if(activeBlink){
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
			
		}
		
	}
	
	void CheckOnMouse () {
		
		if (Input.mousePosition.x >= buttonRect.xMin && Input.mousePosition.x <= buttonRect.xMax) {
				
			// Mouse y counts from the bottom, so it is flipped: on a 768-pixel screen, y 700
			// becomes 68. Both flags are set true only inside the rect, with the edges included.
			if (mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin && mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax) {
					
				infoLabelController.nanobotBtnROnMouse = true;
				mouseOnGUI.nanobotBtnROnMouse = true;
				
			}else {
			
				infoLabelController.nanobotBtnROnMouse = false;
				mouseOnGUI.nanobotBtnROnMouse = false;
			
			}
			
		}else {
		
			infoLabelController.nanobotBtnROnMouse = false;
			mouseOnGUI.nanobotBtnROnMouse = false;
			
		}
		
	}
	
	IEnumerator blink() {
		
		float toLerp = 0.5f;
		
		while(true){
		
			// This loop runs on activeBlink, so a fade already begun finishes before the flag is
			// rechecked. Once the flag is set, blinking can take up to 2 seconds to start.
			while(activeBlink){
			
				if(alpha == 0){
					
					float lerping = toLerp;
					while(lerping > 0){
						
						lerping -= Time.deltaTime;
						alpha = Mathf.Lerp(1, 0, lerping / toLerp);
						yield return 0;
						
					}
					
				}else if(alpha == 1){
					
					float lerping = toLerp;
					while(lerping > 0){
						
						lerping -= Time.deltaTime;
						alpha = Mathf.Lerp(0, 1, lerping / toLerp);
						yield return 0;
						
					}
					
				}
				
				yield return 0;
				
			}
			
			yield return new WaitForSeconds (2);
			
		}
		
	}
	
}
