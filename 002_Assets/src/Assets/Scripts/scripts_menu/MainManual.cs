/*
 * Draws the manual screen with Unity's immediate-mode GUI: a background, a scrollable text area
 * holding the manual's first topic, and a back button. Each frame, Update rescales the background,
 * panel and button from base units by the camera height. It also loads localized text once the
 * language is known, reloads it on changes, and swaps fonts when the height changes. OnGUI draws
 * only while the shared MainMenu is on MANUAL and the text has been loaded; the back button sets
 * the menu to MAIN_MENU.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

public class MainManual : MonoBehaviour
{
	
	public Texture backgroundVertical;
	public Texture basePageTexture;
	
	private Camera mainCamera;
	
	//
	//		Screen Proportions
	//
	private float reasonSrc;
	
	//
	//		BACKGROUND
	//
	private float bkgrTop = 0;
	private float newbkgrLeft, newbkgrTop, newbkgrWidth, newbkgrHeight;
	private float bkgrWidth = 800;
	private float bkgrHeight = 768;
	private Rect bkgrRect;
	
	//
	//		BASE
	//
	private float baseTop = 70;
	private float baseWidth = 600;
	private float baseHeight = 600;
	private float newBaseLeft,newBaseTop,newBaseWidth,newBaseHeight;
	private Rect baseRect;
	
	//
	//		STYLES
	//
	
	
	
	public GUIStyle btnStyle;
	public GUIStyle scrollStyle;
	
	/// <summary>
	/// These two styles are created in code rather than assigned in the inspector, and get their
	/// settings and fonts only from this script.
	/// </summary>
	GUIStyle labelTitleStyle = new GUIStyle();
	GUIStyle labelStyle = new GUIStyle();
	
	
	//
	//		BACK BUTTON
	//
	
	private float backBtnLeft = 250;
	private float backBtnTop = 620;
	private float backBtnWidth = 100;
	private float backBtnHeight = 25;
	private float newbackBtnLeft;
	private float newbackBtnTop;
	private float newbackBtnWidth;
	private float newbackBtnHeight;
	private Rect backBtnRect;
	
	//
	//		Language
	//
	
	private SelbevelLanguage currentLanguage;
	private MainMenu mainMenu;
	private bool langLoaded;
	private XmlNode infoNode;
	private XmlNode manualNode;
	
	private string xmlTree;
	private string xmlTreeManual;
	
	private string btnBack = " ";
	private string text = " ";
	
	
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	/// <summary>
	/// The title font sits five steps above the body font in the arial list; the body font uses the
	/// bracket index itself, because increaseFont stays 0.
	/// </summary>
	private int increaseTitleFont 		= 5;
	private int increaseFont;
	private float lastScreenSize;
	public float wideScreenCorrection;
	private float screenHeight;
	
	
	//
	//		SCROLLVIEW
	//
	
	private Vector2 scrollView = new Vector2();
	
	
	void Start ()
	{
		
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		
		mainCamera = Camera.mainCamera;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
	
		// The back caption comes from the language document, while the manual body comes from a
		// separate manual document with its own root.
		xmlTree = "selbevel_language/main_menu/manual";
		xmlTreeManual = "selbevel_manual";
		
		// Style Titulo
		
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Clip;
		labelTitleStyle.normal.textColor = Color.white;
		labelTitleStyle.alignment = TextAnchor.MiddleCenter;
		
		// Style General de GUIStyle
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperRight;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.UpperCenter;
		
		scrollStyle.wordWrap = true;
		scrollStyle.clipping = TextClipping.Clip;
		scrollStyle.normal.textColor = Color.white;
		scrollStyle.alignment = TextAnchor.UpperLeft;

	}
	
	
	void Update ()
	{
		// screenHeight and reasonSrc are set before the layout and font steps that read them.
		screenHeight = mainCamera.pixelHeight;
		
		// HORIZONTAL 	480x320 - 800x480 - 800x600 - 1024x600 - 1024x768
		// VERTICAL		320x480 - 480x800 - 600x800 - 600x1024 - 768x1024
		
		reasonSrc = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
	}
	
	void UpdateOnScreenChanged ()
	{
		//
		//		BACKGROUND
		//
		
		newbkgrTop = bkgrTop * reasonSrc;
		newbkgrWidth = bkgrWidth * reasonSrc;
		newbkgrHeight = bkgrHeight * reasonSrc;
		
		// The background and the panel are both centred horizontally; with reasonSrc 1 on a
		// 1024-pixel-wide camera, the 800-unit background starts at 112 and the 600-unit panel at
		// 212.
		newbkgrLeft = (mainCamera.pixelWidth - newbkgrWidth) / 2;
		
		bkgrRect = new Rect(newbkgrLeft,
						    newbkgrTop,
							newbkgrWidth,
							newbkgrHeight);
		
		//
		//		BASE
		//
		
		newBaseTop = baseTop * reasonSrc;
		newBaseWidth = baseWidth * reasonSrc;
		newBaseHeight= baseHeight * reasonSrc;
		
		newBaseLeft = (mainCamera.pixelWidth - newBaseWidth) / 2;
		
		baseRect = new Rect(newBaseLeft,
							newBaseTop,
							newBaseWidth,
							newBaseHeight);
		
		//
		//		Back Button
		//
		
		newbackBtnLeft = baseRect.xMin + backBtnLeft * reasonSrc;
		// The button's 620-unit top offset exceeds the 600-unit panel height, so at scale 1 it
		// sits 20 units below the scroll panel.
		newbackBtnTop = baseRect.yMin + backBtnTop * reasonSrc;
		newbackBtnWidth = backBtnWidth * reasonSrc;
		newbackBtnHeight = backBtnHeight * reasonSrc;
		
		backBtnRect = new Rect(	newbackBtnLeft,
								newbackBtnTop,
								newbackBtnWidth,
								newbackBtnHeight);
		
	}
	
	void OnGUI ()
	{
		/*******************************
		 * 
		 * 		MENU AYUDA
		 * 
		 * *****************************/
		
		if (mainMenu.MENUSCREEN != eMenu.MANUAL)
		{
			return;
		}
		
		// Nothing is drawn until ActualiceData has run, so the placeholder text never shows.
		if (!langLoaded)
		{
			return;
		}
		
		// A depth of -200 is lower than the level screen's 0, so in Unity's ordering this GUI
		// draws on top of it.
		GUI.depth = -200;

		GUI.DrawTexture(bkgrRect,backgroundVertical,ScaleMode.StretchToFill);
			
		// The content is a fixed 2000 units high and 20 units narrower than the panel, leaving
		// room for the always-shown vertical scrollbar. Text beyond that height is clipped by
		// scrollStyle.
		scrollView = GUI.BeginScrollView(baseRect, scrollView, new Rect(0,
																		0,
																		baseRect.width - 20,
																		2000),false,true);
		
		// TextArea returns the possibly edited string, which is stored back into text. Edits
		// persist until the next language reload replaces them.
		text = GUI.TextArea(new Rect(0,
							   		0,
							   		baseRect.width - 20,
							   		2000),text, scrollStyle);
		
		GUI.EndScrollView();	
		
		if (GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle))
		{
			SoundsUtils.Play("Mouse_click01_snd");
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;	
		}
	}
	
	void CheckLanguage ()
	{
		
		// The first call copies the global language, the next call loads text and sets langLoaded,
		// and later changes of the global language trigger a reload.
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
		
		
		//
		//		General
		//
		
		infoNode 			= SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		manualNode 			= SelbevelManual.manual.SelectSingleNode(xmlTreeManual);
		
		btnBack				= infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);

		
		// Only the first topic's text is loaded; a missing node makes the InnerText access throw.
		text				= manualNode.SelectSingleNode("topic[1]/text/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		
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
		
		lastScreenSize = mainCamera.pixelHeight;
		
		if (screenChanged)
		{
			
			// Each branch also requires labelStyle not to hold that bracket's base font yet. Once
			// a bracket has been applied, labelStyle holds arial[n], so a later height change
			// inside the same bracket matches no branch and keeps the current fonts. For example,
			// 700 pixels gives body arial[3] and title arial[8].
			if (screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])		// HVGA-P
			{
				currentTitleFont = allFontsToGame.arial[1+increaseTitleFont];
				currentFont = allFontsToGame.arial[1+increaseFont];
			}
			else if (screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])	// qHD-P -- WVGA-P
			{
				currentTitleFont = allFontsToGame.arial[2+increaseTitleFont];
				currentFont = allFontsToGame.arial[2+increaseFont];
			}
			else if (screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])	// SVGA
			{
				currentTitleFont = allFontsToGame.arial[3+increaseTitleFont];
				currentFont = allFontsToGame.arial[3+increaseFont];			
			}
			else if (screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])	// WSVGA
			{
				currentTitleFont = allFontsToGame.arial[5+increaseTitleFont];
				currentFont = allFontsToGame.arial[5+increaseFont];				
			}
			else if (screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])	// WXGA - DVGA
			{
				currentTitleFont = allFontsToGame.arial[6+increaseTitleFont];
				currentFont = allFontsToGame.arial[6+increaseFont];					
			}
			else if (screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])	// WVGA
			{
				currentTitleFont = allFontsToGame.arial[7+increaseTitleFont];
				currentFont = allFontsToGame.arial[7+increaseFont];					
			}
			else if (screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])	// qHD-L -- DVGA-L
			{
				currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
				currentFont = allFontsToGame.arial[8+increaseFont];					
			}
			else if (screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])	// HD wxga
			{
				currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
				currentFont = allFontsToGame.arial[8+increaseFont];					
			}
			else if (screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])// HD wxga
			{
				currentTitleFont = allFontsToGame.arial[9+increaseTitleFont];
				currentFont = allFontsToGame.arial[9+increaseFont];					
			}
			else if (screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])					// HD fullhd
			{
				currentTitleFont = allFontsToGame.arial[10+increaseTitleFont];
				currentFont = allFontsToGame.arial[10+increaseFont];					
			}
		
			labelTitleStyle.font 	= currentTitleFont;	
			
			labelStyle.font 		= currentFont;
			btnStyle.font 			= currentFont;
			scrollStyle.font		= currentFont;
		}
		
	}
}
