/*
 * Draws the end-of-level score panel: a background texture centred on screen, a divider line, two
 * mirrored winner sprites, an optional cup, localized captions for time, health, CC energy and
 * total, and a Continue button that loads the next scene. Start fetches the sibling components,
 * the AllFonts object and the level number before any Update uses them. Each Update rebuilds every
 * rectangle from the camera height, reloads captions when the global language changes, and swaps
 * fonts when the height changes. Score_GUITime, Score_GUIHealth and Score_GUICCEnergy read the
 * public baseRect, labelStyle and pointStyle every frame to draw their figures beside these
 * captions.
 */
using System.Collections;
using UnityEngine;
using System.Globalization;
using System.Xml;

public class Score_GUILabels : MonoBehaviour
{
	
#region OBJETOS
	public Texture baseScoresTexture;
	public Texture2D verticalLine;
	public Texture2D cupAndStars;
	public Texture2D nanoBotWinner;
	
	private Camera mainCamera;
	/// <summary>
	/// These styles come from the Inspector. Start only overrides wrapping, clipping, alignment and
	/// some colours, and ChangeFonts replaces their fonts. As a result, pointStyle's text colour is
	/// whatever the Inspector set, and the bonus figure scripts copy it.
	/// </summary>
	public GUIStyle labelTitleStyle;
	public GUIStyle labelStyle;
	public GUIStyle pointStyle;
	public GUIStyle pointTStyle;
	public GUIStyle btnStyle;
	
	/// <summary>
	/// CheckLanguage compares this with SelbevelLanguages.currentLang to detect a language switch.
	/// </summary>
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;
	
	private AllFontsToGame 	allFontsToGame;
	private bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	
#endregion
	
#region VARIABLES
	/// <summary>
	/// Captions start as a single space and show blank until ActualiceData fills them from the
	/// language XML.
	/// </summary>
	private string labelTitle = " ";
	private string lblBonusTime = " ";
	private string lblBonusHealth = " ";
	private string lblBonusCCEnergy = " ";
	private string lblTotal = " ";
	
	private string btnContinue = " ";
	
	//fuente
	private int increaseTitleFont = 5;
	/// <summary>
	/// increaseFont is never assigned and stays 0, so body text uses the band's own arial index
	/// while titles use increaseTitleFont (5) above it.
	/// </summary>
	private int increaseFont;
	/// <summary>
	/// Holds the camera height from the previous ChangeFonts call. Because it starts at 0, the
	/// first call counts as a screen change.
	/// </summary>
	private float lastScreenSize;
	private float screenHeight;
	
	//Base
	private float baseTop = 100f;
	/// <summary>
	/// These are panel sizes in base-resolution units; UpdateOnScreenChanged multiplies them by
	/// reasonScr and centres the result horizontally.
	/// </summary>
	private float baseWidth = 850f;
	private float baseHeight = 560f;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	/// <summary>
	/// Recomputed every Update; the three bonus figure scripts read it as the origin for their
	/// labels.
	/// </summary>
	public Rect baseRect;
	
	//Vertical Line
	private float vlineLeft = 432f;
	private float vlineTop = 80f;
	private float vlineWidth = 1f;
	private float vlineHeight = 412f;
	private float newvlineLeft;
	private float newvlineTop;
	private float newvlineWidth;
	private float newvlineHeight;
	private Rect vlineRect;
	
	//cup
	private float cupLeft = 528f;
	private float cupTop = 130f;
	private float cupWidth = 207f;
	private float cupHeight = 107f;
	private float newcupLeft;
	private float newcupTop;
	private float newcupWidth;
	private float newcupHeight;
	private Rect cupRect;
	
	//nanobotWinner01
	private float nbwinner01Left = 460f;
	private float nbwinner01Top = 375f;
	private float nbwinner01Width = 90f;
	private float nbwinner01Height = 110f;
	private float newnbwinner01Left;
	private float newnbwinner01Top;
	private float newnbwinner01Width;
	private float newnbwinner01Height;
	private Rect nbwinner01Rect;
	
	//nanobotWinner02
	private float nbwinner02Left = 800f;
	private float nbwinner02Top = 375f;
	/// <summary>
	/// The negative width makes the rect run leftward from 800 to 710 base units, so
	/// GUI.DrawTexture draws the same sprite mirrored horizontally relative to the one at 460.
	/// </summary>
	private float nbwinner02Width = - 90f;
	private float nbwinner02Height = 110f;
	private float newnbwinner02Left;
	private float newnbwinner02Top;
	private float newnbwinner02Width;
	private float newnbwinner02Height;
	private Rect nbwinner02Rect;
	
	//label title
	private float lblTitleLeft = 30f;
	private float lblTitleTop = 95f;
	private float lblTitleWidth = 400f;
	/// <summary>
	/// With a label height of 1, wordWrap and TextClipping.Overflow still let the text draw beyond
	/// the rect. The rect therefore mainly fixes the position and the wrap width.
	/// </summary>
	private float lblTitleHeight = 1f;
	private float newLblTitleLeft;
	private float newLblTitleTop;
	private float newLblTitleWidth;
	private float newLblTitleHeight;
	private Rect lblTitleRect;
	
	//label Time
	private float lblTimeLeft = 70f;
	private float lblTimeTop = 205f;
	private float lblTimeWidth = 300f;
	private float lblTimeHeight = 1f;
	private float newLblTimeLeft;
	private float newLblTimeTop;
	private float newLblTimeWidth;
	private float newLblTimeHeight;
	private Rect lblTimeRect;
	
	//label Health
	private float lblHealthLeft = 70f;
	private float lblHealthTop = 255f;
	private float lblHealthWidth = 300f;
	private float lblHealthHeight = 1f;
	private float newLblHealthLeft;
	private float newLblHealthTop;
	private float newLblHealthWidth;
	private float newLblHealthHeight;
	private Rect lblHealthRect;
	
	//label CCEnergy
	private float lblCCLeft = 70f;
	private float lblCCTop = 305f;
	private float lblCCWidth = 300f;
	private float lblCCHeight = 1f;
	private float newLblCCLeft;
	private float newLblCCTop;
	private float newLblCCWidth;
	private float newLblCCHeight;
	private Rect lblCCRect;
	
	//label Total
	private float lblTotalLeft = 70f;
	private float lblTotalTop = 355f;
	private float lblTotalWidth = 300f;
	private float lblTotalHeight = 1f;
	private float newLblTotalLeft;
	private float newLblTotalTop;
	private float newLblTotalWidth;
	private float newLblTotalHeight;
	private Rect lblTotalRect;
	
	//btn Continue
	private float continueBtnLeft = 580f;
	private float continueBtnTop = 415f;
	private float continueBtnWidth = 100f;
	private float continueBtnHeight = 25f;
	private float newContinueBtnLeft;
	private float newContinueBtnTop;
	private float newContinueBtnWidth;
	private float newContinueBtnHeight;
	private Rect continueBtnRect;
	/// <summary>
	/// showContinueBtn turns true one second after Start. canShowContinueBtn copies
	/// Score_Table.SHOW_POPUP, and the button appears only while it is false.
	/// </summary>
	private bool showContinueBtn;
	private bool canShowContinueBtn;
	
	//Var
	private int currentLevel;
	/// <summary>
	/// Camera pixel height divided by GUIBaseResolution.HEIGHT, set each Update. Every
	/// base-resolution size in UpdateOnScreenChanged is multiplied by it.
	/// </summary>
	private float reasonScr;
#endregion
	
#region PUNTEROS OBJETOS
	private SubmitScore_PopUp 	submitScore_PopUp;
	private SubmitScoreBtn_Facebook submitScoreBtn_Facebook;
#endregion
	
#region FUNCIONES
	void Start ()
	{
		mainCamera = Camera.mainCamera;
		
		submitScoreBtn_Facebook = this.gameObject.GetComponent(typeof(SubmitScoreBtn_Facebook)) as SubmitScoreBtn_Facebook;
		
		// GameObject.Find returns null when no object is named AllFonts, and the GetComponent call
		// on that result then throws.
		allFontsToGame 	= GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		submitScore_PopUp 	= gameObject.GetComponent(typeof(SubmitScore_PopUp)) as SubmitScore_PopUp;
		
		// XPath from the language document root to this screen's caption block, used by
		// ActualiceData.
		xmlTree = "selbevel_language/info_lvl_scores";
		currentLevel = Score_Table.CURRENT_LEVEL;
		
		canShowContinueBtn = Score_Table.SHOW_POPUP;
		
		
		//Estilos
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
	
	void Update () 
	{
		// This is set before UpdateOnScreenChanged, which scales everything by the ratio.
		// screenHeight is set before ChangeFonts picks a font band.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
	}
	
	void OnGUI()
	{
		// The bonus figure scripts use -201, so their numbers are drawn over this panel.
		GUI.depth = -200;
		
		GUI.DrawTexture(baseRect, baseScoresTexture, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(vlineRect, verticalLine , ScaleMode.StretchToFill);
		
		// The cup appears only while the submit pop-up reports showPopUp.
		if (submitScore_PopUp.showPopUp)
			GUI.DrawTexture(cupRect, cupAndStars , ScaleMode.StretchToFill);
		
		GUI.DrawTexture(nbwinner01Rect, nanoBotWinner , ScaleMode.StretchToFill);
		
		GUI.DrawTexture(nbwinner02Rect, nanoBotWinner , ScaleMode.StretchToFill);
		
		GUI.Label(lblTitleRect, labelTitle.ToUpper(), labelTitleStyle);
		
		GUI.Label(lblTimeRect,  lblBonusTime.ToUpper() + " : ", labelStyle);
		
		GUI.Label(lblHealthRect,  lblBonusHealth.ToUpper() + " : ", labelStyle);
		
		GUI.Label(lblCCRect,  lblBonusCCEnergy.ToUpper() + " : ", labelStyle);
		
		GUI.Label(lblTotalRect,  lblTotal.ToUpper() + " : ", labelStyle);
		
		// Draws the total caption a second time, half a pixel right and down, which thickens it
		// relative to the other captions.
		GUI.Label(new Rect(lblTotalRect.xMin + .5f, lblTotalRect.yMin + .5f, lblTotalRect.width, lblTotalRect.height),  lblTotal.ToUpper() + " : ", labelStyle);
		
		if (showContinueBtn && !canShowContinueBtn)
		{
			//button continue
			if (GUI.Button (continueBtnRect, btnContinue.ToUpper(), btnStyle))
			{
				// Both coroutines start on the same click. Each waits one frame before its main
				// work, because yielding a plain number in a Unity coroutine waits a single frame
				// whatever its value.
				StartCoroutine(ReturnScreenSettings());
				StartCoroutine(ToNextLevel());
			}
		}
	}
#endregion
	
#region METODO
	void UpdateOnScreenChanged ()
	{
		//base en pos y tamaño
		newBaseTop = baseTop * reasonScr;
		newBaseWidth = baseWidth * reasonScr;
		newBaseHeight = baseHeight * reasonScr;
		
		// Centres the scaled panel: with reasonScr 1 and a 1024-pixel-wide camera, left is (1024 -
		// 850) / 2 = 87.
		newBaseLeft = (mainCamera.pixelWidth - newBaseWidth) / 2f;
		
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		
		
		//Linea vertical
		newvlineLeft = baseRect.xMin + vlineLeft * reasonScr;
		// Each element is offset from the panel's top-left and scaled by reasonScr like the panel,
		// so the layout keeps its proportions. At reasonScr 1.5, the line sits 432 × 1.5 = 648
		// pixels right of baseRect.xMin and 120 below its top.
		newvlineTop = baseRect.yMin + vlineTop * reasonScr;
		// The width is copied unscaled, so the divider stays one pixel wide at any resolution.
		newvlineWidth = vlineWidth;
		newvlineHeight = vlineHeight * reasonScr;
		
		vlineRect = new Rect(newvlineLeft, newvlineTop, newvlineWidth, newvlineHeight);
		
		
		//cup
		newcupLeft = baseRect.xMin + cupLeft * reasonScr;
		newcupTop = baseRect.yMin + cupTop * reasonScr;
		newcupWidth = cupWidth * reasonScr;
		newcupHeight = cupHeight * reasonScr;
		
		cupRect = new Rect(newcupLeft, newcupTop, newcupWidth, newcupHeight);
		
		
		//nanoBotWinner
		newnbwinner01Left = baseRect.xMin + nbwinner01Left * reasonScr;
		newnbwinner01Top = baseRect.yMin + nbwinner01Top * reasonScr;
		newnbwinner01Width = nbwinner01Width * reasonScr;
		newnbwinner01Height = nbwinner01Height * reasonScr;
		
		nbwinner01Rect = new Rect(newnbwinner01Left, newnbwinner01Top, newnbwinner01Width, newnbwinner01Height);
		
		// The second sprite's negative width survives scaling (for example -135 at reasonScr 1.5),
		// keeping its rect to the left of its xMin.
		newnbwinner02Left = baseRect.xMin + nbwinner02Left * reasonScr;
		newnbwinner02Top = baseRect.yMin + nbwinner02Top * reasonScr;
		newnbwinner02Width = nbwinner02Width * reasonScr;
		newnbwinner02Height = nbwinner02Height * reasonScr;
		
		nbwinner02Rect = new Rect(newnbwinner02Left, newnbwinner02Top, newnbwinner02Width, newnbwinner02Height);
		
		
		//label title
		newLblTitleLeft = baseRect.xMin + lblTitleLeft * reasonScr;
		newLblTitleTop = baseRect.yMin + lblTitleTop * reasonScr;
		newLblTitleWidth = lblTitleWidth * reasonScr;
		newLblTitleHeight = lblTitleHeight * reasonScr;
		
		lblTitleRect = new Rect(newLblTitleLeft, newLblTitleTop, newLblTitleWidth, newLblTitleHeight);
		
		//label Time
		newLblTimeLeft = baseRect.xMin + lblTimeLeft * reasonScr;
		newLblTimeTop = baseRect.yMin + lblTimeTop * reasonScr;
		newLblTimeWidth = lblTimeWidth * reasonScr;
		newLblTimeHeight = lblTimeHeight * reasonScr;
		
		lblTimeRect = new Rect(newLblTimeLeft, newLblTimeTop, newLblTimeWidth, newLblTimeHeight);
		
		
		//label Health
		newLblHealthLeft = baseRect.xMin + lblHealthLeft * reasonScr;
		newLblHealthTop = baseRect.yMin + lblHealthTop * reasonScr;
		newLblHealthWidth = lblHealthWidth * reasonScr;
		newLblHealthHeight = lblHealthHeight * reasonScr;
		
		lblHealthRect = new Rect(newLblHealthLeft, newLblHealthTop, newLblHealthWidth, newLblHealthHeight);
		
		
		//label CC
		newLblCCLeft = baseRect.xMin + lblCCLeft * reasonScr;
		newLblCCTop = baseRect.yMin + lblCCTop * reasonScr;
		newLblCCWidth = lblCCWidth * reasonScr;
		newLblCCHeight = lblCCHeight * reasonScr;
		
		lblCCRect = new Rect(newLblCCLeft, newLblCCTop, newLblCCWidth, newLblCCHeight);
		
		
		//label Total
		newLblTotalLeft = baseRect.xMin + lblTotalLeft * reasonScr;
		newLblTotalTop = baseRect.yMin + lblTotalTop * reasonScr;
		newLblTotalWidth = lblTotalWidth * reasonScr;
		newLblTotalHeight = lblTotalHeight * reasonScr;
		
		lblTotalRect = new Rect(newLblTotalLeft, newLblTotalTop, newLblTotalWidth, newLblTotalHeight);
		
		//btn Continue
		newContinueBtnLeft = baseRect.xMin + continueBtnLeft * reasonScr;
		newContinueBtnTop = baseRect.yMin + continueBtnTop * reasonScr;
		newContinueBtnWidth = continueBtnWidth * reasonScr;
		newContinueBtnHeight = continueBtnHeight * reasonScr;
		
		continueBtnRect = new Rect(newContinueBtnLeft, newContinueBtnTop, newContinueBtnWidth, newContinueBtnHeight);
	}
	
	void CheckLanguage()
	{
		// Works in three stages across frames. First it copies the global language. On a later
		// frame it loads the captions once. After that, it reloads whenever the global language
		// differs from the recorded one, so captions first appear one frame after a language is
		// seen.
		if(currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			//en caso de que no se haya cargado el idioma
			ActualiceData ();
			langLoaded = true;
		}
		
		//cuando el idioma fue cargado y hay un cambio de idioma
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang)
		{
			// ActualiceData reads SelbevelLanguages.lang_current directly rather than
			// currentLanguage, so updating currentLanguage afterwards does not change which text
			// is loaded.
			ActualiceData ();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData()
	{
		// A missing node makes SelectSingleNode return null, and the InnerText read that follows
		// then throws NullReferenceException. Every path used here must exist in the loaded
		// language document.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		// ToString(CultureInfo.InvariantCulture) on a string returns that string unchanged.
		labelTitle =  infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		lblBonusTime = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		//depende del level
		if (currentLevel == 0)
		{
			// XPath indices are 1-based, so level n reads bar[n + 1]; level 3, for example, reads
			// label[2]/bar[4]. Levels outside 0 to 6 keep the previous health caption.
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if (currentLevel == 1)
		{
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if (currentLevel == 2)
		{
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if (currentLevel == 3)
		{
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if (currentLevel == 4)
		{
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if (currentLevel == 5)
		{
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[6]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if (currentLevel == 6)
		{
			lblBonusHealth = infoNode.SelectSingleNode("label[2]/bar[7]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
			
		lblBonusCCEnergy = infoNode.SelectSingleNode("label[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		lblTotal = infoNode.SelectSingleNode("label[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		btnContinue = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	void ChangeFonts()
	{
		// Compares against the previous call's height; the font work below runs only on frames
		// where it changed.
		if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}
		else
		{
			screenChanged = true;
		}
		
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged)
		{
			return;	
		}
		
		// Bands of camera pixel height pick an arial index, and a band is skipped when labelStyle
		// already holds that index's font. Heights below 480 match no band, leaving currentFont
		// and currentTitleFont as they were. For example, a height of 768 gives arial[6] for body
		// text and arial[11] for titles.
		if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
		{
			
			//fonts
			currentTitleFont = allFontsToGame.arial[1 + increaseTitleFont];
			currentFont = allFontsToGame.arial[1 + increaseFont];
		}
		else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[2 + increaseTitleFont];
			currentFont = allFontsToGame.arial[2 + increaseFont];
		}
		else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[3 + increaseTitleFont];
			currentFont = allFontsToGame.arial[3 + increaseFont];
		}
		else if (screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[5 + increaseTitleFont];
			currentFont = allFontsToGame.arial[5 + increaseFont];
		}
		else if (screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[6 + increaseTitleFont];
			currentFont = allFontsToGame.arial[6 + increaseFont];
		}
		else if (screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[7 + increaseTitleFont];
			currentFont = allFontsToGame.arial[7 + increaseFont];
		}
		else if (screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}
		else if (screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
			// Heights from 900 to 959 reuse index 8, giving the same fonts as the 864 band.
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}
		else if (screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[9 + increaseTitleFont];
			currentFont = allFontsToGame.arial[9 + increaseFont];
		}
		else if (screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
		{
			//fonts
			currentTitleFont = allFontsToGame.arial[10 + increaseTitleFont];
			currentFont = allFontsToGame.arial[10 + increaseFont];
		}
		
		// These are applied even when no band matched, so the styles receive whatever the two font
		// fields hold. The bonus figure scripts copy labelStyle.font on their next Update.
		labelTitleStyle.font = currentTitleFont;
		labelStyle.font = currentFont;
		pointStyle.font = currentFont;
		pointTStyle.font = currentTitleFont;
		btnStyle.font = currentFont;
	}
#endregion
	
#region CO-RUTINA
	IEnumerator ToNextLevel()
	{
		yield return 1;
		// Scene names use the level number plus two, so level 3 loads level_05_cinematic. Level 6
		// loads cinematica_final, and levels above 6 load nothing.
		if (currentLevel < 6)
			Application.LoadLevel ("level_0" + (currentLevel + 2).ToString()+ "_cinematic");
		else if (currentLevel == 6)
			Application.LoadLevel ("cinematica_final");
	}
	
	IEnumerator WaitingToAppearBtnContinue()
	{
		yield return new WaitForSeconds(1f);
		showContinueBtn = true;
	}
	
	IEnumerator ReturnScreenSettings()
	{
		// Restores the full-screen state from the Facebook submit component. One frame later, it
		// reapplies the resolution stored in CurrentRes with that full-screen flag.
		Screen.fullScreen = submitScoreBtn_Facebook.bIsFullScreen;
		yield return 2;
		Screen.SetResolution(CurrentRes.CURRENT_RES_WIDTH, CurrentRes.CURRENT_RES_HEIGHT, Screen.fullScreen);
	}
#endregion
}
