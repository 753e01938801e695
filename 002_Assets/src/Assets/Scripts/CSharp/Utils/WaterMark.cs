/*
 * Draws a fixed watermark string near the top of the screen as two labels, a black one and a white
 * one offset by one pixel. The x position scales with the camera height. Update recomputes that
 * scale every frame. When the camera's pixel height changes, Update also picks an Arial size from
 * AllFontsToGame by height band. Start needs an object named AllFonts.
 */
using UnityEngine;

public class WaterMark : MonoBehaviour {

	Camera mainCamera;
	
	/// <summary>
	/// Camera height divided by GUIBaseResolution.HEIGHT; it scales only the x position, while y
	/// stays at 50 pixels.
	/// </summary>
	float reasonScr;
	
	bool screenChanged;
	float lastScreenSize;
	
	float screenHeight;

	string mark = "- VERSIÓN BETA PARA TESTEO -";
	
	GUIStyle labelStyle = new GUIStyle();
	GUIStyle labelStyleA = new GUIStyle();
	
	AllFontsToGame allFontsToGame;
	
	Font currentFont;
	
	/// <summary>
	/// Added to each band's index; for example, a height from 600 to 719 picks arial[13].
	/// </summary>
	int increaseFont = 10;
	
	
	void Start() {
		
		mainCamera = Camera.mainCamera;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
				
		 labelStyle.clipping = TextClipping.Overflow;
	     labelStyle.normal.textColor = Color.black;
	     labelStyle.alignment = TextAnchor.UpperLeft;
		
		 labelStyleA.clipping = TextClipping.Overflow;
	     labelStyleA.normal.textColor = Color.white;
	     labelStyleA.alignment = TextAnchor.UpperLeft;
		
		
	}
	
	void Update () {
	
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		screenHeight = mainCamera.pixelHeight;
		
		ChangeFonts();
		
		
	}
	
	void OnGUI() {
				
		// Lower depth draws on top, so -100 places the mark above GUI drawn at higher depths.
		GUI.depth = -100;
		
		// A zero-size rectangle with Overflow clipping lets the text run freely from the
		// rectangle's corner.
		GUI.Label( new Rect(200 * reasonScr, 50, 0, 0), mark, labelStyle);
		GUI.Label(new Rect((200 * reasonScr )+ 1, 51, 0, 0), mark, labelStyleA);
		
	}
	
	void ChangeFonts() {
		
		// lastScreenSize starts at 0, so the first frame with a visible camera counts as a change
		// and picks a font at once.
		if ( mainCamera.pixelHeight == lastScreenSize ) {
			
				screenChanged = false;
			
		} else {
			
				screenChanged = true;
			
		}
		
		lastScreenSize = mainCamera.pixelHeight;
		
		if ( !screenChanged )
			return;
		
		
		// Heights from 864 to 959 both map to index 8; heights below 480 match no band and leave
		// currentFont as it was, which is null before any match.
		if ( screenHeight >= 480 && screenHeight < 576 && ( labelStyle.font != allFontsToGame.arial[1] ) ) {
			currentFont = allFontsToGame.arial[1 +increaseFont];
		}
		else if ( screenHeight >= 576 && screenHeight < 600 && ( labelStyle.font != allFontsToGame.arial[2] ) ) {
			currentFont = allFontsToGame.arial[2 +increaseFont];
		}
		else if ( screenHeight >= 600 && screenHeight < 720 && ( labelStyle.font != allFontsToGame.arial[3] ) ) {
			currentFont = allFontsToGame.arial[3 +increaseFont];
		}
		else if ( screenHeight >= 720 && screenHeight < 768 && ( labelStyle.font != allFontsToGame.arial[5] ) ) {
			currentFont = allFontsToGame.arial[5 +increaseFont];
		}	
		else if ( screenHeight >= 768 && screenHeight < 800 && ( labelStyle.font != allFontsToGame.arial[6] ) ) {
			currentFont = allFontsToGame.arial[6 +increaseFont];
		}
		else if ( screenHeight >= 800 && screenHeight < 864 && ( labelStyle.font != allFontsToGame.arial[7] ) ) {
			currentFont = allFontsToGame.arial[7 +increaseFont];
		}
		else if ( screenHeight >= 864 && screenHeight < 900 && ( labelStyle.font != allFontsToGame.arial[8] ) ) {
			currentFont = allFontsToGame.arial[8 +increaseFont];
		}
		else if ( screenHeight >= 900 && screenHeight < 960 && ( labelStyle.font != allFontsToGame.arial[8] ) ) {
			currentFont = allFontsToGame.arial[8 +increaseFont];
		}
		else if ( screenHeight >= 960 && screenHeight < 1024 && ( labelStyle.font != allFontsToGame.arial[9] ) ) {
			currentFont = allFontsToGame.arial[9 +increaseFont];
		}
		else if ( screenHeight >= 1024 && ( labelStyle.font != allFontsToGame.arial[10] ) ) {
			currentFont = allFontsToGame.arial[10 +increaseFont];
		}		
	
		// Both styles get the same font, so the two copies stay aligned.
		labelStyle.font = currentFont;
		labelStyleA.font = currentFont;		
	}
}
