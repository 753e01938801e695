/*
 * Plays a three-image closing sequence over a black background, fitted to the camera, and then
 * loads the main_menu_3D scene. Start launches CinematicControl, which advances through
 * images[0..2] on Space, keypad Enter or a left click. Start also launches MakeNextPressedFalse,
 * which drops presses that go unused for half a second. Transitions fade a black overlay whose
 * opacity is the shared alpha field, written by the fade coroutines and read by OnGUI. Escape
 * jumps straight to the menu.
 */
using UnityEngine;
using System.Collections;

	public class Cinematic_Final : MonoBehaviour {
	
				public Texture blackBkgr ;

				public Texture currentImage ;

				public Texture[] images ;
	
				private Camera mainCamera;

				/// <summary>
				/// Opacity of the black overlay drawn over the image: 0 shows the image and 1 hides
				/// it.
				/// </summary>
				private float alpha = 0.0f;

				private float timeToFade = 0.5f;


				private float screenWidth, screenHeight, bkgrWidth, bkgrHeight;

				private float screenAspect, bkgrAspect;

				private float newbkgrWidth, newbkgrHeight;

				private float 	newTopReference
								, newLeftReference
								, newWidthReference
								, newHeightReference;
	
	
	
			bool nextPressed ;
	
			bool canShowGUI ;

	
	void Start ()	
	{
			// WaitForSeconds and Time.deltaTime both scale with timeScale, so the waits and fades
			// below depend on it being 1.
			Time.timeScale = 1.0f ;
	
				mainCamera = Camera.mainCamera;
		
		
					
				// StartCoroutine runs CinematicControl up to its first yield at once, so
				// currentImage is images[0] before the first Update measures it.
				StartCoroutine(CinematicControl());

		
				StartCoroutine(MakeNextPressedFalse());

		
				canShowGUI = true ;
	}	


	void Update () 
	{
		CheckCinematicSize ();

		CheckNextorScape () ;
	}
	


	void CheckCinematicSize ()
	{


				screenWidth = mainCamera.pixelWidth ;
				screenHeight = mainCamera.pixelHeight ;
				screenAspect = screenWidth / screenHeight ;

				bkgrWidth = currentImage.width;
				bkgrHeight = currentImage.height;
				bkgrAspect = bkgrWidth / bkgrHeight;

		
				// Fits the whole image inside the camera while keeping its aspect ratio. For
				// example, a 1024x768 image on a 1280x720 screen is not wider than the screen, so
				// its height becomes 720, its width 960 and its left offset (1280 - 960) / 2 =
				// 160.
				if(screenAspect < bkgrAspect)
				{
						newbkgrWidth = screenWidth ;
						newbkgrHeight = newbkgrWidth*bkgrHeight/bkgrWidth ;
				}
				else
				{
					
						newbkgrHeight = screenHeight ;
						newbkgrWidth = newbkgrHeight*bkgrWidth/bkgrHeight ;
				}

		newLeftReference = (screenWidth - newbkgrWidth)/2.0f  ;

		newTopReference = (screenHeight - newbkgrHeight)/2.0f ;
		newWidthReference = newbkgrWidth ;
		newHeightReference = newbkgrHeight ;
	}



	void CheckNextorScape ()
				{
						if( (Input.GetKeyDown(KeyCode.Space)) || (Input.GetKeyDown(KeyCode.KeypadEnter)) || Input.GetMouseButtonDown(0) )
						{			
							nextPressed = true ;	
						}


						if( Input.GetKeyDown(KeyCode.Escape) )
						{			
							LoadloadLevel() ;	
						}
		}

	
	void OnGUI ()
	{
		if(!canShowGUI)
			{
				return ;
			}

	#region MARCO DE IMAGENES 
	
			Rect Marco = new Rect(0.0f, 0.0f, mainCamera.pixelWidth, mainCamera.pixelHeight);				
			GUI.DrawTexture(Marco, blackBkgr, ScaleMode.StretchToFill);

	#endregion
		
	#region IMAGEN Y FADES
			Rect ImageRect = new Rect(newLeftReference, newTopReference, newWidthReference, newHeightReference);	

			GUI.DrawTexture(ImageRect, currentImage, ScaleMode.StretchToFill);
	

			#region FADES
	
			
				// Alpha is set after the image is drawn, so it affects only the overlay that
				// follows.
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);


			// MARCO DE IMAGENES FADE

				Rect alphaRect = new Rect(0.0f, 0.0f, mainCamera.pixelWidth, mainCamera.pixelHeight);				
				GUI.DrawTexture(alphaRect, blackBkgr, ScaleMode.StretchToFill);

			#endregion
		
		#endregion
	}


	IEnumerator FadeIn()
	{
		float deltaTime = timeToFade;

		// Counts down from timeToFade, so the Lerp factor goes from 1 to 0 and alpha rises from 0
		// toward 1, turning the overlay opaque.
		while(deltaTime > 0.0f)
		{
			deltaTime -= Time.deltaTime;
			alpha = Mathf.Lerp(1.0f, 0.0f, deltaTime / timeToFade);
			yield return 0;
		}

		alpha = 1.0f;
	}


	IEnumerator FadeOut()
	{
		float deltaTime = timeToFade;

		// Mirror of FadeIn: alpha falls from 1 to 0 over timeToFade, revealing the image.
		while(deltaTime > 0.0f)
		{
			deltaTime -= Time.deltaTime;
			alpha = Mathf.Lerp(0.0f, 1.0f, deltaTime / timeToFade);	
			yield return 0;
		}

		alpha = 0.0f;
	}

	
	
	
	IEnumerator CinematicControl()
	{
		currentImage = images[0];
		canShowGUI = true ;

		while(!nextPressed)
		{
			yield return 0;
		}

			
			StartCoroutine( FadeOut());

			nextPressed = false ;

			StartCoroutine( FadeIn());

			// Waits one fade length so the overlay has darkened before currentImage changes.
			yield return new WaitForSeconds(timeToFade);
		
		currentImage = images[1];

		
			StartCoroutine( FadeOut());
	
		while(!nextPressed)
		{
			yield return 0;
		}

			nextPressed = false ;

			StartCoroutine( FadeIn());

			yield return new WaitForSeconds(timeToFade);
		
		currentImage = images[2];
	
		
			StartCoroutine( FadeOut());

		while(!nextPressed)
		{
			yield return 0;
		}

			nextPressed = false ;

			StartCoroutine( FadeIn());

			yield return new WaitForSeconds(timeToFade);

		yield return new WaitForSeconds(2);


		LoadloadLevel();

	}

	
	IEnumerator MakeNextPressedFalse()
	{
		while(true)
		{
			if(nextPressed)
			{
				// A press not consumed within 0.5 seconds is cleared, so it cannot advance a later
				// image.
				yield return new WaitForSeconds(0.5f);

				nextPressed = false ;	
			}

			yield return 0;
		}
		
	}

	
	
	void LoadloadLevel()
	{

			Application.LoadLevel("main_menu_3D");

	}
	

}
