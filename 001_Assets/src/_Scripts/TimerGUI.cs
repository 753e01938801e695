/*
 * Shows a running level timer as white text over a black copy shifted one pixel up and left, which
 * acts as a shadow. The TimerLevel coroutine, started in Start, advances a set of digit counters
 * once per second and rebuilds timeToShow, which OnGUI draws. Update keeps the shadow font equal
 * to the main font and changes the agency font when the screen height changes. Setting reset from
 * outside zeroes the counters on the coroutine's next tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Needed for lists

public partial class TimerGUI : MonoBehaviour {
	private float left = PanelRightGUI.panelRight + 70;
	private float top = PanelRightGUI.panelTop + 14;
	private float width = 100;
	private float height = 1;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private Rect lblRect;
	
	// LabelTime:
	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle labelStyle_alt = new GUIStyle();
	public bool reset = false;
	
	// ###########
	// Change Fonts by Resolution
	private AllFontsToGame allFontsToGame;
	private bool screenChanged = false;
	private float lastScreenSize = 0;
    private float screenHeight;
    
    private int fontSizeIncr = 9;
    
    private Camera mainCamera;
	private float reasonScr;

	
	private string timeToShow = "00:00";

	// Start
	void Start() {
		
		
		// Label
		// ###########
    	allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof (AllFontsToGame)) as AllFontsToGame;
    	
    	// ###########
		// LabelStyle
		
        labelStyle.border.bottom = 5;
        labelStyle.border.top = 5;
        labelStyle.border.left = 5;
        labelStyle.border.right = 5;
        labelStyle.wordWrap = true;
        // Overflow clipping lets the text draw past the label rect's edges.
        labelStyle.clipping = TextClipping.Overflow;
        labelStyle.normal.textColor = Color.white;
   		labelStyle.alignment = TextAnchor.UpperLeft;
   		
   		// LabelStyle_alt
		
        labelStyle_alt.border.bottom = 5;
        labelStyle_alt.border.top = 5;
        labelStyle_alt.border.left = 5;
        labelStyle_alt.border.right = 5;
        labelStyle_alt.wordWrap = true;
        labelStyle_alt.clipping = TextClipping.Overflow;
        labelStyle_alt.normal.textColor = Color.black;
   		labelStyle_alt.alignment = TextAnchor.UpperLeft;
		
   		mainCamera = Camera.mainCamera;
   		
		StartCoroutine (TimerLevel());
		
	}
	
	void Update () {
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		// Copying the font every frame keeps the shadow the same size as the main text after
		// ChangeFonts swaps it.
		labelStyle_alt.font = labelStyle.font;
		
		screenHeight = mainCamera.pixelHeight;
	   	UpdateOnScreenChanged();
	   	ChangeFonts();
	}
	
	void OnGUI () {
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// set the depth
		GUI.depth = 0;
		
		// The shadow is drawn first, so the white label drawn next covers it except at the
		// one-pixel offset.
		Rect lblRect_alt = new Rect(lblRect.xMin-1, lblRect.yMin-1, lblRect.width, lblRect.height);
		
		GUI.Label (lblRect_alt, timeToShow, labelStyle_alt);
		GUI.Label (lblRect, timeToShow, labelStyle);
    }
      
    /// <summary>
    /// Only acts when pixelHeight changes from the previous frame. A height of 768 picks agency[12
    /// + 9] = agency[21]. Below 480 no band matches and the font is left as it was.
    /// </summary>
    void ChangeFonts() {
		// Change Fonts default
		if(mainCamera.pixelHeight == lastScreenSize) {
			screenChanged = false;
		}
		else {
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		
		if(screenChanged == false) {
			return;
		}
		
		if (screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.agency[4+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[4+fontSizeIncr];
		}
		else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.agency[5+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[5+fontSizeIncr];
		}
		else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.agency[6+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[6+fontSizeIncr];
		}
		else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.agency[9+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[9+fontSizeIncr];
		}
		else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.agency[12+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[12+fontSizeIncr];
		}
		else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.agency[12+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[12+fontSizeIncr];
		}
		else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.agency[14+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[14+fontSizeIncr];
		}
		else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.agency[15+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[15+fontSizeIncr];
		}
		else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.agency[15+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[15+fontSizeIncr];
		}
		else if(screenHeight >= 1024 && labelStyle.font != allFontsToGame.agency[16+fontSizeIncr]) {
			labelStyle.font = allFontsToGame.agency[16+fontSizeIncr];
		}
	}
      
    /// <summary>
    /// Each tick adds 1 to centesimas. Ten ticks carry into secs_u, six secs_u carry into secs_d,
    /// and ten secs_d carry into mins_u. After 75 ticks the counters are 0, 1, 1, 5, so the display
    /// reads "01:15"; after 600 ticks it reads "10:00".
    /// </summary>
    IEnumerator TimerLevel() {
    	int centesimas = 0;

		int secs_d = 0;
		int secs_u = 0;
		int mins_u = 0;

		while(true) {
			// WaitForSeconds uses scaled game time, so a paused or slowed game slows the timer
			// too.
			yield return new WaitForSeconds(1);

			centesimas++;
			
			if(centesimas == 10) {
				centesimas = 0;
				secs_u += 1;
			}
			if (secs_u == 6) {
				secs_u = 0;
				secs_d += 1;
			}
			if (secs_d == 10) {
				secs_d = 0;
				mins_u += 1;
			}
			if (mins_u == 99 && secs_d == 9 && secs_u == 9 && centesimas == 9) {
				centesimas = 0;
				secs_u = 0;
				secs_d = 0;
				mins_u = 0;
			}
			
			timeToShow = "" + mins_u + "" + secs_d + ":" + secs_u + "" + centesimas + "";
			
			// Reset is checked after the text is built, so the old time stays on screen until the
			// next tick, which shows "00:01".
			if(reset == true) {
				centesimas = 0;
				secs_u = 0;
				secs_d = 0;
				mins_u = 0;
				reset = false;
			}
		}
    
    }


}
