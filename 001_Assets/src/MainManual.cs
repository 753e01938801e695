/*
 * Shows the manual screen of the main menu: a background, a scrollable text area bound to
 * SelbevelManual.text, and a back button that returns to MAIN_MENU. Each frame, Update reads the
 * camera height, calls UpdateOnScreenChanged, reloads the button label when
 * SelbevelLanguages.currentLang changes, and picks Arial sizes from AllFontsToGame when the height
 * changes. OnGUI draws nothing until the label has loaded and the menu is on MANUAL. The styles
 * set up in Start are kept, and only their fonts are swapped later.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Xml;

public partial class MainManual : MonoBehaviour {

	public Texture backgroundVertical;
	
	public Texture basePageTexture;
	
	private Camera mainCamera;
	
	private float reasonSrc;
	
	private GUIStyle labelTitleStyle = new GUIStyle();
	
	
	private GUIStyle labelStyle = new GUIStyle();
	
	public GUIStyle btnStyle;
	
	public GUIStyle scrollStyle;
	
	private SelbevelLanguage currentLanguage;
	
	private bool langLoaded;
	
	private XmlNode infoNode;
	
	private string xmlTree;
	
	
	/// <summary>
	/// Holds a single space until ActualiceData reads the translated label.
	/// </summary>
	private string btnBack = " ";
	
	
	private AllFontsToGame allFontsToGame;
    private bool screenChanged; // globally used
	
	public Font currentTitleFont;
	
	public Font currentFont;
	
	/// <summary>
	/// Offset added to the size index for titles, so a title takes the entry five places further
	/// along allFontsToGame.arial than body text.
	/// </summary>
	private int increaseTitleFont = 5; 
	
	/// <summary>
	/// At 0, body text uses the band's own entry, which is also the entry compared against
	/// labelStyle.font.
	/// </summary>
	private int increaseFont = 0;
	
	/// <summary>
	/// It starts at 0, so the first ChangeFonts call sees a change whenever the camera height is
	/// nonzero, and fonts get assigned.
	/// </summary>
	private float lastScreenSize; // used to test whether resolution changed.
	
	public float wideScreenCorrection;                                                                                                      
	
	private float screenHeight;
	
	// Background
	
	private float bkgrTop;
		
	private float bkgrWidth = 800f; //This is setted explicitly because we will use the this texture with {scaleMode.StretchToFill, true, 800/768} ratio.
	
	private float bkgrHeight = 768f;
	
	
	private float newbkgrLeft;
	
	private float newbkgrTop;
	
	private float newbkgrWidth;
	
	private float newbkgrHeight;
	
	private Rect bkgrRect;
	
	//Chile Base
	
	
	private float baseTop = 70; 
	
	private float baseWidth = 600; 
	
	private float baseHeight = 600; 
	
	
	private float newBaseLeft;
	
	private float newBaseTop;
	
	private float newBaseWidth;
	
	private float newBaseHeight;
	
	private Rect baseRect; // Center Base
	
	// Back Button
	
	private float backBtnLeft = 250;
	
	private float backBtnTop = 620;
	
	private float backBtnWidth = 100;
	
	private float backBtnHeight = 25; 
	
	
	private float newbackBtnLeft;
	
	private float newbackBtnTop;
	
	private float newbackBtnWidth;
	
	private float newbackBtnHeight;
	
	private Rect backBtnRect;
	
	//Scroll View
	private Vector2 scrollView;
	
	
	
	
	private MainMenu mainMenu;
	
    	
	void Start()
	{
				
				mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu))as MainMenu;
				mainCamera = Camera.mainCamera;
				allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame))as AllFontsToGame;
									
				xmlTree = "selbevel_language/main_menu/manual";

				
				// TitleStyle
				labelTitleStyle.wordWrap = true;
				labelTitleStyle.clipping = TextClipping.Clip;
				labelTitleStyle.normal.textColor = Color.white;
				labelTitleStyle.alignment = TextAnchor.MiddleCenter;
				
				// Label
				labelStyle.wordWrap = true;
				labelStyle.clipping = TextClipping.Clip;
				labelStyle.normal.textColor = Color.white;
				labelStyle.alignment = TextAnchor.UpperRight;
				
				// btnStyle
				btnStyle.wordWrap = true;
				btnStyle.clipping = TextClipping.Clip;
				btnStyle.normal.textColor = Color.white;
				btnStyle.alignment = TextAnchor.UpperCenter;
				
				// scrollStyle
				scrollStyle.wordWrap = true;
				scrollStyle.clipping = TextClipping.Clip;
				scrollStyle.normal.textColor = Color.white;
				scrollStyle.alignment = TextAnchor.UpperLeft;
				
	}
	
	void Update () 
	{

		screenHeight = mainCamera.pixelHeight;
	
		reasonSrc = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT; // The height is determined as a function of GUIBaseResolution.HEIGHT
		
		UpdateOnScreenChanged();
		
		CheckLanguage();
		
		ChangeFonts();

	}

	void OnGUI () 
	{
		
		if(mainMenu.MENUSCREEN != eMenu.MANUAL)
        {
			return;      
        }
		
		if(!langLoaded)
		{
			return;
		}
			
		// At -200 the manual draws above controls with a higher depth, such as MainLanguageOptions
		// at -5 and MainMenu at 0.
		GUI.depth = - 200;
		
		GUI.DrawTexture ( bkgrRect, backgroundVertical, ScaleMode.StretchToFill); // Main Body background
		
		
		// The content is fixed at 2000 pixels tall and is 20 pixels narrower than the viewport,
		// which leaves room for the vertical scrollbar that the final true argument always shows.
		scrollView = GUI.BeginScrollView(baseRect, scrollView , new Rect(0, 0, baseRect.width - 20, 2000), false, true);
		
		// GUI.TextArea returns the possibly edited string, and writing it back makes any typing
		// change SelbevelManual.text itself.
		SelbevelManual.text = GUI.TextArea(new Rect(0, 0, baseRect.width - 20, 2000), SelbevelManual.text, scrollStyle);
					
		GUI.EndScrollView();

					
		// Right From Title
				
		if(GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle)) 
		{		
			// Changing MENUSCREEN makes this OnGUI return early from the next pass, and MainMenu
			// draws instead.
			SoundsUtils.Play("Mouse_click01_snd");	
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
		}
	}
	
	/// <summary>
	/// Same three-step sequence as in the other menu screens: record the language, load once, then
	/// reload whenever currentLang changes.
	/// </summary>
	void CheckLanguage ()
	{
		if(currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
				
		}else if(currentLanguage != SelbevelLanguage.none && !langLoaded)
		{				
				
				ActualiceData();
				
				langLoaded = true;		
		}
		
		
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang )
		{
				
			ActualiceData();
			
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}

	void ActualiceData ()
	{
		// Assign text
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		// Only the first btn element is read. A missing node makes SelectSingleNode return null
		// and this line throw.
		btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Works only on frames where pixelHeight differs from the last frame. It then picks a height
	/// band and skips any band whose base font is already on labelStyle. For example, a height of
	/// 700 falls in 600–719 and gives the title arial[8] and the body arial[3]. The bands 864–899
	/// and 900–959 both use index 8.
	/// </summary>
	void ChangeFonts ()
	{

		// First test whether screen settings were changed
		
		 if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
			
		}else
		{
			screenChanged = true;

		}
		
		
		lastScreenSize = mainCamera.pixelHeight;
		
		
		if(!screenChanged)
		{
			return;// Do not even test further
		}
		
		// Now actualice the Font
		
    	if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
       	{
			currentTitleFont = allFontsToGame.arial[1 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[1 + increaseFont]; // screen may vary from 480 to 575
					       
        }else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
		{
			currentTitleFont = allFontsToGame.arial[2 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[2 + increaseFont]; // screen may vary from 576 to 599
        }
    	else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
		{
			currentTitleFont = allFontsToGame.arial[3 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[3 + increaseFont]; // screen may vary from 600 to 719
		
		}else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])
		{
			currentTitleFont = allFontsToGame.arial[5 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[5 + increaseFont]; // screen may vary from 720 to 767
		
		}else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
		{
			currentTitleFont = allFontsToGame.arial[6 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[6 + increaseFont]; // screen may vary from 768 to 799
        }
    	else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
		{
			currentTitleFont = allFontsToGame.arial[7 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[7 + increaseFont]; // screen may vary from 800 to 863
		
		}else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
		{
			currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[8 + increaseFont]; // screen may vary from 864 to 899
		
		}else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
		{
			currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[8 + increaseFont]; // screen may vary from 900 to 959
		
		}else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
		{
			currentTitleFont = allFontsToGame.arial[9 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[9 + increaseFont]; // screen may vary from 960 to 1023
		
		}else if(screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
		{
			currentTitleFont = allFontsToGame.arial[10 + increaseTitleFont];
			
			currentFont = allFontsToGame.arial[10 + increaseFont]; // screen may be bigger than 1024
		}
				
		

		
		// These assignments run even when no band matched, for example below 480. In that case the
		// styles get whatever currentTitleFont and currentFont already hold, which may be the
		// values set in the Inspector.
		labelTitleStyle.font = currentTitleFont;
		
		labelStyle.font = currentFont;
		
		btnStyle.font = currentFont;
		
		scrollStyle.font = currentFont;

	}
	
	
}
