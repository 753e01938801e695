/*
 * Plays the startup logo sequence and then loads the "main_menu_3D" scene. CinematicControl runs
 * the steps in order: a white page with two logos, then a black page with two more. Each page
 * stays until a skip input or a timeout, with fades between pages. OnGUI draws the current page
 * and then a full-screen black overlay whose alpha the fade coroutines animate. Update sets
 * nextPressed, MakeNextPressedFalse clears it, and TimePassed sets timePassed.
 */
using UnityEngine;
using System.Collections;
 
public partial class Cinematic_Logos : MonoBehaviour {

	public Texture2D blackBkgr;
	public Texture2D whiteBkgr;
	public Texture2D logo1;
	public Texture2D logo2;
	public Texture2D logo3a;
	public Texture2D logo3b;
	
	private GUIStyle logo1_guiStyle = new GUIStyle();
	private GUIStyle logo2_guiStyle = new GUIStyle();
	private GUIStyle logo3a_guiStyle = new GUIStyle();
	private GUIStyle logo3b_guiStyle = new GUIStyle();
	
	private float logo1_Aspect = 0.7f;
	private float logo2_Aspect = 0.7f;
	private float logo3a_Aspect = 0.7f;
	private float logo3b_Aspect = 0.7f;
	
	private int showLogos = 0;
	private float newlogo1_Aspect;
	private float newlogo2_Aspect;
	private float newlogo3a_Aspect;
	private float newlogo3b_Aspect;
	private Rect logo1R;
	private Rect logo2R;
	private Rect logo3aR;
	private Rect logo3bR;
	private float logo3aLeft;
	private float logo3bLeft;
	
	private Camera mainCamera;
	
	private bool nextPressed;
	private bool timePassed;
	/// <summary>
	/// Alpha of the black overlay. A value of 1 hides the page completely, so the scene starts
	/// black.
	/// </summary>
	private float alpha = 1.0f;
	private float timeToFade = 0.5f;
	
	private RectOffset rectOffset_Border = new RectOffset();
	
	private bool canShowGUI;
	private bool canSkip;
	
	// Use this for initialization
	void Start () {
		
		logo1_guiStyle.normal.background = logo1;
		logo2_guiStyle.normal.background = logo2;
		logo3a_guiStyle.normal.background = logo3a;
		logo3b_guiStyle.normal.background = logo3b;
		
		rectOffset_Border.left = 1;
		rectOffset_Border.right = 1;
		rectOffset_Border.top = 1;
		rectOffset_Border.bottom = 1;
		
		logo1_guiStyle.border = rectOffset_Border;
		logo2_guiStyle.border = rectOffset_Border;
		logo3a_guiStyle.border = rectOffset_Border;
		logo3b_guiStyle.border = rectOffset_Border;
		
		mainCamera = Camera.mainCamera;
		StartCoroutine(CinematicControl());
		StartCoroutine(MakeNextPressedFalse());
		canShowGUI = true;
	}
	
	// Update is called once per frame
	void Update () {
	    CheckNextorScape();
		UpdateOnScreenChanged();
		
	}
	
	void CheckNextorScape() {
	    if (!canSkip) 
            return;
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
			nextPressed  = true;
	}
	
	void OnGUI() {
		if (!canShowGUI)
			return;
		if (showLogos ==1) {
			Rect bkgrR = new Rect(0, 0, mainCamera.pixelWidth , mainCamera.pixelHeight);
			
			GUI.DrawTexture(bkgrR, whiteBkgr, ScaleMode.StretchToFill);
			GUI.Label(logo1R, "", logo1_guiStyle);
			GUI.Label(logo2R, "", logo2_guiStyle);
		}
		
		if (showLogos ==2) {
			Rect bkgrR = new Rect(0, 0, mainCamera.pixelWidth , mainCamera.pixelHeight);
			
			GUI.DrawTexture(bkgrR, blackBkgr, ScaleMode.StretchToFill);
			GUI.Label(logo3aR, "", logo3a_guiStyle);
			GUI.Label(logo3bR, "", logo3b_guiStyle);
		}
		
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		Rect r = new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight);
		// The overlay is drawn after the logos so that it covers them at the current alpha.
		GUI.DrawTexture(r,blackBkgr, ScaleMode.StretchToFill);
	 
	}
	
	//
	// Subrutines
	//
	
	IEnumerator FadeIn() {
		float t = timeToFade;
		while (t > 0.0f) {
			t -= Time.deltaTime;
			alpha = Mathf.Lerp(1.0f, 0.0f, t / timeToFade);
			yield return 0;
		}
		alpha = 1.0f;
	}
	
	/// <summary>
	/// The mirror of FadeIn: alpha falls from 1 to 0, which reveals the page, and the fade ends
	/// fully clear.
	/// </summary>
	IEnumerator FadeOut() {
		float t = timeToFade;
		while (t > 0.0f) {
			t -= Time.deltaTime;
			alpha = Mathf.Lerp(0.0f, 1.0f, t / timeToFade);
			yield return 0;
		}
		alpha = 0.0f;
	}

	IEnumerator CinematicControl() {
	
		StartCoroutine(FadeOut());
		showLogos = 1;
		canShowGUI = true;
		// canSkip is set only after this first second, so any input before then is ignored by
		// CheckNextorScape.
		yield return new WaitForSeconds(1.0f);
		
		//logo2
		canSkip = true;
        StartCoroutine(TimePassed());
        
		nextPressed=false;
		while (!nextPressed && !timePassed)
			yield return 0;
		StartCoroutine(FadeOut());
		

		nextPressed= false;

		StartCoroutine(FadeIn());
		// Waiting timeToFade lets the overlay reach black before the page is switched underneath
		// it.
		yield return new WaitForSeconds(timeToFade);
		//logo3
		showLogos = 2;
	    
		StartCoroutine(FadeOut());
		// Restarting TimePassed resets timePassed to false, so the second page gets its own
		// timeout.
		StartCoroutine(TimePassed());
		
		nextPressed=false;
		while (!nextPressed && !timePassed)
			yield return 0;

		nextPressed= false;


		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(timeToFade);
		
		LoadloadLevel();
	
	}

	/// <summary>
	/// Clears nextPressed about 0.1 s after it is set, so a press the sequence has not consumed
	/// does not carry into a later wait.
	/// </summary>
	IEnumerator MakeNextPressedFalse() {
		while (true) {
			if (nextPressed) {
				yield return new WaitForSeconds(0.1f);
				nextPressed = false;
			}
			yield return 0;
		}
	}
	
	/// <summary>
	/// The loop runs 200 waits of at least 0.01 s each, and each wait lasts at least one frame. At
	/// 60 fps this is about 3.3 s rather than 2 s. A skip key seen during the loop ends it without
	/// setting timePassed, leaving the skip to nextPressed.
	/// </summary>
	IEnumerator TimePassed() {
	    int timetoWaint = 200;
		timePassed = false;
		bool skipped = false;
		for ( int i = 0; i < timetoWaint; i ++) {
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape)) {
				skipped = true;
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
		if (!skipped)
			timePassed = true;
	}


	void LoadloadLevel () {

		// Shows the cursor again before the menu scene loads.
		Screen.showCursor = true;

		Application.LoadLevel("main_menu_3D");
		
	}
	
}
