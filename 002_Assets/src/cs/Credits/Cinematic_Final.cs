/*
 * Plays a three-image closing sequence over a black background and loads the main_menu_3D scene at
 * the end, or at once on Escape. Space, keypad Enter or a left click sets nextPressed in Update.
 * CinematicControl waits on that flag and clears it, and MakeNextPressedFalse clears any press 0.5
 * s after it appears. Between images, a full-screen black veil's alpha is animated so the swap
 * happens while the screen is covered.
 */
using UnityEngine;
using System.Collections;

public class Cinematic_Final : MonoBehaviour {
	
	
	public Texture blackBkgr;
	public Texture currentImage;
	public Texture[] images;

	private Camera mainCamera;
	private float alpha;
	private float timeToFade = 0.5f;
	
	private float screenWidth;
	private float screenHeight;
	private float bkgrWidth;
	private float bkgrHeight;
	private float screenAspect;
	private float bkgrAspect;
	
	private float newbkgrWidth;
	private float newbkgrHeight;
	private float newTopReference;
	private float newLeftReference;
	private float newWidthReference;
	private float newHeightReference;
	
	private bool nextPressed;
	
	private bool canShowGUI;
	
	void  Start() {
		// WaitForSeconds and Time.deltaTime follow the time scale, so setting it to 1 keeps the
		// fades and waits running even if an earlier scene paused time.
		Time.timeScale = 1;
		mainCamera = Camera.mainCamera;
		StartCoroutine(CinematicControl());
		StartCoroutine(MakeNextPressedFalse());
		canShowGUI = true;
	}
	
	void  Update() {
		CheckCinematicSize();
		CheckNextorScape();
	}
	
	/// <summary>
	/// Fits the whole image inside the camera while keeping its proportions. For a 1920 by 1080
	/// camera and a 1024 by 768 image, the screen is relatively wider, so height becomes 1080,
	/// width 1080 × 1024 / 768 = 1440, left 240 and top 0.
	/// </summary>
	void  CheckCinematicSize() {
		screenWidth = mainCamera.pixelWidth;
		screenHeight = mainCamera.pixelHeight;
		screenAspect = screenWidth / screenHeight;
		bkgrWidth = currentImage.width;
		bkgrHeight = currentImage.height;
		
		bkgrAspect = bkgrWidth / bkgrHeight;
		
		if(screenAspect < bkgrAspect) {
			newbkgrWidth = screenWidth;
			newbkgrHeight = (newbkgrWidth*bkgrHeight)/bkgrWidth;
		}
		else {
			newbkgrHeight = screenHeight;
			newbkgrWidth = (newbkgrHeight*bkgrWidth)/bkgrHeight;
		}
		
		newLeftReference = (screenWidth - newbkgrWidth) / 2;
		newTopReference = (screenHeight - newbkgrHeight) /2;
		newWidthReference = newbkgrWidth;
		newHeightReference = newbkgrHeight;
	}
	
	void  CheckNextorScape() {
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetMouseButtonDown(0)) nextPressed = true;
		if(Input.GetKeyDown(KeyCode.Escape)) LoadloadLevel();
	}
	
	void  OnGUI() {
		
		if(!canShowGUI) return;
		
		// fondo general
		GUI.DrawTexture(new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight), blackBkgr, ScaleMode.StretchToFill);
		
		// Imagenes
		GUI.DrawTexture(new Rect(newLeftReference, newTopReference, newWidthReference, newHeightReference), currentImage, ScaleMode.StretchToFill);
		
		// Velo negro
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight), blackBkgr, ScaleMode.StretchToFill);
	}
	
	/// <summary>
	/// Raises the veil alpha from 0 toward 1 over timeToFade, then pins it at 1 so the screen ends
	/// fully black.
	/// </summary>
	private IEnumerator FadeIn() {
	    float originalTime = timeToFade;
	    float time = originalTime;
	    while (time > 0) {
	        time -= Time.deltaTime;
	        alpha = Mathf.Lerp (1, 0, time / originalTime);
	        yield return 0;
	    }
	    alpha = 1;
	}
	
	/// <summary>
	/// Lowers the veil alpha from 1 toward 0 over timeToFade and leaves it at 0, uncovering the
	/// current image.
	/// </summary>
	private IEnumerator FadeOut() {
	    float originalTime = timeToFade;
	    float time = originalTime;
	    while (time > 0) {
	        time -= Time.deltaTime;
	        alpha = Mathf.Lerp (0, 1, time / originalTime);
	        yield return 0;
	    }
	    alpha = 0;
	}
	
	/// <summary>
	/// Needs at least three images. Each step waits for a press, darkens the veil, waits timeToFade
	/// while covered, swaps the image and clears the veil. After the third press, it holds black
	/// for 2 more seconds before loading the menu.
	/// </summary>
	private IEnumerator CinematicControl() {
		
		currentImage = images[0];
		canShowGUI = true;
		
		while(!nextPressed) {
			yield return 0;
		}
		StartCoroutine(FadeOut());
		nextPressed = false;
		
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(timeToFade);
		currentImage = images[1];
		StartCoroutine(FadeOut());
		
		while(!nextPressed) {
			yield return 0;
		}
		nextPressed = false;
		
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(timeToFade);
		currentImage = images[2];
		StartCoroutine(FadeOut());
		
		
		

		while(!nextPressed) {
			yield return 0;
		}
		nextPressed = false;
		
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(timeToFade);
		yield return new WaitForSeconds(2f);
		LoadloadLevel();

	}
	
	/// <summary>
	/// A press that arrives while nothing waits on it is discarded half a second later, so it is
	/// not held over for a later wait.
	/// </summary>
	private IEnumerator MakeNextPressedFalse() {
		while(true) {
			if(nextPressed) {
				yield return new WaitForSeconds(0.5f);
				nextPressed = false;
			}
			yield return 0;
		}
	}
	
	private void LoadloadLevel() {
		Application.LoadLevel("main_menu_3D");
	}
	
	
}
