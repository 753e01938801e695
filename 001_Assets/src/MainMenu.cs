/*
 * Draws the main menu background and five buttons, and owns MENUSCREEN, the value the other menu
 * screens check before drawing. Options, Credits and Manual switch MENUSCREEN, Play loads another
 * scene, and Exit quits the application. Each frame, Update reads the camera height, calls
 * UpdateOnScreenChanged, reloads button labels from the language XML when
 * SelbevelLanguages.currentLang changes, and resizes the button font when the height changes. The
 * load-once-then-reload language sequence and the height bands for fonts match MainManual, without
 * the size offsets.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;

public partial class MainMenu : MonoBehaviour 
{
	public Texture backgroundVertical;
	
	/// <summary>
	/// MainLanguageOptions and MainManual find this component on "MenuBtnsGO" and return early from
	/// OnGUI unless MENUSCREEN holds their screen. MainManual's back button sets it back to
	/// MAIN_MENU.
	/// </summary>
	public eMenu MENUSCREEN = eMenu.MAIN_MENU;
	
	public GUIStyle btnStyle;
	
	private Camera mainCamera;
	
	private float reasonScr;

	private SelbevelLanguage currentLanguage;
	
	private bool langLoaded;
	
	private XmlNode infoNode;
	
	private string xmlTree;

	
	//============== Buttons Texts
	
	private string infoBtn1 = " ";
	
	private string infoBtn2 = " ";
	
	private string infoBtn3 = " ";
	
	private string infoBtn4 = " ";
	
	private string infoBtn6 = " ";
	
	//Base
	
	private float baseWidth = 350;
	
	private float baseHeight = 768;
	
	//Play Btn
	
	private float playBtnLeft = 22;
	
	private float playBtnTop = 240;
	
	private float playBtnWidth = 305;
	
	private float playBtnHeight = 43; 
	
	//Options Btn
	
	private float optionsBtnLeft = 22;
	
	private float optionsBtnTop = 310;
	
	private float optionsBtnWidth = 305;
	
	private float optionsBtnHeight = 43; 
	

	//Credits Btn
	
	private float creditsBtnLeft = 22;
	
	private float creditsBtnTop = 380;
	
	private float creditsBtnWidth = 305;
	
	private float creditsBtnHeight = 43; 
	

	//Manual Btn
	
	private float manualBtnLeft = 22;
	
	private float manualBtnTop = 450;
	
	private float manualBtnWidth = 305;
	
	private float manualBtnHeight = 43; 
	
	
	//Exit Btn
	
	private float exitBtnLeft = 22;
	
	private float exitBtnTop = 520;
	
	private float exitBtnWidth = 305;
	
	private float exitBtnHeight = 43; 
	
	
	
	private AllFontsToGame allFontsToGame;
	
    private bool screenChanged; // globally used
	
	private Font currentFont;
	
	/// <summary>
	/// It starts at 0, so the first ChangeFonts call counts as a change and sets the button font.
	/// </summary>
	private float lastScreenSize; // used to test whether resolution changed.
	
	private float screenHeight;
	
	/////////////////// NEW GUI SIZES 
	
	// Base
	
	private float baseTop;
	
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;

	// Play Btn
	
	
	private float newPlayBtnLeft;
	private float newPlayBtnTop;
	private float newPlayBtnWidth;
	private float newPlayBtnHeight;
	private Rect playBtnRect;
	
	// Options Btn
	
	private float newOptionsBtnLeft;
	private float newOptionsBtnTop;
	private float newOptionsBtnWidth;
	private float newOptionsBtnHeight;
	private Rect optionsBtnRect;
	
	// Credits Btn
	
	private float newCreditsBtnLeft;
	private float newCreditsBtnTop;
	private float newCreditsBtnWidth;
	private float newCreditsBtnHeight;
	private Rect creditsBtnRect;
	
	// Manual Btn
	
	private float newManualBtnLeft;
	private float newManualBtnTop;
	private float newManualBtnWidth;
	private float newManualBtnHeight;
	private Rect manualBtnRect;
	
	// Exit Btn
	
	private float newExitBtnLeft;
	private float newExitBtnTop;
	private float newExitBtnWidth;
	private float newExitBtnHeight;
	private Rect exitBtnRect;

	
	
	void Start()
	{
				
				Time.timeScale = 1.0f; // returning from another levels leaves timeScale 0 (paused)
				
				mainCamera = Camera.mainCamera;				
				allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame))as AllFontsToGame;
				

				// btnStyle
				btnStyle.wordWrap = true;
				btnStyle.clipping = TextClipping.Clip;
				btnStyle.normal.textColor = Color.white;
				btnStyle.alignment = TextAnchor.MiddleCenter;
				
				xmlTree = "selbevel_language/main_menu/mainbtns";


				

	}
	
	void Update() 
	{

		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT; // The height is determined as a function of GUIBaseResolution.HEIGHT
		
		screenHeight = mainCamera.pixelHeight;
		
		UpdateOnScreenChanged();
		
		CheckLanguage();
		
		ChangeFonts();
		
		ScapeOption();
		
	}
	
	void OnGUI() 
	{
		if(MENUSCREEN != eMenu.MAIN_MENU)
        {
			return;   
        }
			
		
		// Depth 0 is behind MainLanguageOptions at -5 and MainManual at -200.
		GUI.depth = 0;
		
		GUI.DrawTexture (baseRect, backgroundVertical, ScaleMode.StretchToFill); //Base

		
		if(GUI.Button(playBtnRect, infoBtn1.ToUpper(), btnStyle))
		{
						
			SoundsUtils.Play("Mouse_click01_snd");
			
			// Loading a scene leaves the menu, so the clicks below only switch screens within it.
			Application.LoadLevel("level_07_loadingIn");
		}

		if(GUI.Button(optionsBtnRect, infoBtn2.ToUpper(), btnStyle)) 
		{
						
			SoundsUtils.Play("Mouse_click01_snd");
			
			MENUSCREEN = eMenu.OPTIONS;
			
		}

		if(GUI.Button(creditsBtnRect, infoBtn3.ToUpper(), btnStyle)) 
		{

			SoundsUtils.Play("Mouse_click01_snd");

			MENUSCREEN = eMenu.CREDITS;

		}
		
		if(GUI.Button(manualBtnRect, infoBtn6.ToUpper(), btnStyle)) 
		{

			SoundsUtils.Play("Mouse_click01_snd");

			MENUSCREEN = eMenu.MANUAL;

		}
		
		if(GUI.Button(exitBtnRect, infoBtn4.ToUpper(), btnStyle))
        {

			SoundsUtils.Play("Mouse_click01_snd");

			Application.Quit(); 


		}
	

		
	}// End Gui
	
	void ScapeOption()
	{
		
		if (Input.GetKeyDown(KeyCode.Escape) && MENUSCREEN == eMenu.MAIN_MENU) {

		}


	}
	
	
	void CheckLanguage()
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
	
	/// <summary>
	/// Each label comes from the btn element with the matching 1-based position. If a node is
	/// missing, SelectSingleNode returns null and the call throws, which leaves the later labels
	/// unset.
	/// </summary>
	void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				
		infoBtn1 = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		infoBtn2 = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		infoBtn3 = infoNode.SelectSingleNode("btn[3]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		infoBtn4 = infoNode.SelectSingleNode("btn[4]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		infoBtn6 = infoNode.SelectSingleNode("btn[6]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		

	}
	
	/// <summary>
	/// Same height bands as MainManual, with no title offset. For example, a height of 1080 falls
	/// in the last band and gives arial[10]. Below 480, or when the band's font is already set,
	/// currentFont keeps its previous value.
	/// </summary>
	void ChangeFonts()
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
        if(screenHeight >= 480 && screenHeight < 576 && btnStyle.font != allFontsToGame.arial[1])
        {
			currentFont = allFontsToGame.arial[1]; // screen may vary from 480 to 575
        }else if(screenHeight >= 576 && screenHeight < 600  && btnStyle.font != allFontsToGame.arial[2])
		{
			currentFont = allFontsToGame.arial[2]; // screen may vary from 576 to 599
        }else if(screenHeight >= 600 && screenHeight < 720  && btnStyle.font != allFontsToGame.arial[3])
		{
			currentFont = allFontsToGame.arial[3]; // screen may vary from 600 to 719
		
		}else if(screenHeight >= 720 && screenHeight < 768 && btnStyle.font != allFontsToGame.arial[5])
		{
			currentFont = allFontsToGame.arial[5]; // screen may vary from 720 to 767
		
		}else if(screenHeight >= 768 && screenHeight < 800  && btnStyle.font != allFontsToGame.arial[6])
		{
			currentFont = allFontsToGame.arial[6]; // screen may vary from 768 to 799
        }else if(screenHeight >= 800 && screenHeight < 864  && btnStyle.font != allFontsToGame.arial[7])
		{
			currentFont = allFontsToGame.arial[7]; // screen may vary from 800 to 863
		
		}else if(screenHeight >= 864 && screenHeight < 900 && btnStyle.font != allFontsToGame.arial[8])
		{
			currentFont = allFontsToGame.arial[8]; // screen may vary from 864 to 899
		
		}else if(screenHeight >= 900 && screenHeight < 960 && btnStyle.font != allFontsToGame.arial[8])
		{
			currentFont = allFontsToGame.arial[8]; // screen may vary from 900 to 959
		
		}else if(screenHeight >= 960 && screenHeight < 1024 && btnStyle.font != allFontsToGame.arial[9])
		{
			currentFont = allFontsToGame.arial[9]; // screen may vary from 960 to 1023
		
		}else if(screenHeight >= 1024 && btnStyle.font != allFontsToGame.arial[10])
		{
			currentFont = allFontsToGame.arial[10]; // screen may be bigger than 1024
		}
		

		
		// Runs after the band checks, so the previous font is reapplied when no band chose a new
		// one.
		btnStyle.font = currentFont;
		
	}
	
}
