/*
 * Draws the pause menu with Unity's immediate-mode GUI and keeps its layout, fonts and localized
 * labels matched to the camera and the chosen language. Each frame, Update reads the camera
 * height, reassigns fonts after a resize, and loads label text once a language is known and again
 * whenever it changes. While paused, it also scales a fixed design layout by the camera height
 * into every rectangle. OnGUI then draws the base texture and, on the main screen, six buttons
 * that switch screens, resume, restart the level or leave for the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

/***********************************************
 * InGameMenu
 * 
 * Menu displayed when the game is paused
 * by the player.
 * Script: MenuInGame.cs
 * *********************************************/


public class MenuInGame : MonoBehaviour
{
	/// <summary>
	/// Selects which screen OnGUI draws. Only Main draws buttons here; the other values, set by the
	/// Video, Sound and Language buttons, leave this script drawing just the base texture.
	/// </summary>
	public eMenuInGameScreen currentMenuInGame;
	public PauseGame pauseGame;
	Camera mainCamera;
	/// <summary>
	/// Scale factor from the design layout to the camera: camera pixel height divided by
	/// GUIBaseResolution.HEIGHT, recomputed on every paused frame.
	/// </summary>
	float reasonScr;

	//styles for labels and btn.
	public GUIStyle labelTitleStyle;
	public GUIStyle labelStyle;
	public GUIStyle btnStyle;
	public Texture menuInGameBase;

	//Attributes for lang.
	SelbevelLanguage currentLanguage;
	bool langLoaded;
	string labelMenu = " ";
	string videoBtn = " ";
	string soundBtn = " ";
	string languageBtn = " ";
	string quitBtn = " ";
	string continueBtn = " ";
	string reinitBtn = " ";
	string xmlTree;
	XmlNode infoNode;
	
	//Fonts
	AllFontsToGame allFontsToGame;
	/// <summary>
	/// True only on a frame where the camera height differs from the previous frame's.
	/// lastScreenSize starts at 0, so the first frame counts as a change.
	/// </summary>
	bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	/// <summary>
	/// Added to the height band index when picking from allFontsToGame.agency, so titles use the
	/// font ten entries further along than the band number.
	/// </summary>
	int increaseTitleFont = 10;
	int increaseFont = 0;
	float lastScreenSize, screenHeight;
	
	bool canShowOption = false;

	//New values for the base
	float newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight;
	/// <summary>
	/// Design sizes in layout units. There is no base left value because UpdateOnScreenChanged
	/// centres the base horizontally.
	/// </summary>
	float baseTop = 120, baseWidth = 600, baseHeight = 400;

	public Rect baseRect;
	/// <summary>
	/// Has no initializer, so it stays 0 and the title label starts at the base's left edge,
	/// spanning the base's full 600-unit width.
	/// </summary>
	float lblMenuLeft;
	float newLblMenuLeft, newLblMenuTop, newLblMenuWidth, newLblMenuHeight;
	float lblMenuTop = 60, lblMenuWidth = 600, lblMenuHeight = 50;
	Rect lblMenuRect;

	float newVideoBtnLeft, newVideoBtnTop, newVideoBtnWidth, newVideoBtnHeight;
	/// <summary>
	/// Button offsets are relative to the base's top-left corner. Tops step by 40 from 120 to 320,
	/// so the six 30-unit buttons leave 10-unit gaps.
	/// </summary>
	float videoBtnLeft = 175, videoBtnTop = 120, videoBtnWidth = 250, videoBtnHeight = 30;
	Rect videoBtnRect;

	float newSoundBtnLeft, newSoundBtnTop, newSoundBtnWidth, newSoundBtnHeight;
	float soundBtnLeft = 175, soundBtnTop = 160, soundBtnWidth = 250, soundBtnHeight = 30;
	Rect soundBtnRect;

	float newLangBtnLeft, newLangBtnTop, newLangBtnWidth, newLangBtnHeight;
	float langBtnLeft = 175, langBtnTop = 200, langBtnWidth = 250, langBtnHeight = 30;
	Rect langBtnRect;

	float newQuitBtnLeft, newQuitBtnTop, newQuitBtnWidth, newQuitBtnHeight;
	float quitBtnLeft = 175, quitBtnTop = 240, quitBtnWidth = 250, quitBtnHeight = 30;
	Rect quitBtnRect;

	float newContinueBtnLeft, newContinueBtnTop, newContinueBtnWidth, newContinueBtnHeight;
	float continueBtnLeft = 175, continueBtnTop = 280, continueBtnWidth = 250, continueBtnHeight = 30;
	Rect continueBtnRect;

	float newreinitBtnLeft, newreinitBtnTop, newreinitBtnWidth, newreinitBtnHeight;
	float reinitBtnLeft = 175, reinitBtnTop = 320, reinitBtnWidth = 250, reinitBtnHeight = 30;
	Rect reinitBtnRect;
	
	//Others scripts
	MenuVideoInGame menuVideoInGame;
	
	//public bool for check squares to developer
	public bool CheckSquares;


	
	void Start ()
	{
		// Finds the pause controller and the font set by GameObject name. If either object is
		// missing, Find returns null and GetComponent throws here.
		pauseGame = GameObject.Find("MasterGameGO").GetComponent(typeof(PauseGame)) as PauseGame;
		mainCamera = Camera.mainCamera;
		
		//Fonts to use
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		menuVideoInGame = gameObject.GetComponent(typeof(MenuVideoInGame)) as MenuVideoInGame;
		xmlTree = "selbevel_language/main_menu_ingame/options";

		//Styles
		labelTitleStyle.wordWrap = true;
		// Wrapping plus clipping keeps long translated strings inside their rectangles.
		labelTitleStyle.clipping = TextClipping.Clip;
		labelTitleStyle.alignment = TextAnchor.UpperCenter;

		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;

		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void Update ()
	{
		// Must be set before ChangeFonts, which chooses its band from screenHeight.
		screenHeight = mainCamera.pixelHeight;
		ChangeFonts ();
		CheckLanguage ();
		
		// Rectangles are rebuilt only while paused; when not paused, OnGUI returns before drawing.
		if (pauseGame.onPause) {
			// Example: if the camera height is 1.5 times GUIBaseResolution.HEIGHT, reasonScr is
			// 1.5 and the 600 by 400 base becomes 900 by 600.
			reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
			UpdateOnScreenChanged ();
			// Runs after UpdateOnScreenChanged, so when CheckSquares is on its baseRect replaces
			// the one just computed. The label and button rectangles keep positions taken from the
			// earlier base.
			SquareFunctionSelbevel ();
		}
	}

	//Function to recalculate the base rect for checking squares. You can activate it with the CheckSquares variable.
	bool SquareFunctionSelbevel ()
	{
		if (!CheckSquares)
			return true;
		// Uses WIDTH rather than HEIGHT and overwrites the shared reasonScr until the next Update
		// recomputes it.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.WIDTH;
			
		newBaseTop = baseTop * (reasonScr / 2);
		newBaseWidth = baseWidth * (reasonScr / 2);
		newBaseHeight = baseHeight * (reasonScr / 2);
		// The base is sized at half the scale factor and placed a quarter of the spare width from
		// the left. Only baseRect changes here.
		newBaseLeft = ((mainCamera.pixelWidth - newBaseWidth) / 4);
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);

		Debug.Log ("Imprescindible");

	return false;
	}
	
	void OnGUI ()
	{
		// Draws nothing unless paused, and also stays hidden while pauseP is set.
		if ((!pauseGame.onPause) || (pauseGame.pauseP))
			return;
		// Lower depth draws on top, so this menu renders over GUI scripts with greater depth
		// values.
		GUI.depth = -200;

		//Draw the main menu.
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
		// The 0.7 alpha set just above makes the base texture translucent. Only the Main screen
		// restores full opacity for its text and buttons.
		GUI.DrawTexture (baseRect, menuInGameBase, ScaleMode.StretchToFill);
		
		if (currentMenuInGame == eMenuInGameScreen.Main) {
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1f);

			//Label Menu
			GUI.Label (lblMenuRect, labelMenu.ToUpper (), labelTitleStyle);

			//Botons.
			if (GUI.Button (videoBtnRect, videoBtn.ToUpper (), btnStyle)) {
				SoundsFXUtil.fx_click03.audio.Play();
				menuVideoInGame.refreshOptions=false;
				currentMenuInGame = eMenuInGameScreen.Video;
			}
			
			if (GUI.Button (soundBtnRect, soundBtn.ToUpper (), btnStyle)) {
				SoundsFXUtil.fx_click03.audio.Play();
				currentMenuInGame = eMenuInGameScreen.Sound;
			}
			
			if (GUI.Button (langBtnRect, languageBtn.ToUpper (), btnStyle)) {
				SoundsFXUtil.fx_click03.audio.Play();
				currentMenuInGame = eMenuInGameScreen.Language;
			}
			
			if (GUI.Button (quitBtnRect, quitBtn.ToUpper (), btnStyle)) {
				SoundsFXUtil.fx_click03.audio.Play();
				// Leaving goes through a coroutine, so the scene load happens a frame after the
				// press rather than inside this OnGUI call.
				StartCoroutine (ToMainMenu ());
			}
			
			if (GUI.Button (continueBtnRect, continueBtn.ToUpper (), btnStyle)) {
				SoundsFXUtil.fx_click03.audio.Play();
				// Resuming is handed to PauseGame through its btnPressed flag; this script changes
				// no screen state here.
				pauseGame.btnPressed = true;
}
			
			if (GUI.Button (reinitBtnRect, reinitBtn.ToUpper (), btnStyle)) {
				SoundsFXUtil.fx_click03.audio.Play();
				pauseGame.btnPressed = true;
				// Example: CurrentLevel returning 3 loads level_03_loadingIn. The 1 to 7 range
				// keeps the number to one digit after the 0 prefix. Any other result, including 0
				// or a negative, falls back to main_menu_3D.
				int nextLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
				if (nextLevel >= 1 && nextLevel <= 7){
					Application.LoadLevel ("level_0"+nextLevel+"_loadingIn");
				}else {
					Application.LoadLevel ("main_menu_3D");
				}
			}
		}
	}

	void UpdateOnScreenChanged ()
	{
		newBaseTop = baseTop * reasonScr;
		newBaseWidth = baseWidth * reasonScr;
		newBaseHeight = baseHeight * reasonScr;
		// The left edge centres the base. On a 1920-pixel camera with reasonScr 1.5, width 900
		// gives a left of (1920 - 900) / 2 = 510 and a top of 180.
		newBaseLeft = ((mainCamera.pixelWidth - newBaseWidth) / 2);
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		
		// Each child rectangle is its design offset times reasonScr added to the base's corner, so
		// this must follow the baseRect rebuild above.
		newLblMenuLeft = baseRect.xMin + (lblMenuLeft * reasonScr);
		newLblMenuTop = baseRect.yMin + (lblMenuTop * reasonScr);
		newLblMenuWidth = lblMenuWidth * reasonScr;
		newLblMenuHeight = lblMenuHeight * reasonScr;
		lblMenuRect = new Rect(newLblMenuLeft, newLblMenuTop, newLblMenuWidth, newLblMenuHeight);

		// With the base at (510, 180) and reasonScr 1.5, the video button lands at (772.5, 360)
		// with a size of 375 by 45.
		newVideoBtnLeft = baseRect.xMin + (videoBtnLeft * reasonScr);
		newVideoBtnTop = baseRect.yMin + (videoBtnTop * reasonScr);
		newVideoBtnWidth = videoBtnWidth * reasonScr;
		newVideoBtnHeight = videoBtnHeight * reasonScr;
		videoBtnRect = new Rect(newVideoBtnLeft, newVideoBtnTop, newVideoBtnWidth, newVideoBtnHeight);

		newSoundBtnLeft = baseRect.xMin + (soundBtnLeft * reasonScr);
		newSoundBtnTop = baseRect.yMin + (soundBtnTop * reasonScr);
		newSoundBtnWidth = soundBtnWidth * reasonScr;
		newSoundBtnHeight = soundBtnHeight * reasonScr;
		soundBtnRect = new Rect(newSoundBtnLeft, newSoundBtnTop, newSoundBtnWidth, newSoundBtnHeight);

		newLangBtnLeft = baseRect.xMin + (langBtnLeft * reasonScr);
		newLangBtnTop = baseRect.yMin + (langBtnTop * reasonScr);
		newLangBtnWidth = langBtnWidth * reasonScr;
		newLangBtnHeight = langBtnHeight * reasonScr;
		langBtnRect = new Rect(newLangBtnLeft, newLangBtnTop, newLangBtnWidth, newLangBtnHeight);

		newQuitBtnLeft = baseRect.xMin + (quitBtnLeft * reasonScr);
		newQuitBtnTop = baseRect.yMin + (quitBtnTop * reasonScr);
		newQuitBtnWidth = quitBtnWidth * reasonScr;
		newQuitBtnHeight = quitBtnHeight * reasonScr;
		quitBtnRect = new Rect(newQuitBtnLeft, newQuitBtnTop, newQuitBtnWidth, newQuitBtnHeight);

		newContinueBtnLeft = baseRect.xMin + (continueBtnLeft * reasonScr);
		newContinueBtnTop = baseRect.yMin + (continueBtnTop * reasonScr);
		newContinueBtnWidth = continueBtnWidth * reasonScr;
		newContinueBtnHeight = continueBtnHeight * reasonScr;
		continueBtnRect = new Rect(newContinueBtnLeft, newContinueBtnTop, newContinueBtnWidth, newContinueBtnHeight);

		newreinitBtnLeft = baseRect.xMin + (reinitBtnLeft * reasonScr);
		newreinitBtnTop = baseRect.yMin + (reinitBtnTop * reasonScr);
		newreinitBtnWidth = reinitBtnWidth * reasonScr;
		newreinitBtnHeight = reinitBtnHeight * reasonScr;
		reinitBtnRect = new Rect(newreinitBtnLeft, newreinitBtnTop, newreinitBtnWidth, newreinitBtnHeight);
	}


	void CheckLanguage ()
	{
		// This is a three-stage sequence. While the cached language is none, it copies the global
		// selection. On the next call it loads the strings once. After that it reloads only when
		// the global selection changes, so labels show the single-space placeholders until the
		// first load.
		if (currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
		} else if ((currentLanguage != SelbevelLanguage.none) && !langLoaded) {
			ActualiceData ();
			langLoaded = true;
		}

		if (langLoaded) {
			// ActualiceData reads lang_current directly, so reloading before updating the cached
			// value still picks up the new language.
			if (currentLanguage != SelbevelLanguages.currentLang) {
				ActualiceData ();
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
	
	void ActualiceData ()
	{
		// If any path here finds no node, SelectSingleNode returns null and reading InnerText
		// throws a NullReferenceException.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode (xmlTree);
		labelMenu = infoNode.SelectSingleNode ("label/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);
		
		// btn[n] is XPath's 1-based position among the btn children of the options node. The XML
		// must list them as video, sound, language, quit, continue, reinit to match the buttons.
		videoBtn = infoNode.SelectSingleNode ("btn[1]/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);
		
		soundBtn = infoNode.SelectSingleNode ("btn[2]/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);

		languageBtn = infoNode.SelectSingleNode ("btn[3]/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);

		quitBtn = infoNode.SelectSingleNode ("btn[4]/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);

		continueBtn = infoNode.SelectSingleNode ("btn[5]/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);

		reinitBtn = infoNode.SelectSingleNode ("btn[6]/lang").InnerText
			.ToString (CultureInfo.InvariantCulture);
	}
	
	void ChangeFonts ()
	{
		// Comparing against the previous frame's height makes font selection run once per resize
		// rather than every frame.
		if (mainCamera.pixelHeight != lastScreenSize) {
			screenChanged = true;
		} else {
			screenChanged = false;
		}
		lastScreenSize = mainCamera.pixelHeight;
		if (screenChanged) {
			//Font to range 480 - 576
			if ((screenHeight >= 480 && screenHeight < 576) &&
		    	(labelStyle.font != allFontsToGame.arial [1])) {                                
				// Each band maps a height to an index into both font arrays; for example, 700
				// falls in 600 to 720, giving arial[3] and agency[13]. The second test skips a
				// band whose arial entry is already on labelStyle. Index 8 serves both 864 to 900
				// and 900 to 960.
				currentTitleFont = allFontsToGame.agency [1 + increaseTitleFont];
				currentFont = allFontsToGame.arial [1 + increaseFont];
			}
			//Font to range 576 - 600
			else if ((screenHeight >= 576 && screenHeight < 600) &&
		        	(labelStyle.font != allFontsToGame.arial [2])) {                                
				currentTitleFont = allFontsToGame.agency [2 + increaseTitleFont];
				currentFont = allFontsToGame.arial [2 + increaseFont];
			}
			//Font to range 600 - 720
			else if ((screenHeight >= 600 && screenHeight < 720) &&
		        	(labelStyle.font != allFontsToGame.arial [3])) {                                
				currentTitleFont = allFontsToGame.agency [3 + increaseTitleFont];
				currentFont = allFontsToGame.arial [3 + increaseFont];
			}
			//Font to range 720 - 768
			else if ((screenHeight >= 720 && screenHeight < 768) &&
		        	(labelStyle.font != allFontsToGame.arial [5])) {                                
				currentTitleFont = allFontsToGame.agency [5 + increaseTitleFont];
				currentFont = allFontsToGame.arial [5 + increaseFont];
			}
			//Font to range 768 - 800
			else if ((screenHeight >= 768 && screenHeight < 800) &&
		        	(labelStyle.font != allFontsToGame.arial [6])) {                                
				currentTitleFont = allFontsToGame.agency [6 + increaseTitleFont];
				currentFont = allFontsToGame.arial [6 + increaseFont];
			}
			//Font to range 800 - 864
			else if ((screenHeight >= 800 && screenHeight < 864) &&
		        	(labelStyle.font != allFontsToGame.arial [7])) {                                
				currentTitleFont = allFontsToGame.agency [7 + increaseTitleFont];
				currentFont = allFontsToGame.arial [7 + increaseFont];
			}
			//Font to range 864 - 900
			else if ((screenHeight >= 864 && screenHeight < 900) &&
		        	(labelStyle.font != allFontsToGame.arial [8])) {                                
				currentTitleFont = allFontsToGame.agency [8 + increaseTitleFont];
				currentFont = allFontsToGame.arial [8 + increaseFont];
			}
			//Font to range 900 - 960
			else if ((screenHeight >= 900 && screenHeight < 960) &&
		        	(labelStyle.font != allFontsToGame.arial [8])) {                                
				currentTitleFont = allFontsToGame.agency [8 + increaseTitleFont];
				currentFont = allFontsToGame.arial [8 + increaseFont];
			}
			//Font to range 960 - 1024
			else if ((screenHeight >= 960 && screenHeight < 1024) &&
		        	(labelStyle.font != allFontsToGame.arial [9])) {                                
				currentTitleFont = allFontsToGame.agency [9 + increaseTitleFont];
				currentFont = allFontsToGame.arial [9 +increaseFont];
			}
			//Font to range 1024 - ...
			else if ((screenHeight >= 1024) &&
		        	(labelStyle.font != allFontsToGame.arial [10])) {                                
				currentTitleFont = allFontsToGame.agency [10 + increaseTitleFont];
				currentFont = allFontsToGame.arial [10 + increaseFont];
			}
		
			// Applied whether or not a band matched. Below 480, or when the band's font is already
			// set, the styles receive whatever currentTitleFont and currentFont already hold.
			labelTitleStyle.font = currentTitleFont;
			labelStyle.font = currentFont;
			btnStyle.font = currentFont;
		}
	}

	//Delay between levels.
	IEnumerator ToMainMenu ()
	{
		// The flag is set first; yield return 1 then suspends for one frame before LoadLevel
		// replaces the scene.
		pauseGame.btnPressed = true;
		yield return 1;
		Application.LoadLevel ("main_menu_3D");
	}
}
