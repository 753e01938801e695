/*
 * Draws the level-select menu screen with Unity's immediate-mode GUI: a title, seven mission
 * buttons, a best-name and best-score column for each row, a preview image and a back button. Each
 * frame, Update rescales every rectangle from fixed layout units by the camera height. It also
 * reloads localized text when the language changes, swaps fonts when the height changes, and
 * tracks which mission button the pointer is over to pick the preview image. OnGUI draws only
 * while the shared MainMenu is on its PLAY screen. A mission click loads that level's cinematic
 * scene, and the back button or Escape sets the menu to MAIN_MENU.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

public class MainLevels : MonoBehaviour
{
	
	//
	//		Screen Proportions
	//
	private float reasonScr;
	private float screenHeight;
	
	//
	//	CONTROLES PARA LA INTERFACE
	//
		
	private float baseTop;

	/// <summary>
	/// Layout values in these blocks are base units. UpdateOnScreenChanged multiplies them by
	/// reasonScr, offsets positions from the base panel's top-left, and writes the results into the
	/// matching new* fields and Rects.
	/// </summary>
	private float baseWidth = 586;
	private float baseHeight = 768;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	
	// Language
	
	private string labelTitle = " ";
	
	/// <summary>
	/// Holds one localized caption per mission, filled from btn[1] to btn[7] by ActualiceData. Its
	/// length has to stay equal to btnsNumbers, because OnGUI indexes it up to btnsNumbers - 1.
	/// </summary>
	private string[] btnMission = {" "," "," "," "," "," "," "};
	/// <summary>
	/// Row count; it sizes the per-row Rect arrays and onMouseBtn in Start. The Score_Table arrays
	/// and lvlImages need at least this many entries.
	/// </summary>
	private int btnsNumbers = 7;
	
	private string labelName = " ";
	private string labelPoints = " ";
	private string btnBack = " ";
		
	// Title
	
	private float titleLeft;
	private float titleTop = 105;

	private float titleWidth = 586;
	private float titleHeight = 45;
	private float newtitleLeft;
	private float newtitleTop;
	private float newtitleWidth;
	private float newtitleHeight;
	private Rect titleRect;
	
	// Separation Line 
	
	private float lineLeft = 71;
	private float lineTop = 215;
	private float lineWidth = 440;
	private float lineHeight = 1;
	private float newlineLeft;
	private float newlineTop;
	private float newlineWidth;
	private float newlineHeight;
	private Rect lineRect;
	/// <summary>
	/// Separators between rows, one fewer than the row count, repeated downward from lineRect.
	/// </summary>
	private Rect[] lineRect_Rep;
	
	// Level Buttons
	
	private float lvlBtnLeft = 80;
	private float lvlBtnTop = 180;
	private float lvlBtnWidth = 120;
	private float lvlBtnHeight = 30;
	private float newlvlBtnLeft;
	private float newlvlBtnTop;
	private float newlvlBtnWidth;
	private float newlvlBtnHeight;
	private Rect lvlBtnRect;
	/// <summary>
	/// Per-row button rects derived from lvlBtnRect; CheckOnMouseBtns hit-tests the pointer against
	/// these same rects.
	/// </summary>
	private Rect[] lvlBtnsRect;
	
	// Level Name
	
	private float lblNameLeft = 240;
	private float lblNameTop = 170;
	private float lblNameWidth = 150;
	private float lblNameHeight = 30;
	private float newlblNameLeft;
	private float newlblNameTop;
	private float newlblNameWidth;
	private float newlblNameHeight;
	private Rect lblNameRect;
	private Rect lblNameRectLabel;
	private Rect[] lblNamesRect;
	
	// Level Score
	
	private float lblScoreLeft = 350;
	private float lblScoreTop = 170;
	private float lblScoreWidth = 120;
	private float lblScoreHeight = 30;
	private float newlblScoreLeft;
	private float newlblScoreTop;
	private float newlblScoreWidth;
	private float newlblScoreHeight;
	private Rect lblScoreRect;
	private Rect lblScoreRectLabel;
	private Rect[] lblScoresRect;
	
	// Level Image
	
	private float imageLeft = 153;
	private float imageTop = 520;
	private float imageWidth = 280;
	private float imageHeight = 168;
	private float newimageLeft;
	private float newimageTop;
	private float newimageWidth;
	private float newimageHeight;
	private Rect imageRect;
	
	// Level Image Border
	private float newimageBorderLeft;
	private float newimageBorderTop;
	private float newimageBorderWidth;
	private float newimageBorderHeight;
	private Rect imageBorderRect;
	
	
	// Back Button
	
	private float backBtnLeft = 243;
	private float backBtnTop = 715;
	private float backBtnWidth = 100;
	private float backBtnHeight = 27;
	private float newbackBtnLeft;
	private float newbackBtnTop;
	private float newbackBtnWidth;
	private float newbackBtnHeight;
	private Rect backBtnRect;
	
	// MainMenu
	
	private MainMenu mainMenu;
	public Texture baseTexture;
	public GUIStyle titleStyle;
	public GUIStyle btnStyle;
	public GUIStyle nameStyle;
	public GUIStyle scoreStyle;
	public GUIStyle nameTStyle;
	public GUIStyle scoreTStyle;
	public Texture[] lvlImages;
	public GUIStyle imageBorderStyle;
	private Texture currentLvlImage;
	public Texture separationLine;
	/// <summary>
	/// Hover flag per mission button. At most one is true after CheckOnMouseBtns, and it stays set
	/// after the pointer leaves, so the preview does not reset.
	/// </summary>
	public bool[] onMouseBtn;
	
	//Language
	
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
	
	/// <summary>
	/// Offsets added to the bracket index in ChangeFonts: body text uses the index itself (offset
	/// 0), sub-titles use index + 2 in the arial list, and the title uses index + 18 in the agency
	/// list.
	/// </summary>
	private int incCurrentFont;
	
	private int incCurrentFontSubTitle		= 2;
	private int incCurrentFontTitle			= 18;
				
	/// <summary>
	/// Camera height seen on the previous frame. It starts at 0, so the first Update always counts
	/// as a screen change and picks fonts.
	/// </summary>
	private float lastScreenSize;	
	
	
	void Start ()
	{
		
		// Both lookups depend on scene objects with these names; if either object or component is
		// missing, the field is null and its first use throws.
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		
		Time.timeScale = 1;
		
		mainCamera = Camera.mainCamera;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;

        // The preview shows the first mission's image until the pointer hovers a button.
        currentLvlImage = lvlImages[0];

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
		
		// The arrays are sized here, before the first Update, because UpdateOnScreenChanged writes
		// into them every frame.
		lineRect_Rep = new Rect[(btnsNumbers - 1)];
		
		lvlBtnsRect = new Rect[btnsNumbers];
		
		lblNamesRect = new Rect[btnsNumbers];
		
		lblScoresRect = new Rect[btnsNumbers];
		
		onMouseBtn = new bool[btnsNumbers];
		
		// Row names and scores get 12 pixels of top padding inside their rects.
		nameStyle.padding.top = 12;
		scoreStyle.padding.top = 12;
		
		// XPath into the shared language document; ActualiceData reads the title, btn and label
		// nodes under it.
		xmlTree = "selbevel_language/main_menu/lvlbtns";
					
	}
	
	
	void Update ()
	{

        // The scale factor is computed first because UpdateOnScreenChanged uses it, and
        // ChangeFonts reads screenHeight. The hover test runs last, against the button rects just
        // rebuilt this frame.
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
		ScapeOption();
		
		CheckOnMouseBtns();
	}
	
	void OnGUI ()
	{
		// Drawing stops when another menu screen is active, but Update still runs, so layout and
		// hover tracking continue underneath.
		if (mainMenu.MENUSCREEN != eMenu.PLAY)	
		{
			return;
		}
		
		GUI.depth = 0;
		
		GUI.DrawTexture(baseRect,baseTexture,ScaleMode.StretchToFill);
		
		GUI.Label(titleRect, labelTitle.ToUpper(), titleStyle);
		
		GUI.Label(lblNameRectLabel, labelName.ToUpper(), nameTStyle);
		
		GUI.Label(lblScoreRectLabel, labelPoints.ToUpper(), scoreTStyle);
		
		// Separators are drawn at half opacity, then alpha goes back to 1 so later controls draw
		// opaque.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f); 
		for(int i = 0; i < lineRect_Rep.Length; i++)
		{
			GUI.DrawTexture(lineRect_Rep[i],separationLine,ScaleMode.StretchToFill);
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		
		for(int i = 0; i < btnsNumbers; i++)
		{
			if (GUI.Button(lvlBtnsRect[i], btnMission[i].ToUpper(), btnStyle))
			{
				SoundsUtils.Play("Mouse_click01_snd");
                // The scene name comes from the row index: row 0 loads "level_01_cinematic" and
                // row 6 loads "level_07_cinematic".
                Application.LoadLevel("level_0" + (i + 1) + "_cinematic");
			}
						
			// Best name and score are read from Score_Table by row index, so both arrays need
			// btnsNumbers entries.
			GUI.Label(lblNamesRect[i], Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[i], nameStyle);
			GUI.Label(lblScoresRect[i], Score_Table.LEVEL_MAX_SCORE_ALLTIME[i].ToString(), scoreStyle);
		}
		
		// The border is an empty label styled by imageBorderStyle. It is drawn first, so the image
		// covers its centre and leaves a frame around it.
		GUI.Label(imageBorderRect,string.Empty, imageBorderStyle);
		GUI.DrawTexture(imageRect,currentLvlImage,ScaleMode.StretchToFill);
		
		if (GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle))
		{
			SoundsUtils.Play("Mouse_click01_snd");
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;	
		}
	}
	
	/// <summary>
	/// Rebuilds every rect each frame from base units. Each element's left and top are base-panel
	/// offsets times reasonScr, its size is scaled the same way, and repeated rows step downward
	/// from the first rect at a fixed pitch.
	/// </summary>
	void UpdateOnScreenChanged ()
	{
		
		//
		//		Base
		//
		
		newBaseTop = baseTop * reasonScr;
		newBaseWidth = baseWidth * reasonScr;
		newBaseHeight= baseHeight * reasonScr;
		
		// Centres the panel horizontally; for example, with reasonScr 1 and a 1024-pixel-wide
		// camera, left is (1024 - 586) / 2 = 219.
		newBaseLeft = (mainCamera.pixelWidth - newBaseWidth) / 2;
		
		baseRect = new Rect(newBaseLeft,
							newBaseTop,
							newBaseWidth,
							newBaseHeight);
		
		
		//
		//		Title
		//
		
		newtitleLeft = baseRect.xMin + titleLeft * reasonScr;
		newtitleTop = baseRect.yMin + titleTop * reasonScr;
		newtitleWidth = titleWidth * reasonScr;
		newtitleHeight = titleHeight * reasonScr;
		
		titleRect = new Rect(newtitleLeft,
							 newtitleTop,
							 newtitleWidth,
							 newtitleHeight);
		
		//
		//		Line
		//
		
		newlineLeft = baseRect.xMin + lineLeft * reasonScr;
		newlineTop = baseRect.yMin + lineTop * reasonScr;
		newlineWidth = lineWidth * reasonScr;
		// The separator stays 1 pixel high at any scale.
		newlineHeight = lineHeight;
				
		lineRect = new Rect(newlineLeft,
							newlineTop,
							newlineWidth,
							newlineHeight);
		// Separator i sits (1 + 39 * reasonScr) * (i + 1) below lineRect, so at scale 1 it is 40,
		// 80 and so on up to 240 below it. That matches the 40-unit pitch of the button rows. yMin
		// is set before height, so the height assignment fixes yMax.
		for (int i = 0; i < lineRect_Rep.Length; i++)
		{
			lineRect_Rep[i].xMin = lineRect.xMin;
			lineRect_Rep[i].xMax = lineRect.xMax;
			lineRect_Rep[i].yMin = lineRect.yMin + (lineRect.height + 39 * reasonScr )* (i + 1);
			lineRect_Rep[i].height = lineRect.height;
		}
		
						
		//
		//		Level Buttons
		//
		
		newlvlBtnLeft = baseRect.xMin + lvlBtnLeft * reasonScr;
		newlvlBtnTop = baseRect.yMin + lvlBtnTop * reasonScr;
		newlvlBtnWidth = lvlBtnWidth * reasonScr;
		newlvlBtnHeight = lvlBtnHeight * reasonScr;
		
		lvlBtnRect = new Rect(	newlvlBtnLeft,
								newlvlBtnTop,
								newlvlBtnWidth,
								newlvlBtnHeight);
		
		// Row i starts (10 * reasonScr + button height) * (i + 1) below lvlBtnRect; at scale 1
		// that is 180 + 40 = 220 units from the panel top for row 0 and 460 for row 6. The arrays
		// start as zero rects, so xMin and yMin are set before xMax and yMax to end with the
		// intended size.
		for (int i = 0; i < btnsNumbers; i++)
		{
			lvlBtnsRect[i].xMin = lvlBtnRect.xMin;
			lvlBtnsRect[i].xMax = lvlBtnRect.xMax;
			
			lvlBtnsRect[i].yMin = lvlBtnRect.yMin + (10 * reasonScr + newlvlBtnHeight) * (i + 1);
			lvlBtnsRect[i].yMax = lvlBtnsRect[i].yMin + newlvlBtnHeight;
		}
		
		//
		//		Level Score
		//
		
		newlblScoreLeft = baseRect.xMin + lblScoreLeft * reasonScr;
		newlblScoreTop = baseRect.yMin + lblScoreTop * reasonScr;
		newlblScoreWidth = lblScoreWidth * reasonScr;
		newlblScoreHeight = lblScoreHeight * reasonScr;
		
		lblScoreRect = new Rect(newlblScoreLeft,
								  newlblScoreTop,
								  newlblScoreWidth,
								  newlblScoreHeight);
		
		// The column header starts as a copy of the first score rect. After the rows are laid out
		// from the unmodified rect, the header grows 10 units upward and 10 units to the right.
		lblScoreRectLabel = lblScoreRect;
		
		for (int i = 0; i < btnsNumbers; i++)
		{
			lblScoresRect[i].xMin = lblScoreRect.xMin;
			lblScoresRect[i].xMax = lblScoreRect.xMax;
			
			lblScoresRect[i].yMin = lblScoreRect.yMin + (10 * reasonScr + newlblScoreHeight) * (i + 1);
			lblScoresRect[i].yMax = lblScoresRect[i].yMin + newlblScoreHeight;
		}

		lblScoreRectLabel.yMin = lblScoreRect.yMin - 10 * reasonScr;
		lblScoreRectLabel.xMax = lblScoreRect.xMax + 10 * reasonScr;
		
		//
		//		Level Name
		//
		
		newlblNameLeft = baseRect.xMin + lblNameLeft * reasonScr;
		newlblNameTop = baseRect.yMin + lblNameTop * reasonScr;
		newlblNameWidth = lblNameWidth * reasonScr;
		newlblNameHeight = lblNameHeight * reasonScr;
		
		lblNameRect = new Rect(	newlblNameLeft,
								newlblNameTop,
								newlblNameWidth,
								newlblNameHeight);
		
		lblNameRectLabel = lblNameRect;
		
		
		for (int i = 0; i < btnsNumbers; i++)
		{
			lblNamesRect[i].xMin = lblNameRect.xMin;
			lblNamesRect[i].xMax = lblNameRect.xMax;
			
			lblNamesRect[i].yMin = lblNameRect.yMin + (10 * reasonScr + newlblNameHeight) * (i + 1);
			lblNamesRect[i].yMax = lblNamesRect[i].yMin + newlblNameHeight;
		}
		
		// The name header grows only upward by 10 units; its width stays that of the name column.
		lblNameRectLabel.yMin = lblNameRect.yMin - 10 * reasonScr;
		
		//
		//		Level Image
		//
		
		newimageLeft = baseRect.xMin + imageLeft * reasonScr;
		newimageTop = baseRect.yMin + imageTop * reasonScr;
		newimageWidth = imageWidth * reasonScr;
		newimageHeight = imageHeight * reasonScr;
		
		imageRect = new Rect(	newimageLeft,
								newimageTop,
								newimageWidth,
								newimageHeight);
		
		//
		//		Level Image Border
		//
		
		newimageBorderLeft = newimageLeft - 3;
		// The border is 3 pixels larger than the image on each side, and this margin is not scaled
		// by reasonScr.
		newimageBorderTop = newimageTop - 3;
		newimageBorderWidth = newimageWidth + 6;
		newimageBorderHeight = newimageHeight + 6;
		
		imageBorderRect = new Rect(newimageBorderLeft,
								   newimageBorderTop,
								   newimageBorderWidth,
								   newimageBorderHeight);

		
		//
		//		Back Button
		//
		
		newbackBtnLeft = baseRect.xMin + backBtnLeft * reasonScr;
		newbackBtnTop = baseRect.yMin + backBtnTop * reasonScr;
		newbackBtnWidth = backBtnWidth * reasonScr;
		newbackBtnHeight = backBtnHeight * reasonScr;
		
		backBtnRect = new Rect(	newbackBtnLeft,
								newbackBtnTop,
								newbackBtnWidth,
								newbackBtnHeight);
		
	}
	
	/// <summary>
	/// This runs every frame whatever screen is active, so Escape sets the menu to MAIN_MENU even
	/// while this screen is hidden.
	/// </summary>
	void ScapeOption ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;	
		}
	}
	
	/// <summary>
	/// A three-step handshake. The first call copies the global language, the next call loads the
	/// text and sets langLoaded, and afterwards any change of the global language reloads the text
	/// and adopts the new value. Until the second call, the labels show their single-space
	/// placeholders; while the global language is none, the first step repeats and nothing loads.
	/// </summary>
	void CheckLanguage ()
	{
		
		if (currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if (currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			ActualiceData();
			langLoaded = true;
		}
		
		if (langLoaded && (currentLanguage != SelbevelLanguages.currentLang))
		{
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData ()
	{
		
		// Captions come from the current language document: btn[1] to btn[7] for missions, btn[8]
		// for back, and label[1] and label[2] for the name and points headers. If a node is
		// missing, SelectSingleNode returns null and reading InnerText throws.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		for (int i = 0; i < btnMission.Length; i++)
		{
			btnMission[i] = infoNode.SelectSingleNode("btn[" + (i + 1) + "]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		btnBack = infoNode.SelectSingleNode("btn[8]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		labelName = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelPoints = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		
	}
	
	void ChangeFonts ()
	{

		//		
		//		Change Fonts
		//
		
		if (mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
	
		}
		else
		{
			screenChanged = true;	
		}
		
		// This is stored after the comparison, so each frame compares against the previous one and
		// fonts are reassigned only on frames where the height differs.
		lastScreenSize = mainCamera.pixelHeight;
		
		if (screenChanged)
		{
			// The brackets map the camera height to a base index into the font lists. For a
			// 700-pixel height, the SVGA bracket gives arial[3] for body text, arial[5] for
			// sub-titles and agency[21] for the title. Heights from 864 to 959 share base 8. Below
			// 480 no branch matches, and the styles get whatever fonts were chosen before, or null
			// if none was.
			if (screenHeight >= 480 && screenHeight < 576)			// HVGA-P
			{
				currentFont = allFontsToGame.arial[1 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[1 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[1 + incCurrentFontTitle];
			}
			else if (screenHeight >= 576 && screenHeight < 600)		// qHD-P -- WVGA-P
			{
				currentFont = allFontsToGame.arial[2 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[2 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[2 + incCurrentFontTitle];
			}
			else if (screenHeight >= 600 && screenHeight < 720)		// SVGA
			{
				currentFont = allFontsToGame.arial[3 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[3 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[3 + incCurrentFontTitle];
			}
			else if (screenHeight >= 720 && screenHeight < 768)		// WSVGA
			{
				currentFont = allFontsToGame.arial[5 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[5 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[5 + incCurrentFontTitle];				
			}
			else if (screenHeight >= 768 && screenHeight < 800)		// WXGA - DVGA
			{
				currentFont = allFontsToGame.arial[6 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[6 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[6 + incCurrentFontTitle];
			}
			else if (screenHeight >= 800 && screenHeight < 864)		// WVGA
			{
				currentFont = allFontsToGame.arial[7 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[7 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[7 + incCurrentFontTitle];
			}
			else if (screenHeight >= 864 && screenHeight < 900)		// qHD-L -- DVGA-L
			{
				currentFont = allFontsToGame.arial[8 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[8 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[8 + incCurrentFontTitle];
			}
			else if (screenHeight >= 900 && screenHeight < 960)		// HD wxga
			{
				currentFont = allFontsToGame.arial[8 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[8 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[8 + incCurrentFontTitle];
			}
			else if (screenHeight >= 960 && screenHeight < 1024)	// HD wxga
			{
				currentFont = allFontsToGame.arial[9 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[9 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[9 + incCurrentFontTitle];
			}
			else if (screenHeight >= 1024)							// HD fullhd
			{
				currentFont = allFontsToGame.arial[10 + incCurrentFont];
				currentFontSubTitle = allFontsToGame.arial 	[10 + incCurrentFontSubTitle];
				currentFontTitle = allFontsToGame.agency	[10 + incCurrentFontTitle];
			}
			
			// Buttons, names and scores share the body font, the column headers take the sub-title
			// font, and the title takes its own.
			btnStyle.font = currentFont;
			nameStyle.font = currentFont;
			scoreStyle.font = currentFont;
			nameTStyle.font = currentFontSubTitle;
			scoreTStyle.font = currentFontSubTitle;
			
			titleStyle.font = currentFontTitle;
		}
		
	}
	
	/// <summary>
	/// Input.mousePosition counts y from the bottom and GUI rects count from the top, so y is
	/// flipped against the camera height before testing. While the pointer is inside button i, all
	/// other flags are cleared. Only on the first frame of hovering does the preview switch to
	/// lvlImages[i].
	/// </summary>
	void CheckOnMouseBtns ()
	{
		for (int i = 0; i < btnsNumbers; i++)
		{
			if (Input.mousePosition.x >= lvlBtnsRect[i].xMin)
			{
				if (Input.mousePosition.x <= lvlBtnsRect[i].xMax)
				{
					if (mainCamera.pixelHeight - Input.mousePosition.y >= lvlBtnsRect[i].yMin)
					{
						if (mainCamera.pixelHeight - Input.mousePosition.y <= lvlBtnsRect[i].yMax)
						{
							
							for (int a = 0; a < btnsNumbers; a++)
							{
								if (i != a)
								{
									onMouseBtn[a] = false;
								}
							}
							
							if (!onMouseBtn[i])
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
