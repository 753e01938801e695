/*
 * Shows the main menu's level-select screen while the shared MainMenu is on PLAY. The screen has a
 * title, seven level buttons with the all-time best name and score from Score_Table beside each,
 * separator lines, a back button and a preview of the level under the mouse. Start caches scene
 * objects, sets the GUI styles and allocates the per-row rect arrays. Update then takes the screen
 * ratio, calls UpdateOnScreenChanged, picks up language and font changes, watches Escape and
 * tracks hover. OnGUI draws from those rects, strings and fonts, and either loads a level scene or
 * switches MainMenu back to MAIN_MENU.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public partial class MainLevels : MonoBehaviour 
{
	//GENERAL REFERENCES
	private MainMenu mainMenu;
	
	//VARIABLES PUBLICAS------------
	public Texture baseTexture;
	
	public GUIStyle titleStyle;
	public GUIStyle btnStyle;
	public GUIStyle nameStyle;
	public GUIStyle scoreStyle;
	
	//table labels
	public GUIStyle nameTStyle;
	public GUIStyle scoreTStyle;
	
	//level preview images
	public Texture[] lvlImages;
	public GUIStyle imageBorderStyle;
	private Texture currentLvlImage;//image by default load on start
	
	//component
	public Texture separationLine;
	
	//VARIABLES PRIVADAS------------	
	//GENERAL
	private Camera mainCamera;
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;	
	private XmlNode infoNode;
	private string xmlTree;
	private AllFontsToGame allFontsToGame;
	
	private bool screenChanged;
	private Font currentFont;
	private Font currentFontSubTitle;
	private Font currentFontTitle;
	private string labelTitle = " ";
	/// <summary>
	/// One caption per level button; the " " placeholders, like the other labels, keep OnGUI's
	/// ToUpper calls from meeting null before ActualiceData has run.
	/// </summary>
	private string[] btnMission = new string[7] {" "," "," "," "," "," "," "};
	private string labelName = " ";
	private string labelPoints = " ";
	private string btnBack = " ";
	/// <summary>
	/// Row count used by every per-row array and loop; btnMission, lvlImages and Score_Table's
	/// arrays must each hold at least this many entries.
	/// </summary>
	private int btnsNumbers = 7;
	
	/// <summary>
	/// Offsets added to the height-band index in ChangeFonts to pick the body, subtitle and title
	/// fonts.
	/// </summary>
	private int incCurrentFont = 0;
	private int incCurrentFontSubTitle = 2;
	private int incCurrentFontTitle = 18;
	/// <summary>
	/// Camera height from the previous ChangeFonts call; starting at 0 makes the first call count
	/// as a change, so fonts are set once at startup.
	/// </summary>
	private float lastScreenSize;
	private float screenHeight;
	
	private float reasonScr;
	
	//position of backround base
	private float baseTop;
	private float baseWidth = 586;
	private float baseHeight = 768;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	
	//position of title label
	private float titleLeft;
	private float titleTop = 105;
	private float titleWidth = 586;
	private float titleHeight = 45;
	private float newtitleLeft;
	private float newtitleTop;
	private float newtitleWidth;
	private float newtitleHeight;
	private Rect titleRect;
	
	//position line
	private Rect[] lineRect_Rep;
	private float lineLeft = 71;
	private float lineTop = 215;
	private float lineWidth = 440;
	private float lineHeight = 1;
	private float newlineLeft;
	private float newlineTop;
	private float newlineWidth;
	private float newlineHeight;
	private Rect lineRect;
	
	//position of level btn
	private float newlvlBtnLeft;
	private float newlvlBtnTop;
	private float newlvlBtnWidth;
	private float newlvlBtnHeight;
	private Rect lvlBtnRect;
	private float lvlBtnLeft = 80;
	private float lvlBtnTop = 180;
	private float lvlBtnWidth = 120;
	private float lvlBtnHeight = 30;
	private Rect[] lvlBtnsRect;
	
	//position of title name label
	private float newlblNameLeft;
	private float newlblNameTop;
	private float newlblNameWidth;
	private float newlblNameHeight;
	private Rect lblNameRect;
	private float lblNameLeft = 240;
	private float lblNameTop = 170;
	private float lblNameWidth = 150;
	private float lblNameHeight = 30;
	private Rect lblNameRectLabel;
	private Rect[] lblNamesRect;
	
	//position of title points label
	private float newlblScoreLeft;
	private float newlblScoreTop;
	private float newlblScoreWidth;
	private float newlblScoreHeight;
	private Rect lblScoreRect;
	private float lblScoreLeft = 350;
	private float lblScoreTop = 170;
	private float lblScoreWidth = 120;
	private float lblScoreHeight = 30;
	private Rect lblScoreRectLabel;
	private Rect[] lblScoresRect;
	
	//position of level preview image
	private float newimageLeft;
	private float newimageTop;
	private float newimageWidth;
	private float newimageHeight;
	private Rect imageRect;
	private float imageLeft = 153;
	private float imageTop = 520;
	private float imageWidth = 280;
	private float imageHeight = 168;
	
	//position of level preview image border
	private float newimageBorderLeft;
	private float newimageBorderTop;
	private float newimageBorderWidth;
	private float newimageBorderHeight;
	private Rect imageBorderRect;
	
	//position of back btn
	private float newbackBtnLeft;
	private float newbackBtnTop;
	private float newbackBtnWidth;
	private float newbackBtnHeight;
	private Rect backBtnRect;
	private float backBtnLeft = 243;
	private float backBtnTop = 715;
	private float backBtnWidth = 100;
	private float backBtnHeight = 27;
	
	/// <summary>
	/// Hover flag per level button, written by CheckOnMouseBtns; the flag of the last button
	/// entered stays true until another button is entered.
	/// </summary>
	public bool[] onMouseBtn;

	void Start ()
	{
		// Both lookups need objects named MenuBtnsGO and AllFonts in the scene; if one is absent,
		// GameObject.Find returns null and the GetComponent call throws.
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent (typeof(MainMenu)) as MainMenu;
		
		Time.timeScale = 1;
		
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		// lvlImages needs an entry here, and at least seven for CheckOnMouseBtns, which indexes it
		// by button.
		currentLvlImage = lvlImages[0];//default image
		
		titleStyle.wordWrap = true;		
		titleStyle.clipping = TextClipping.Overflow;
		titleStyle.alignment = TextAnchor.UpperCenter;
		
		btnStyle.wordWrap = true;		
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.UpperCenter;
		
		nameStyle.wordWrap = true;		
		nameStyle.clipping = TextClipping.Overflow;
		nameStyle.alignment = TextAnchor.UpperCenter;
		
		scoreStyle.wordWrap = true;		
		scoreStyle.clipping = TextClipping.Overflow;
		scoreStyle.alignment = TextAnchor.UpperRight;
		
		nameTStyle.wordWrap = true;		
		nameTStyle.clipping = TextClipping.Overflow;
		nameTStyle.alignment = TextAnchor.LowerCenter;
		
		scoreTStyle.wordWrap = true;		
		scoreTStyle.clipping = TextClipping.Overflow;
		scoreTStyle.alignment = TextAnchor.LowerRight;
		
		lineRect_Rep = new Rect[btnsNumbers - 1];
		lvlBtnsRect = new Rect[btnsNumbers];
		lblNamesRect = new Rect[btnsNumbers];
		lblScoresRect =  new Rect[btnsNumbers];
		onMouseBtn = new bool[btnsNumbers];
		
		nameStyle.padding.top = 12;
		scoreStyle.padding.top = 12;
		
		xmlTree = "selbevel_language/main_menu/lvlbtns";
	}

	void Update ()
	{
		// Ratio of the current screen height to the GUI base height; a screen twice as tall as
		// GUIBaseResolution.HEIGHT gives 2.
		reasonScr = (mainCamera.pixelHeight/GUIBaseResolution.HEIGHT);	
	
		screenHeight = mainCamera.pixelHeight;
		
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
		ScapeOption();
		CheckOnMouseBtns();
	}
	
	void OnGUI()
	{
		// Drawing is skipped unless the shared menu is on PLAY, so this component can stay enabled
		// next to the other menu screens.
		if(mainMenu.MENUSCREEN != eMenu.PLAY) return;	
		
		GUI.depth = 0;
		
		//draw base
		GUI.DrawTexture(baseRect, baseTexture, ScaleMode.StretchToFill);
		
		//draw title
		GUI.Label(titleRect, labelTitle.ToUpper(), titleStyle);
		
		GUI.Label(lblNameRectLabel, labelName.ToUpper(), nameTStyle);
		GUI.Label(lblScoreRectLabel, labelPoints.ToUpper(), scoreTStyle);
		
		//repeted lines
		Color seperatorAlpha = GUI.color;
		// Keeps the current RGB and halves the alpha for the separators; the block after the loop
		// sets alpha back to 1 so the buttons and labels draw opaque.
		seperatorAlpha = new Color (seperatorAlpha.r, GUI.color.g, GUI.color.b, 0.5f);
		GUI.color = seperatorAlpha;
		for(int i = 0 ; i < (lineRect_Rep.Length) ; i++){
			GUI.DrawTexture(lineRect_Rep[i], separationLine, ScaleMode.StretchToFill);	
		}		
		
		Color opaqueAlpha = GUI.color;
		opaqueAlpha = new Color (opaqueAlpha.r, GUI.color.g, GUI.color.b, 1);
		GUI.color = opaqueAlpha;
		
		//draw level buttons
		for(int i = 0; i < btnsNumbers ; i++){
			// The scene name uses the 1-based row, so row 0 loads "level_01_cinematic" and row 6
			// loads "level_07_cinematic".
			if( GUI.Button(lvlBtnsRect[i], btnMission[i].ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				Application.LoadLevel("level_0" + (i + 1) + "_cinematic");
			}
			GUI.Label(lblNamesRect[i], Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[i], nameStyle);
			GUI.Label(lblScoresRect[i],Score_Table.LEVEL_MAX_SCORE_ALLTIME[i].ToString(), scoreStyle);
		}
		
		//draw image border
		GUI.Label(imageBorderRect, "", imageBorderStyle);
		//draw level preview image
		GUI.DrawTexture(imageRect, currentLvlImage, ScaleMode.StretchToFill);
		
		if(GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle)){
			SoundsUtils.Play("Mouse_click01_snd");
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
		}
	}
	
	void ScapeOption()
	{
		// MENUSCREEN isn't checked here, so Escape sets MAIN_MENU whichever screen is showing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
		}
	}
	
	private void CheckLanguage()
	{
			// Works in three stages. While the cached language is none, it copies the global one.
			// On the next call it loads the texts once. After that, any change of the global
			// language reloads them and updates the cache.
			if(currentLanguage == SelbevelLanguage.none)
			{
				currentLanguage = SelbevelLanguages.currentLang;
			}
			else if(currentLanguage != SelbevelLanguage.none)
			{
				if(!langLoaded)
				{
					ActualiceData();
					langLoaded = true;
				}
			}

			if(langLoaded && currentLanguage != SelbevelLanguages.currentLang)
			{
				ActualiceData();
				currentLanguage = SelbevelLanguages.currentLang;
			}
	}
	
	private void ActualiceData()
	{
		// If any path below has no match, SelectSingleNode returns null and the InnerText access
		// throws.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		for(int i = 0; i < btnMission.Length ; i++){
			// XPath positions start at 1, so row i reads btn[i+1] (i = 0 reads "btn[1]/lang"); the
			// back button uses the eighth btn node.
			btnMission[i] = infoNode.SelectSingleNode("btn["+ (i+1) +"]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		btnBack = infoNode.SelectSingleNode("btn[8]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		labelName = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelPoints = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	private void ChangeFonts()
	{
		//check if screen is resize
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
		// Each height band gives a base index, to which incCurrentFont (0), incCurrentFontSubTitle
		// (2) and incCurrentFontTitle (18) are added. A height of 720 has base 5, giving arial[5],
		// arial[7] and agency[23]. The 864 and 900 bands share base 8, no band uses 4, and below
		// 480 no branch matches, so the previous fonts stay.
		if(screenHeight >= 480 && screenHeight < 576)
		{
			currentFont = allFontsToGame.arial[1 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[1 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[1 + incCurrentFontTitle];
		}
		else if(screenHeight >= 576 && screenHeight < 600)
		{
			currentFont = allFontsToGame.arial[2 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[2 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[2 + incCurrentFontTitle];
		}
		else if(screenHeight >= 600 && screenHeight < 720)
		{
			currentFont = allFontsToGame.arial[3 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[3 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[3 + incCurrentFontTitle];
		}
		else if(screenHeight >= 720 && screenHeight < 768)//720 1280x720 5/16
		{
			currentFont = allFontsToGame.arial[5 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[5 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[5 + incCurrentFontTitle];
		}
		else if(screenHeight >= 768 && screenHeight < 800)
		{
			currentFont = allFontsToGame.arial[6 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[6 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[6 + incCurrentFontTitle];
		}
		else if(screenHeight >= 800 && screenHeight < 864)
		{
			currentFont = allFontsToGame.arial[7 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[7 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[7 + incCurrentFontTitle];
		}
		else if(screenHeight >= 864 && screenHeight < 900)
		{
			currentFont = allFontsToGame.arial[8 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[8 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[8 + incCurrentFontTitle];
		}
		else if(screenHeight >= 900 && screenHeight < 960)//900 1600x900 9/16
		{
			currentFont = allFontsToGame.arial[8 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[8 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[8 + incCurrentFontTitle];
		}
		else if(screenHeight >= 960 && screenHeight < 1024)
		{
			currentFont = allFontsToGame.arial[9 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[9 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[9 + incCurrentFontTitle];
		}
		else if(screenHeight >= 1024)//1024 1080 1920x1080 16/16 1920x1200 16/16
		{
			currentFont = allFontsToGame.arial[10 + incCurrentFont];
			currentFontSubTitle = allFontsToGame.arial[10 + incCurrentFontSubTitle];
			currentFontTitle = allFontsToGame.agency[10 + incCurrentFontTitle];
		}
		
		btnStyle.font = currentFont;
		nameStyle.font = currentFont;
		scoreStyle.font = currentFont;
		
		nameTStyle.font = currentFontSubTitle;
		scoreTStyle.font = currentFontSubTitle;
		
		titleStyle.font = currentFontTitle;
	}
	
	private void CheckOnMouseBtns()
	{
		for(int i = 0 ; i < btnsNumbers ; i++)
		{ 
			// Input.mousePosition counts y up from the bottom while GUI rects count down from the
			// top, so y is flipped with the camera height before the test; edges count as inside.
			if(  Input.mousePosition.x >= lvlBtnsRect[i].xMin )
			{			
				if(  Input.mousePosition.x <= lvlBtnsRect[i].xMax )
				{			
					if(  mainCamera.pixelHeight - Input.mousePosition.y >= lvlBtnsRect[i].yMin )
					{
						if(  mainCamera.pixelHeight - Input.mousePosition.y <= lvlBtnsRect[i].yMax )
						{
							// Entering button i clears every other flag. The preview changes only
							// on the first frame inside the button, and leaving all buttons clears
							// nothing, so the last hovered level's image stays.
							for(int j = 0 ; j < btnsNumbers ; j++)
							{
								if(i != j)
								{
									onMouseBtn[j] = false;
								}
							}
										
							if(onMouseBtn[i] == false)
							{
								onMouseBtn[i] = true;
								currentLvlImage = lvlImages[i];
							}		
						}
					}						
				}
			}
		}
	}
}
