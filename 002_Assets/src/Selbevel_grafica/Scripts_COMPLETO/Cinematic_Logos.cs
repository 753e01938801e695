/*
 * Plays the intro logo sequence and then loads the main_menu_3D scene. Start builds the logo
 * styles and starts two coroutines. CinematicControl shows two logo screens in turn, each ending
 * on a skip input or when TimePassed runs out. MakeNextPressedFalse clears the skip flag 0.1 s
 * after it is set. OnGUI draws the current screen and then a full-screen black overlay whose alpha
 * the fade coroutines animate, while Update reads input and rebuilds the logo rectangles from the
 * camera size.
 */
using UnityEngine;
using System.Collections;

/*CINEMATOGRAFICA CONTROLATORA-----------------------------
*Todo sobre los logos, este script esta agregado a la camara principal
--------------------------------------------------------*/

public class Cinematic_Logos : MonoBehaviour {
	
	/*TEXTURAS title1-------------------------*/
	public Texture2D blackBkgr;
	/// <summary>
	/// White fills the screen behind the first logo pair; the black texture fills behind the second
	/// pair and also serves as the fade overlay.
	/// </summary>
	public Texture2D whiteBkgr;
	
	public Texture2D logo1;
	public Texture2D logo2;
	
	/*TEXTURAS title2-------------------------*/
	public Texture2D logo3a;
	public Texture2D logo3b;
	
	/*ESTILOS-----------------------------------*/
	private GUIStyle logo1_guiStyle = new GUIStyle();
	private GUIStyle logo2_guiStyle = new GUIStyle();
	
	private GUIStyle logo3a_guiStyle = new GUIStyle();
	private GUIStyle logo3b_guiStyle = new GUIStyle();
	//---------------------------------------------
	
	private int showLogos = 0;
	//---------------------------------------------
	private float logo1_Aspect = 0.7f;
	private float logo2_Aspect = 0.7f;
	
	private float logo3a_Aspect = 0.7f;
	private float logo3b_Aspect = 0.7f;
	//---------------------------------------------
	private float newlogo1_Aspect;
	private float newlogo2_Aspect;
	
	private float newlogo3a_Aspect;
	private float newlogo3b_Aspect;
	//---------------------------------------------
	private Rect logo1R;
	private Rect logo2R;
	
	private Rect logo3aR;
	private Rect logo3bR;
	
	private float logo3aLeft;
	private float logo3bLeft;
	//---------------------------------------------
	private Camera mainCamera;
	
	//---------------------------------------------
	private bool nextPressed;
	private bool timePassed;
	private bool canShowGUI;
	private bool canSkip;
	//---------------------------------------------
	private GameObject introSound;
	//---------------------------------------------
	private float alpha = 1.0f;
	/// <summary>
	/// Alpha of the black overlay is 1 when fully opaque; starting at 1 keeps the screen black
	/// until the first fade. timeToFade is the length of each fade in seconds.
	/// </summary>
	float timeToFade = 0.5f;
	
	private RectOffset rectOffset_Border = new RectOffset();
	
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
		
		introSound = GameObject.Find("Intro_Sound");
		
		mainCamera = Camera.mainCamera;
		
		StartCoroutine( CinematicControl() );
		StartCoroutine( MakeNextPressedFalse() );
		
		canShowGUI = true;
	}
	
	void Update () {
		CheckNextorScape();
		UpdateOnScreenChanged();
	}
	
	void UpdateOnScreenChanged () {
		// Scale is 0.7 times the camera width over the base height: if the width is twice
		// GUIBaseResolution.HEIGHT, the factor is 1.4 and a 200 by 100 logo becomes 280 by 140.
		newlogo1_Aspect = (logo1_Aspect*mainCamera.pixelWidth)/GUIBaseResolution.HEIGHT;
		newlogo3a_Aspect = (logo3a_Aspect*mainCamera.pixelWidth)/GUIBaseResolution.HEIGHT;
		newlogo3b_Aspect = (logo3b_Aspect*mainCamera.pixelWidth)/GUIBaseResolution.HEIGHT;
		newlogo2_Aspect = (logo2_Aspect*mainCamera.pixelWidth)/GUIBaseResolution.HEIGHT;
		
		// Logos sit at 10% and 60% of the width (15% and 60% for the second pair) and are centered
		// vertically: with a 720-pixel view and a 140-pixel logo, y is 290.
		logo1R = new Rect(mainCamera.pixelWidth*0.1f, (mainCamera.pixelHeight - logo1.height*newlogo1_Aspect)/2, logo1.width*newlogo1_Aspect, logo1.height*newlogo1_Aspect);
		logo2R = new Rect(mainCamera.pixelWidth*0.6f, (mainCamera.pixelHeight - logo2.height*newlogo2_Aspect)/2, logo2.width*newlogo2_Aspect, logo2.height*newlogo2_Aspect);
		
		logo3aR = new Rect(mainCamera.pixelWidth*0.15f, (mainCamera.pixelHeight - logo3a.height*newlogo3a_Aspect)/2, logo3a.width*newlogo3a_Aspect, logo3a.height*newlogo3a_Aspect);
		logo3bR = new Rect(mainCamera.pixelWidth*0.6f, (mainCamera.pixelHeight - logo3b.height*newlogo3b_Aspect)/2, logo3b.width*newlogo3b_Aspect, logo3b.height*newlogo3b_Aspect);
	}
	
	void CheckNextorScape () {
		if (!canSkip) {
			return;
		}
		
		if ( (Input.GetKeyDown(KeyCode.Space)) || (Input.GetKeyDown(KeyCode.KeypadEnter)) || (Input.GetMouseButtonDown(0)) || (Input.GetKeyDown(KeyCode.Escape))) {		
			nextPressed = true;		
		}
	}
	
	//Para mostrar imagenes en el GUI*******************************
	void OnGUI () {
		if (!canShowGUI) {
			return;
		}
		
		if (showLogos == 1) {
			GUI.DrawTexture(new Rect(0,0,mainCamera.pixelWidth,mainCamera.pixelHeight), whiteBkgr);
			GUI.Label(logo1R, "", logo1_guiStyle);
			GUI.Label(logo2R, "", logo2_guiStyle);
		}
		
		if (showLogos == 2) {
			GUI.DrawTexture(new Rect(0,0,mainCamera.pixelWidth,mainCamera.pixelHeight), blackBkgr);
			GUI.Label(logo3aR, "", logo3a_guiStyle);
			GUI.Label(logo3bR, "", logo3b_guiStyle);
		}
		
		// The overlay is drawn last so it covers both logo screens at the current alpha.
		GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
		GUI.DrawTexture(new Rect(0,0,mainCamera.pixelWidth,mainCamera.pixelHeight), blackBkgr);
	}
	//------------------------------------------------------
	
	//FUNCION para fadeo de la textura blanca negra del gui
	//------------------------------------------------------
	IEnumerator FadeIn() {
		// time runs from timeToFade down to 0, so t goes from 1 to 0 and alpha rises from 0 to 1,
		// darkening the screen; with 0.25 s left, alpha is 0.5. Mathf.Lerp clamps t, so an
		// overshoot below 0 still gives 1.
		float originalTime = timeToFade;
        float time = originalTime;
        while (time > 0) {
            time -= Time.deltaTime;
			alpha = Mathf.Lerp(1.0f, 0.0f, (time/originalTime));
			yield return 0;
        }
		
		alpha = 1.0f;
	}

	IEnumerator FadeOut() {
		// Mirror of FadeIn: alpha falls from 1 to 0, revealing what OnGUI draws under the overlay,
		// and ends at exactly 0.
		float originalTime = timeToFade;
        float time = originalTime;
        while (time > 0) {
            time -= Time.deltaTime;
			alpha = Mathf.Lerp(0.0f, 1.0f, (time/originalTime));
			yield return 0;
        }
		
		alpha = 0.0f;
	}
	//------------------------------------------------------
	
	/*CONTROL de tiempos para los LOGOS y las opciones para saltarse esos logos--------*/
	IEnumerator CinematicControl () {
		
		introSound.audio.Play();
		
		StartCoroutine(FadeOut());
		
		//Mostrar logos1-----
		showLogos = 1;
		canShowGUI = true;
		yield return new WaitForSeconds(1.0f);
		
		canSkip = true;
		
		// Waits, polling once per frame, until a skip press or TimePassed's timeout.
		StartCoroutine(TimePassed());
		nextPressed = false;
		while ( (!nextPressed) && (!timePassed) ) {
			yield return 0;
		}		
		
		//FadeOut y FadeIn---
		StartCoroutine(FadeOut());
		nextPressed = false;
		StartCoroutine(FadeIn());
		// Waits one fade length before switching to the second screen.
		yield return new WaitForSeconds(timeToFade);
		
		//Mostrar logos2-----
		showLogos = 2;
		StartCoroutine(FadeOut());
		
		StartCoroutine(TimePassed());
		nextPressed = false;
		while ( (!nextPressed) && (!timePassed) ) {
			yield return 0;
		}
		
		//FadeOut y FadeIn---
		nextPressed = false;
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(timeToFade);
		
		LoadloadLevel();
	}
	
	//Una pequeña pausa para cuando se preciona el boton
	//permaneca el nextPressed en TRUE y no salte 2 logo
	IEnumerator MakeNextPressedFalse () {
		// Polls every frame; a press stays true for 0.1 s, long enough for CinematicControl's
		// per-frame loop to see it, and is then cleared so one press cannot end both screens.
		while (true) {
			if (nextPressed) {
				yield return new WaitForSeconds(0.1f);
				nextPressed = false;
			}
			yield return 0;
		}
	}
	
	IEnumerator TimePassed () {
		
		// 200 iterations of a 0.01 s wait; each wait spans at least one frame, so at 60 frames per
		// second the timeout is about 200 frames, roughly 3.3 s. A skip input ends the loop
		// without setting timePassed, leaving CinematicControl to react to nextPressed.
		int secs = 200;
		int count = 0;
		
		timePassed = false;
		
		bool whileBroken = false;
		
		while (count < secs) {
			if ( (Input.GetKeyDown(KeyCode.Space)) || (Input.GetKeyDown(KeyCode.KeypadEnter)) || (Input.GetMouseButtonDown(0)) || (Input.GetKeyDown(KeyCode.Escape))) {
				whileBroken = true;
				break;
			}
			yield return new WaitForSeconds(0.01f);
			count++;
		}
		
		if (!whileBroken) {
			timePassed = true;
		}
	}
	/*-------------------------------------------------------*/
	
	void LoadloadLevel ()  {
		
		Screen.showCursor = true;
		
		Application.LoadLevel("main_menu_3D");
	}
}
