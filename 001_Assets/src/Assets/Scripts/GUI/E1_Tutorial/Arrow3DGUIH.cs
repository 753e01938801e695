/*
 * Shows a blinking arrow that points at a screen position or toward the screen edge beyond it,
 * choosing among six textures from screenPosition. Update sets the height scale, then calls
 * UpdateOnScreenChanged and marks the first pass done. OnGUI picks the texture and rect from
 * screenPosition, and Blink fades alpha while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public partial class Arrow3DGUIH : MonoBehaviour {
	
	/// <summary>
	/// This starts at 1, so the first Blink cycle fades out.
	/// </summary>
	float alpha = 1;
	
	public Texture2D arrowNormal;
	public Texture2D arrowUp;
	public Texture2D arrowDown;
	public Texture2D arrowLeft;
	public Texture2D arrowRight;
	public Texture2D arrowBack;
	
	float aNormalLblWidth = 97.5f;
	float aNormalLblHeight = 148;
	
	float aUpDownLblToMargin = 40f;
	float aUpDownLblWidth = 162;
	float aUpDownLblHeight = 116;
	
	/// <summary>
	/// The left and right arrows use the up/down dimensions swapped: 116 by 162 against 162 by 116.
	/// </summary>
	float aLeftRightLblToMargin = 40f;
	float aLeftRightLblWidth = 116;
	float aLeftRightLblHeight = 162;
	
	float aBackLblWidth = 290;
	float aBackLblHeight = 193;
	
	Camera mainCamera;
	
	float reasonScr;
	
	//GUI Variables
	Vector3 screenPosition;
	bool onFront;
	
	//GUIPositions
	bool initializedVars = false;
	
	float newaNormalLblLeft, newaNormalLblTop, newaNormalLblWidth, newaNormalLblHeight;
	Rect aNormalRect;
	
	float newaUpDownLblLeft, newaUpDownLblTop_up, newaUpDownLblTop_down, newaUpDownLblWidth, newaUpDownLblHeight;
	Rect aUpDownLblRectUp, aUpDownLblRectDown;
	
	float newaLeftRightLblLeft_left, newaLeftRightLblLeft_right, newaLeftRightLblTop, newaLeftRightLblWidth, newaLeftRightLblHeight;
	Rect aLeftRightLblRectLeft, aLeftRightLblRectRight;
	
	float newaBackLblLeft, newaBackLblTop, newaBackLblWidth, newaBackLblHeight;
	Rect aBackLblRect;
	
	PanelLeftGUI panelLeftGUI;
	PanelRightGUI panelRightGUI;
	
	void Start () {
				
		mainCamera = Camera.mainCamera;
		StartCoroutine(Blink());
		
		panelLeftGUI = GameObject.Find("GUIPanelLeft").GetComponent(typeof(PanelLeftGUI)) as PanelLeftGUI;
		panelRightGUI = GameObject.Find("GUIPanelRight").GetComponent(typeof(PanelRightGUI)) as PanelRightGUI;
		
	}
	
	void Update () {

		// This is the screen height over the 768-pixel base, so a 1536-pixel-high camera gives 2.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		
		if(!initializedVars) initializedVars = true;
		
	}

	void OnGUI () {

		// Nothing is drawn until Update has run at least once.
		if(!initializedVars)return;
		
		// A z of 2 or more picks a directional arrow from x and y, with both bounds inclusive.
		// Below 2, the back arrow is drawn instead.
		if(screenPosition.z >= 2){

			if(screenPosition.x >= 0 && screenPosition.x <= mainCamera.pixelWidth){
				
				if(screenPosition.y >= 0 && screenPosition.y <= mainCamera.pixelHeight){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aNormalRect, arrowNormal, ScaleMode.StretchToFill);
					
				}else if(screenPosition.y > mainCamera.pixelHeight){
					
					// This is reached when y is above pixelHeight, which uses the down arrow.
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aUpDownLblRectDown, arrowDown, ScaleMode.StretchToFill);
					
				}else if(screenPosition.y < 0){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aUpDownLblRectUp, arrowUp, ScaleMode.StretchToFill);
					
				}
				
			}else if(screenPosition.x < 0){
				
				// Off the left edge the left arrow is drawn whatever y is, because all three y
				// branches draw the same thing.
				if(screenPosition.y >= 0 && screenPosition.y <= mainCamera.pixelHeight){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectLeft, arrowLeft, ScaleMode.StretchToFill);
					
				}else if(screenPosition.y > mainCamera.pixelHeight){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectLeft, arrowLeft, ScaleMode.StretchToFill);
					
				}else if(screenPosition.y < 0){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectLeft, arrowLeft, ScaleMode.StretchToFill);
					
				}
				
			}
			
			// This is a separate if, but x above pixelWidth cannot match the earlier branches, so
			// at most one arrow is drawn.
			if(screenPosition.x > mainCamera.pixelWidth){
				
				if(screenPosition.y >= 0 && screenPosition.y <= mainCamera.pixelHeight){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectRight, arrowRight, ScaleMode.StretchToFill);
					
				}
				
				if(screenPosition.y > mainCamera.pixelHeight){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectRight, arrowRight, ScaleMode.StretchToFill);
					
				}
				
				if(screenPosition.y < 0){
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectRight, arrowRight, ScaleMode.StretchToFill);
					
				}
				
			}
			
			
		}else if(screenPosition.z < 2){

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = 100;
			GUI.DrawTexture(aBackLblRect, arrowBack, ScaleMode.StretchToFill);
			
		}
		
	}
	
	/// <summary>
	/// Alternates alpha between 0 and 1 in fades of about 0.5 seconds. Mathf.Lerp clamps t, so a
	/// fade ends exactly on 0 or 1 and the next equality test matches; with 0.1-second frames,
	/// fading in gives 0.2, 0.4 and so on up to 1. enabled is rechecked only after a whole fade,
	/// and while it is false the loop waits 2 seconds between checks.
	/// </summary>
	IEnumerator Blink() {
		
		float toLerp = 0.5f;
		
		while(true){
		
			while(enabled){
			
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
