/*
 * Points the player toward this object's world position. Every Update projects transform.position
 * onto the screen, flips y into GUI coordinates and lays out five arrow rectangles scaled from the
 * base resolution. OnGUI picks one of them: an arrow just above the object when it is on screen,
 * an edge arrow when it is off screen, or a centered back arrow when the projected depth is under
 * 2. All arrows use the alpha animated by Blink, and the down arrow moves up to clear the bottom
 * panels when needed.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class Arrow3DGUIH : MonoBehaviour {
	
	public Texture2D arrowNormal;
	public Texture2D arrowUp;
	public Texture2D arrowDown;
	public Texture2D arrowLeft;
	public Texture2D arrowRight;
	public Texture2D arrowBack;
	
	private Camera mainCamera;
	private float reasonScr;
	
	private Vector3 screenPosition;
	/// <summary>
	/// Base-resolution sizes; the margins keep the edge arrows 40 base pixels from the screen
	/// border.
	/// </summary>
	private float aNormalLblWidth = 97.5f; private float aNormalLblHeight = 148f;
	
	private bool onFront;
	private float aUpDownLblToMargin = 40; private float aUpDownLblWidth = 162f; private float aUpDownLblHeight = 116f;
	private float aLeftRightLblToMargin = 40; private float aLeftRightLblWidth = 116f; private float aLeftRightLblHeight = 162f;
	private float aBackLblWidth = 290; private float aBackLblHeight = 193f;
	
	/// <summary>
	/// Stops OnGUI from drawing until Update has filled screenPosition and the rectangles at least
	/// once.
	/// </summary>
	private bool initializedVars = false;
	
	/// <summary>
	/// Starts at 1, so the first Blink pass fades out from full opacity.
	/// </summary>
	private float alpha = 1f;
	
	private float newaNormalLblLeft;
	private float newaNormalLblTop;
	private float newaNormalLblWidth; 
	private float newaNormalLblHeight;
	private Rect aNormalRect;
	
	private float newaUpDownLblLeft;
	private float newaUpDownLblTop_up;
	private float newaUpDownLblTop_down;
	private float newaUpDownLblWidth; 
	private float newaUpDownLblHeight;
	private Rect aUpDownLblRectUp;
	private Rect aUpDownLblRectDown;
	
	private float newaLeftRightLblLeft_left;
	private float newaLeftRightLblLeft_right;
	private float newaLeftRightLblTop;
	private float newaLeftRightLblWidth; 
	private float newaLeftRightLblHeight;
	private Rect aLeftRightLblRectLeft;
	private Rect aLeftRightLblRectRight;
	
	private float newaBackLblLeft;
	private float newaBackLblTop;
	private float newaBackLblWidth; 
	private float newaBackLblHeight;
	private Rect aBackLblRect;
	
	private PanelLeftGUI panelLeftGUI;
	private PanelRightGUI panelRightGUI;
	
	void Start () {
		mainCamera = Camera.mainCamera;
		StartCoroutine(Blink());
		panelLeftGUI = GameObject.Find("GUIPanelLeft").GetComponent(typeof(PanelLeftGUI)) as PanelLeftGUI;
		panelRightGUI = GameObject.Find("GUIPanelRight").GetComponent(typeof(PanelRightGUI)) as PanelRightGUI;
	}
	
	void Update () {
		// Widths are also scaled by this height ratio, so the arrows keep their proportions on any
		// aspect ratio.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		UpdateOnScreenChanged();
		if (!initializedVars) {
			initializedVars = true;
		}
	}
	
	void UpdateOnScreenChanged() {
		newaUpDownLblWidth = aUpDownLblWidth*reasonScr; 
		newaUpDownLblHeight = aUpDownLblHeight*reasonScr;
		newaUpDownLblLeft = (mainCamera.pixelWidth - newaUpDownLblWidth)/2;
		newaUpDownLblTop_up = aUpDownLblToMargin*reasonScr;
		newaUpDownLblTop_down = mainCamera.pixelHeight - (aUpDownLblToMargin*reasonScr + newaUpDownLblHeight);
		aUpDownLblRectUp = new Rect (newaUpDownLblLeft, newaUpDownLblTop_up, newaUpDownLblWidth, newaUpDownLblHeight);
		// If the gap between the two panels is at least the arrow's width, the down arrow sits at
		// its normal margin; otherwise it is lifted by the right panel's height. At reasonScr 1
		// the arrow is 162 wide, so a 150-pixel gap lifts it.
		if (panelRightGUI.panelRect.xMin - panelLeftGUI.panelRect.xMax >= newaUpDownLblWidth) {
			aUpDownLblRectDown = new Rect (newaUpDownLblLeft, newaUpDownLblTop_down, newaUpDownLblWidth, newaUpDownLblHeight);
		} else {
			aUpDownLblRectDown = new Rect (newaUpDownLblLeft, newaUpDownLblTop_down - panelRightGUI.panelRect.height, newaUpDownLblWidth, newaUpDownLblHeight);
		}
		
		newaLeftRightLblWidth = aLeftRightLblWidth*reasonScr; 
		newaLeftRightLblHeight = aLeftRightLblHeight*reasonScr;
		newaLeftRightLblLeft_left = aLeftRightLblToMargin*reasonScr;
		newaLeftRightLblLeft_right = mainCamera.pixelWidth - (aLeftRightLblToMargin*reasonScr + newaLeftRightLblWidth);
		newaLeftRightLblTop = (mainCamera.pixelHeight - newaLeftRightLblHeight)/2;
		aLeftRightLblRectLeft = new Rect (newaLeftRightLblLeft_left, newaLeftRightLblTop, newaLeftRightLblWidth, newaLeftRightLblHeight);
		aLeftRightLblRectRight = new Rect (newaLeftRightLblLeft_right, newaLeftRightLblTop, newaLeftRightLblWidth, newaLeftRightLblHeight);
		
		newaBackLblWidth = aBackLblWidth*reasonScr; 
		newaBackLblHeight = aBackLblHeight*reasonScr; 
		newaBackLblLeft = (mainCamera.pixelWidth - newaBackLblWidth)/2;
		newaBackLblTop = (mainCamera.pixelHeight - newaBackLblHeight)/2;
		aBackLblRect = new Rect (newaBackLblLeft, newaBackLblTop, newaBackLblWidth, newaBackLblHeight);
		
		
		// WorldToScreenPoint gives pixels from the bottom-left plus z, the depth in world units
		// along the camera's view; z is negative behind the camera.
		screenPosition = mainCamera.WorldToScreenPoint(transform.position);
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		
		newaNormalLblWidth = aNormalLblWidth*reasonScr; 
		newaNormalLblHeight = aNormalLblHeight*reasonScr;
		newaNormalLblLeft = screenPosition.x - newaNormalLblWidth/2;
		// The arrow is centered horizontally on the point, with its bottom edge 10 scaled pixels
		// above it.
		newaNormalLblTop = screenPosition.y - (newaNormalLblHeight + 10*reasonScr);
		aNormalRect = new Rect (newaNormalLblLeft, newaNormalLblTop, newaNormalLblWidth, newaNormalLblHeight);
	}
	
	void OnGUI () {
		if (!initializedVars) {
			return;
		}
		
		// A depth below 2 means the point is close to or behind the camera, and only the back
		// arrow is shown.
		if (screenPosition.z >= 2) {
			if (screenPosition.x >= 0 && screenPosition.x <= mainCamera.pixelWidth) {
				if (screenPosition.y >= 0 && screenPosition.y <= mainCamera.pixelHeight) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aNormalRect, arrowNormal, ScaleMode.StretchToFill);
				} else if (screenPosition.y > mainCamera.pixelHeight) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aUpDownLblRectDown, arrowDown, ScaleMode.StretchToFill);
				} else if (screenPosition.y < 0) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aUpDownLblRectUp, arrowUp, ScaleMode.StretchToFill);
				}
			} else if (screenPosition.x < 0) {
				if (screenPosition.y >= 0 && screenPosition.y <= mainCamera.pixelHeight) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectLeft, arrowLeft, ScaleMode.StretchToFill);
				} else if (screenPosition.y > mainCamera.pixelHeight) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectLeft, arrowLeft, ScaleMode.StretchToFill);
				} else if (screenPosition.y < 0) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectLeft, arrowLeft, ScaleMode.StretchToFill);
				}
			} 
			// This is a separate if rather than an else-if, but x cannot be both below 0 and above
			// pixelWidth, and its y tests are disjoint, so at most one arrow is drawn.
			if (screenPosition.x > mainCamera.pixelWidth) {
				if (screenPosition.y >= 0 && screenPosition.y <= mainCamera.pixelHeight) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectRight, arrowRight, ScaleMode.StretchToFill);
				} if (screenPosition.y > mainCamera.pixelHeight) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectRight, arrowRight, ScaleMode.StretchToFill);
				} if (screenPosition.y < 0) {
					GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture(aLeftRightLblRectRight, arrowRight, ScaleMode.StretchToFill);
				}
			}
		} else if (screenPosition.z < 2) {
			GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
			GUI.depth = 100;
			GUI.DrawTexture(aBackLblRect, arrowBack, ScaleMode.StretchToFill);
		}
	}
	
	
	/// <summary>
	/// Same 0.5 s fade cycle as the panel labels, gated on this.enabled. The coroutine outlives
	/// disabling the component: it leaves its inner loop when the current fade ends and rechecks
	/// every 2 s.
	/// </summary>
	IEnumerator Blink () {
		float TIME = 0.5f;
		while (true) {
			while (this.enabled) {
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
