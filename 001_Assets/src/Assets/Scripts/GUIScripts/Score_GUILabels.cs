/*
 * Draws the end-of-level score panel: the background, the divider, the trophy and two winner
 * images while the submit popup is open, the translated captions for time, health, CC energy and
 * total, and a continue button that loads the next cinematic. Each frame, Update reads the camera
 * height, calls UpdateOnScreenChanged, then CheckLanguage and ChangeFonts. The captions come from
 * the language XML, and the fonts come from AllFontsToGame by screen-height band. Score_GUIHealth
 * and Score_GUICCEnergy on the same object read baseRect, labelStyle and pointStyle every frame,
 * so their numbers follow this panel's layout, font and colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public partial class Score_GUILabels : MonoBehaviour {

	public Texture baseScoresTexture;
	public Texture2D verticalLine, cupAndStars, nanoBotWinner;
	Camera mainCamera;

	public GUIStyle labelTitleStyle;
	/// <summary>
	/// Styles set in the Inspector. Start fixes their wrapping, clipping and alignment, and
	/// ChangeFonts replaces their fonts when the camera height changes.
	/// </summary>
	public GUIStyle labelStyle;
	public GUIStyle pointStyle;
	public GUIStyle pointTStyle;
	public GUIStyle btnStyle;

	// LANGUAGE VARIABLES
	SelbevelLanguage currentLanguage;
	/// <summary>
	/// False until the first ActualiceData call. After that, CheckLanguage reloads the text only
	/// when the global language differs from currentLanguage.
	/// </summary>
	bool langLoaded;

	// XML controllers
	XmlNode infoNode;
	
	// Info labels	
	string labelTitle = " ";
	string lblBonusTime = " ";
	string lblBonusHealth = " ";	
	string lblBonusCCEnergy = " ";
	string lblTotal = " ";
	string btnContinue = " ";
	
	// XML path
	string xmlTree;
	
	// Fonts handling variables
	int increaseTitleFont = 5;
	
	AllFontsToGame allFontsToGame;
	bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	/// <summary>
	/// Added to the band index for body text. At 0, body text uses the band's own arial entry,
	/// while titles use the entry increaseTitleFont (5) places further on.
	/// </summary>
	int increaseFont = 0;
	/// <summary>
	/// Starts at 0, so the first ChangeFonts call always sees a change and assigns fonts.
	/// </summary>
	float lastScreenSize;
	float screenHeight;
	
	// Base
	float baseTop = 100f;
	float baseWidth = 850f;
	float baseHeight = 560f;
	float newBaseLeft;
	float newBaseTop;
	float newBaseWidth;
	float newBaseHeight;
	/// <summary>
	/// Public because the bonus-number components copy it every frame.
	/// </summary>
	public Rect baseRect;
	
	float vlineLeft = 432f;
	float vlineTop = 80f;
	float vlineWidth = 1f;
	float vlineHeight = 412f;
	float newvlineLeft;
	float newvlineTop;
	float newvlineWidth;
	float newvlineHeight;
	Rect vlineRect;
	
	float cupLeft = 528f;
	float cupTop = 130f;
	float cupWidth = 207f;
	float cupHeight = 107f;
	float newcupLeft;
	float newcupTop;
	float newcupWidth;
	float newcupHeight;
	Rect cupRect;
	
	float nbwinner01Left = 460f;
	float nbwinner01Top = 375f;
	float nbwinner01Width = 90f;
	float nbwinner01Height = 110f;
	float newnbwinner01Left;
	float newnbwinner01Top;
	float newnbwinner01Width;
	float newnbwinner01Height;
	Rect nbwinner01Rect;
	
	float nbwinner02Left = 800f;
	float nbwinner02Top = 375f;
	/// <summary>
	/// The width is negative, so before any scaling this rect spans from 800 back to 710, mirroring
	/// the first winner's placement.
	/// </summary>
	float nbwinner02Width = -90f;
	float nbwinner02Height = 110f;
	float newnbwinner02Left;
	float newnbwinner02Top;
	float newnbwinner02Width;
	float newnbwinner02Height;
	Rect nbwinner02Rect;
	
	// Informacion del cuadro de Score
	float lblTitleLeft = 30f;
	float lblTitleTop = 95f;
	float lblTitleWidth = 400f;
	/// <summary>
	/// A height of 1 relies on TextClipping.Overflow, set in Start, so the text still draws beyond
	/// the rect.
	/// </summary>
	float lblTitleHeight = 1f;
	float newLblTitleLeft;
	float newLblTitleTop;
	float newLblTitleWidth;
	float newLblTitleHeight;
	Rect lblTitleRect;
	
	float lblTimeLeft = 70f;
	float lblTimeTop = 205f;
	float lblTimeWidth = 300f;
	float lblTimeHeight = 1f;
	float newLblTimeLeft;
	float newLblTimeTop;
	float newLblTimeWidth;
	float newLblTimeHeight;
	Rect lblTimeRect;
	
	float lblHealthLeft = 70f;
	float lblHealthTop = 255f;
	float lblHealthWidth = 300f;
	float lblHealthHeight = 1f;
	float newLblHealthLeft;
	float newLblHealthTop;
	float newLblHealthWidth;
	float newLblHealthHeight;
	Rect lblHealthRect;
	
	float lblCCLeft = 70f;
	float lblCCTop = 305f;
	float lblCCWidth = 300f;
	float lblCCHeight = 1f;
	float newLblCCLeft;
	float newLblCCTop;
	float newLblCCWidth;
	float newLblCCHeight;
	Rect lblCCRect;
	
	float lblTotalLeft = 70f;
	float lblTotalTop = 355f;
	float lblTotalWidth = 300f;
	float lblTotalHeight = 1f;
	float newLblTotalLeft;
	float newLblTotalTop;
	float newLblTotalWidth;
	float newLblTotalHeight;
	Rect lblTotalRect;
	
	float continueBtnLeft = 185f;
	float continueBtnTop = 415f;
	float continueBtnWidth = 100f;
	float continueBtnHeight = 25f;
	float newContinueBtnLeft;
	float newContinueBtnTop;
	float newContinueBtnWidth;
	float newContinueBtnHeight;
	Rect continueBtnRect;
	
	/// <summary>
	/// Set one second after Start by WaitingToAppearBtnContinue.
	/// </summary>
	bool showContinueBtn;
	/// <summary>
	/// While true, OnGUI withholds the continue button even after the delay.
	/// </summary>
	bool canShowContinueBtn;
	int currentLevel;
	float reasonScr;
	SubmitScore_PopUp submitScore_PopUp;
	
	void Start() {		
		mainCamera = Camera.mainCamera;
		
		// Needs a scene object named AllFonts that carries AllFontsToGame. ChangeFonts indexes its
		// arial array up to 15 (10 + increaseTitleFont).
		allFontsToGame = (AllFontsToGame)GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame));
		submitScore_PopUp = (SubmitScore_PopUp)gameObject.GetComponent(typeof(SubmitScore_PopUp));
		
		xmlTree = "selbevel_language/info_lvl_scores";
		
		// La pantalla de scores tiene que mostrar datos mientras se levanta el titulo de SAVE TO LOCAL SCORETABLE
		// Hasta que el jugador presione cualquier tecla
		currentLevel = Score_Table.CURRENT_LEVEL;
		// SHOW_POPUP is read once here, so later changes to it don't affect the continue button.
		canShowContinueBtn = Score_Table.SHOW_POPUP;
		
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Overflow;
		labelTitleStyle.alignment = TextAnchor.MiddleCenter;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		pointStyle.wordWrap = true;
		pointStyle.clipping = TextClipping.Overflow;
		pointStyle.alignment = TextAnchor.UpperLeft;
		
		pointTStyle.wordWrap = true;
		pointTStyle.clipping = TextClipping.Overflow;
		pointTStyle.alignment = TextAnchor.UpperLeft;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;		
		
		StartCoroutine(WaitingToAppearBtnContinue());
	}
	
	void Update() {
		// Ratio of the camera's pixel height to GUIBaseResolution.HEIGHT. screenHeight keeps the
		// raw height for the font bands in ChangeFonts.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;		
		
		// Actualiza la posiciÃ³n de las mediciones de los cuadros del scoreboard
		// con respecto a la resoluciÃ³n de la pantalla		
		UpdateOnScreenChanged();		
		CheckLanguage();
		ChangeFonts();
	}
	
	void OnGUI() {
		GUI.depth = -200;
		
		// Base
		GUI.DrawTexture(baseRect, baseScoresTexture);
		GUI.DrawTexture(vlineRect, verticalLine);
		// The trophy and both winner images draw only while SubmitScore_PopUp reports showPopUp.
		if(submitScore_PopUp.showPopUp) {
			GUI.DrawTexture(cupRect, cupAndStars);
			GUI.DrawTexture(nbwinner01Rect, nanoBotWinner);
			GUI.DrawTexture(nbwinner02Rect, nanoBotWinner);
		}
						
		// Informacion del cuadro de Score			
		GUI.Label(lblTitleRect, labelTitle.ToUpper(), labelTitleStyle);
		GUI.Label(lblTimeRect, lblBonusTime.ToUpper() + " : ", labelStyle);
		GUI.Label(lblHealthRect, lblBonusHealth.ToUpper() + " : ", labelStyle);
		GUI.Label(lblCCRect, lblBonusCCEnergy.ToUpper() + " : ", labelStyle);
		
		GUI.Label(lblTotalRect, lblTotal.ToUpper() + " : ", labelStyle);		
		// Draws the total caption a second time, half a unit right and down, so the doubled
		// strokes make it read bolder than the other captions.
		Rect rectTotalRect = new Rect(lblTotalRect.xMin + 0.5f, lblTotalRect.yMin + 0.5f, lblTotalRect.width, lblTotalRect.height);
		GUI.Label(rectTotalRect, lblTotal.ToUpper() + " : ", labelStyle);
		
		// The button needs both conditions: the one-second delay has passed, and SHOW_POPUP was
		// false when the scene started.
		if(showContinueBtn) {				
			if(!canShowContinueBtn) {
				if(GUI.Button(continueBtnRect, btnContinue.ToUpper(), btnStyle)) {
					// The level loads through a coroutine, so it happens a frame later and outside
					// this OnGUI pass.
					StartCoroutine(ToNextLevel());
				}
			}
		}
	}
	
	/// <summary>
	/// The first call only adopts SelbevelLanguages.currentLang, the next call loads the text once,
	/// and later calls reload it when the global language changes. If currentLang is still KL_NONE,
	/// nothing loads until it is set.
	/// </summary>
	void CheckLanguage() {
		if(currentLanguage == SelbevelLanguage.KL_NONE) {
			currentLanguage = SelbevelLanguages.currentLang;
		} else {			
			if(currentLanguage != SelbevelLanguage.KL_NONE) {
				if(langLoaded == false) {
					ActualiceData(); langLoaded = true;
				}
			}
		}
	
		// Si cambio el lenguaje cargamos los datos
		if(langLoaded == true) {
			// Reloading only on a mismatch keeps the XML queries out of ordinary frames.
			if(currentLanguage != SelbevelLanguages.currentLang) {			
				ActualiceData();
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}			
	}
	
	/// <summary>
	/// Fills every caption from the info_lvl_scores node of the current language XML. If a node is
	/// missing, SelectSingleNode returns null and the InnerText access throws, so the captions
	/// after it keep their old text.
	/// </summary>
	void ActualiceData() {
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

		labelTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		lblBonusTime = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		// The health caption depends on the level. Level n reads bar[n+1] because XPath positions
		// start at 1, so level 3 reads label[2]/bar[4]. Levels outside 0 to 6 keep the previous
		// text, which is a single space at first.
		if(currentLevel == 0) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		} else if(currentLevel == 1) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		} else if(currentLevel == 2) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		} else if(currentLevel == 3) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		} else if(currentLevel == 4) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		} else if(currentLevel == 5) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[6]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		} else if(currentLevel == 6) {
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[7]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		lblBonusCCEnergy = infoNode.SelectSingleNode("label[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		lblTotal = infoNode.SelectSingleNode("label[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);		
		btnContinue = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);		
	}
	
	void ChangeFonts() {
		// Only a change in camera pixel height since the last frame triggers font selection, so a
		// change in width alone does not.
		if(mainCamera.pixelHeight != lastScreenSize) {
			screenChanged = true;
		} else {
			screenChanged = false;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if(screenChanged == true) {
			// SI LA PANTALLA ES DE 480 disminuye el tamaño de la FUENTE
			if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1]) {
				currentTitleFont = allFontsToGame.arial[1 + increaseTitleFont];
				currentFont = allFontsToGame.arial[1 + increaseFont];
			} else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2]) {
				currentTitleFont = allFontsToGame.arial[2 + increaseTitleFont];
				currentFont = allFontsToGame.arial[2 + increaseFont];
			} else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3]) {
				currentTitleFont = allFontsToGame.arial[3 + increaseTitleFont];
				currentFont = allFontsToGame.arial[3 + increaseFont];
			} else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5]) {
				currentTitleFont = allFontsToGame.arial[5 + increaseTitleFont];
				currentFont = allFontsToGame.arial[5 + increaseFont];
			} else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6]) {
				currentTitleFont = allFontsToGame.arial[6 + increaseTitleFont];
				currentFont = allFontsToGame.arial[6 + increaseFont];
			} else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7]) {
				currentTitleFont = allFontsToGame.arial[7 + increaseTitleFont];
				currentFont = allFontsToGame.arial[7 + increaseFont];
			} else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8]) {
				currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
				currentFont = allFontsToGame.arial[8 + increaseFont];
			} else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8]) {
				currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
				currentFont = allFontsToGame.arial[8 + increaseFont];
			} else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9]) {
				currentTitleFont = allFontsToGame.arial[9 + increaseTitleFont];
				currentFont = allFontsToGame.arial[9 + increaseFont];
			} else if(screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10]) {
				currentTitleFont = allFontsToGame.arial[10 + increaseTitleFont];
				currentFont = allFontsToGame.arial[10 + increaseFont];
			}
		
			// These assignments run even when no band matched, so the styles then receive whatever
			// currentFont already holds. Score_GUIHealth and Score_GUICCEnergy copy
			// labelStyle.font from here each frame.
			labelTitleStyle.font = currentTitleFont;
			labelStyle.font = currentFont;
			pointStyle.font = currentFont;
			pointTStyle.font = currentTitleFont;
			btnStyle.font = currentFont;
		}
	}
	
	// Coroutines
	IEnumerator ToNextLevel() {
		// Waits one frame before loading.
		yield return 1;		
		// Levels 0 to 5 load the cinematic two numbers ahead; for example, level 2 gives
		// "level_04_cinematic". Level 6 loads the final cinematic, and higher levels load nothing.
		if(currentLevel < 6) {
			Application.LoadLevel("level_0" + (currentLevel + 2) + "_cinematic");
		} else if(currentLevel == 6) {
			Application.LoadLevel("cinematica_final");
		}
	}
	
	IEnumerator WaitingToAppearBtnContinue() {
		// Holds the continue button back for one second after Start.
		yield return new WaitForSeconds(1.0f);
		showContinueBtn = true;
	}
		
}
