/*
 * Shows an elapsed mm:ss timer near the right panel as white text over a black copy offset one
 * pixel up and left. Start builds both label styles and starts a coroutine that advances the
 * digits each second. Update rescales the rect and padding to the camera height and switches to a
 * larger font when the pixel height changes. Setting the public reset flag restarts the count from
 * zero.
 */
using UnityEngine;
using System.Collections;

public class TimerGUI : MonoBehaviour {
	
	private float panelWidth = 100;
	/// <summary>
	/// A height of one base unit relies on Overflow clipping to let the text spill past the rect.
	/// </summary>
	private float panelHeight = 1;
	/// <summary>
	/// left is a margin measured from the right edge of the screen, not from the left.
	/// </summary>
	private float left = PanelRightGUI.panelRight + 70;
	private float top = PanelRightGUI.panelTop + 14;
	private float newLeft, newTop, newWidth, newHeight;
	private Rect lblRect;
	
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private float lastScreenSize;
	private float screenHeight;
	
	
	private Camera mainCamera;
	private float reasonScr;
	private string timeToShow = "00:00";
	public bool reset;
	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle labelStyle_alt = new GUIStyle();
	private int fontSizeIncr = 9;
	
	void Start () 
	{
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		labelStyle.border.bottom = 5;
		labelStyle.border.top = 5;
		labelStyle.border.left = 5;
		labelStyle.border.right = 5;
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		labelStyle_alt.border.bottom = 5;
		labelStyle_alt.border.top = 5;
		labelStyle_alt.border.left = 5;
		labelStyle_alt.border.right = 5;
		labelStyle_alt.wordWrap = true;
		labelStyle_alt.clipping = TextClipping.Overflow;
		labelStyle_alt.normal.textColor = Color.black;
		labelStyle_alt.alignment = TextAnchor.UpperLeft;
		
		mainCamera = Camera.mainCamera;
		StartCoroutine(TimerLevel());
	}
	
	void Update () {
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// The font is copied before ChangeFonts runs, so after a resize the shadow picks up the
		// new font one frame after the main label.
		labelStyle_alt.font = labelStyle.font;
		screenHeight = mainCamera.pixelHeight;
		UpdateOnScreenChanged();
		ChangeFonts();
	}
	
	void OnGUI()
	{
		if (!GUIProperties.ON_SCREEN) return;
		GUI.depth = 0;
		
		GUI.Label(new Rect(lblRect.xMin-1, lblRect.yMin-1, lblRect.width, lblRect.height), timeToShow, labelStyle_alt);
		GUI.Label(lblRect, timeToShow, labelStyle);
	}
	
	
	void UpdateOnScreenChanged()
	{
		newTop = top * reasonScr;
		newWidth = panelWidth * reasonScr;
		// The rect is right-anchored like PanelRightGUI: at scale 1 on a 1366-pixel camera, x =
		// 1366 - (95 + 100) = 1171.
		newLeft = mainCamera.pixelWidth - ((left * reasonScr) + newWidth);
		newHeight = panelHeight * reasonScr;
		
		// Padding is 5 base units rounded to whole pixels, so at scale 1.2 it becomes 6.
		labelStyle.padding.bottom = System.Convert.ToInt32(Mathf.Round(5 * reasonScr));
		labelStyle.padding.top = System.Convert.ToInt32(Mathf.Round(5 * reasonScr));
		labelStyle.padding.left = System.Convert.ToInt32(Mathf.Round(5 * reasonScr));
		labelStyle.padding.right = System.Convert.ToInt32(Mathf.Round(5 * reasonScr));
		
		labelStyle_alt.padding.bottom = labelStyle.padding.bottom;
		labelStyle_alt.padding.top = labelStyle.padding.top;
		labelStyle_alt.padding.left = labelStyle.padding.left;
		labelStyle_alt.padding.right = labelStyle.padding.right;
		
		lblRect = new Rect(newLeft, newTop, newWidth, newHeight);
		
	}
	
	private void ChangeFonts()
	{
		// lastScreenSize starts at 0, so the first frame with a nonzero height counts as a change.
		// After that, fonts are reselected only when the pixel height differs from the previous
		// frame.
		if(mainCamera.pixelHeight == lastScreenSize)screenChanged = false; else screenChanged = true;
		lastScreenSize = mainCamera.pixelHeight;
		if(!screenChanged)return;
		
			// Each height bracket picks agency[base + 9]; for example, a 768-pixel camera falls in
			// the 768 to 799 bracket and gets agency[21]. Heights below 480 leave the font
			// unchanged.
			if(screenHeight >= 480 && screenHeight < 576)
			{
				if(labelStyle.font != allFontsToGame.agency[4 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[4 + fontSizeIncr];
			}
			else
			if(screenHeight >= 576 && screenHeight < 600)
			{
				if(labelStyle.font != allFontsToGame.agency[5 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[5 + fontSizeIncr];
			}
			else
			if(screenHeight >= 600 && screenHeight < 720)
			{
				if(labelStyle.font != allFontsToGame.agency[6 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[6 + fontSizeIncr];
			} else
			if(screenHeight >= 720 && screenHeight < 768){
				if(labelStyle.font != allFontsToGame.agency[9  + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[9 + fontSizeIncr];
			} else
			if(screenHeight >= 768 && screenHeight < 800)
			{
				if(labelStyle.font != allFontsToGame.agency[12 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[12 + fontSizeIncr];
			} 
			else	
			if(screenHeight >= 800 && screenHeight < 864)
			{
				if(labelStyle.font != allFontsToGame.agency[12 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[12 + fontSizeIncr];
			} 
			else
			if(screenHeight >= 864 && screenHeight < 900)
			{
				if(labelStyle.font != allFontsToGame.agency[14 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[14 + fontSizeIncr];
			} else
			if(screenHeight >= 900 && screenHeight < 960)
			{
				if(labelStyle.font != allFontsToGame.agency[15 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[15 + fontSizeIncr];
			} else
			if(screenHeight >= 960 && screenHeight < 1024)
			{
				if(labelStyle.font != allFontsToGame.agency[15 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[15 + fontSizeIncr];
			} else
			if(screenHeight >= 1024)
			{
				if(labelStyle.font != allFontsToGame.agency[16 + fontSizeIncr])
					labelStyle.font = allFontsToGame.agency[16 + fontSizeIncr];
			}
	}
	
	
	
	IEnumerator TimerLevel()
	{
		// One counter per displayed digit: seconds units and tens, then minutes units and tens.
		// Tens of seconds carry at 6 and the others at 10, so after 59 s the next tick turns
		// 0,0,5,9 into 0,1,0,0, shown as 01:00.
		int sec_0 = 0;
		int sec_1 = 0;
		int min_0 = 0;
		int min_1 = 0;
		
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			sec_0 ++;
			if(sec_0 == 10)
			{
				sec_0 = 0;
				sec_1 ++;
			}
			if(sec_1 == 6)
			{
				sec_1 = 0;
				min_0 ++;
			}
			if(min_0 == 10)
			{
				min_0 = 0;
				min_1 ++;
			}
			if(min_1 == 99 && min_0 == 9 && sec_1 == 9 && sec_0 == 9)
			{
				sec_0 = 0;
				sec_1 = 0;
				min_0 = 0;
				min_1 = 0;
			}
			timeToShow = "" + min_1 + "" + min_0 + ":" + sec_1 + "" + sec_0 + "";
			// The digits are cleared after the string is built, so the old time stays visible for
			// one more second and the next tick shows 00:01.
			if(reset)
			{
				sec_0 = 0;
				sec_1 = 0;
				min_0 = 0;
				min_1 = 0;
				reset = false;
			}
		}
	}
}
