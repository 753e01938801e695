/*
 * Draws a fixed text label twice on each GUI pass, first in black and then in white one pixel
 * right and down, with its x position scaled by camera height over GUIBaseResolution.HEIGHT.
 * Update refreshes that scale every frame and calls ChangeFonts, which picks an arial font by
 * height band only when the camera height has changed since the last frame. Start must run first
 * to fetch the camera and the AllFontsToGame component on the AllFonts object.
 */
using UnityEngine;

public class WaterMark : MonoBehaviour {

	private string mark = "- VERSIÓN BETA PARA TESTEO -";
	private GUIStyle labelStyle = new GUIStyle(); 
	private GUIStyle labelStyleA = new GUIStyle(); 
	private Camera			mainCamera;
	private float 			reasonScr;
	/// <summary>
	/// Offset added to each band's arial index, so a 768-pixel screen uses arial[16].
	/// </summary>
	private int 			increaseFont = 10;

	// Sistema de cambio de fuentes //
		bool 		screenChanged;
	/// <summary>
	/// Starts at 0, so the first frame counts as a screen change.
	/// </summary>
	float 		lastScreenSize;

	float screenHeight;
	
		private AllFontsToGame  allFontsToGame;
	private Font 			currentFont;

	
	void  Start (){
		mainCamera = Camera.mainCamera;
		allFontsToGame 	= GameObject.Find ("AllFonts").GetComponent (typeof(AllFontsToGame)) as AllFontsToGame;
		
		labelStyle.clipping = 0;
		labelStyle.normal.textColor = Color.black;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		labelStyleA.clipping = 0;
		labelStyleA.normal.textColor = Color.white;
		labelStyleA.alignment = TextAnchor.UpperLeft;
	}
	
	void  Update ()
	{ 
		reasonScr 	= 	(mainCamera.pixelHeight / GUIBaseResolution.HEIGHT);
		
		screenHeight 	= mainCamera.pixelHeight;


		
		ChangeFonts ();
	}
	
	void  OnGUI (){
		GUI.depth = -100;
		// Only x scales: a ratio of 2 places the label at 400, while y stays at 50.
		Rect  markArea=new Rect(200 * reasonScr,50,0,0);
		GUI.Label(markArea,mark,labelStyle);
		// Drawn after the black copy, so the white text sits on top and the black shows as an
		// edge.
		Rect  markArea1=new Rect(200 * reasonScr + 1,51,0,0);
		GUI.Label(markArea1,mark,labelStyleA);
	}
	
	
	void ChangeFonts(){
		if (mainCamera.pixelHeight == lastScreenSize)
		    screenChanged = false;
		else
			screenChanged = true;
		
		// Stored before the early return so that the next frame compares against this height.
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged)
			return;
		
		// The bands skip index 4 and send both the 864 and 900 bands to index 8. Below 480 no
		// branch matches, so currentFont keeps its last value.
		if (screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
		    currentFont = allFontsToGame.arial[1 + increaseFont];
		else if (screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
		    currentFont = allFontsToGame.arial[2 + increaseFont];
		else if (screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
		    currentFont = allFontsToGame.arial[3 + increaseFont];
		else if (screenHeight >= 720 && screenHeight < 768 &&labelStyle.font != allFontsToGame.arial[5])
		    currentFont = allFontsToGame.arial[5 + increaseFont];
		else if (screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
		    currentFont = allFontsToGame.arial[6 + increaseFont];
		else if (screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
		   	currentFont = allFontsToGame.arial[7 + increaseFont];
		else if (screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
		   	currentFont = allFontsToGame.arial[8 + increaseFont];
		else if (screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
		   	currentFont = allFontsToGame.arial[8 + increaseFont];
		else if (screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
		   	currentFont = allFontsToGame.arial[9 + increaseFont];
		else if (screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
		   	currentFont = allFontsToGame.arial[10 + increaseFont];
		
		// Both styles get the same font so that the two copies line up.
		labelStyle.font = currentFont;
		labelStyleA.font = currentFont;
	}
}
