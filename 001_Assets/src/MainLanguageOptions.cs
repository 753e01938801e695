/*
 * Draws the language drop-down on the options screen of the main menu and records the choice in
 * languageToApply and selbevel_languageToApply. Start sets up the two label styles, builds three
 * parallel arrays sized by SelbevelLanguages.languageLength, fills the enum array, and starts a
 * coroutine that waits for the translated names. Each frame, Update copies the font from
 * MainOptions, calls UpdateOnScreenChanged, tracks the mouse over the open list, and reloads the
 * names whenever SelbevelLanguages.currentLang changes. OnGUI draws only while MainMenu.MENUSCREEN
 * is OPTIONS.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;

public partial class MainLanguageOptions : MonoBehaviour {
	
	public GUIStyle currentResLabel;
	
	Camera mainCamera;
	
	private MainOptions mainOptions;

	/// <summary>
	/// Text shown on the closed drop-down button. It is set together with selbevel_languageToApply,
	/// both in CheckCurrentLanguage and when an entry is clicked in OnGUI.
	/// </summary>
	public string languageToApply;
	
	public SelbevelLanguage selbevel_languageToApply;
	

	private float resLabelLeft = 340;
	
	private float resLabelTop = 487;
	
	private float resLabelWidth = 200;
	
	private float resLabelHeight = 25; 
	
	// Updated
	
	private float newResLabelLeft;
	
	private float newResLabelTop;
	
	private float newResLabelWidth;
	
	private float newResLabelHeight;
	
	Rect resLabelRect;
	
	//Displacement in content with padding
	private float padResLabelLeft = 15; 
	
	private float newPadResLabelLeft;
	
	private float padResLabelTop = 4;
	
	private float newPadResLabelTop;

	//Expanded List
	private bool listExpanded;
	
	public GUIStyle labelDisplayed;
	
	//List of Languages
	private Rect[] optionsRect;
	
	private SelbevelLanguage currentLanguage;
	
	private bool langLoaded;
	
	/// <summary>
	/// Stays null until the first ActualiceData call, and CheckCurrentLanguage polls it to know
	/// when the names are ready.
	/// </summary>
	private XmlNode infoNode;
	
	private string xmlTree;
	
	//Array for Language
	private string[] languages;
	
	// Array for Languages
	private SelbevelLanguage[] selbevel_languages;
	
	//Menu System
	private MainMenu mainMenu;
	
	private float reasonScr;

	void Start () 
	{
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu))as MainMenu;
		mainCamera = Camera.mainCamera;
		
		mainOptions = gameObject.GetComponent(typeof(MainOptions))as MainOptions;
		
		// XPath positions are 1-based, so option[6] selects the sixth option element under
		// options.
		xmlTree = "selbevel_language/main_menu/options/option[6]";
		
		// languageStyle
		currentResLabel.wordWrap = true;
		currentResLabel.clipping = TextClipping.Clip;
		currentResLabel.normal.textColor = Color.white;
		currentResLabel.alignment = TextAnchor.UpperLeft;
		
		// labelDisplayStyle
		labelDisplayed.wordWrap = true;
		labelDisplayed.clipping = TextClipping.Clip;
		labelDisplayed.normal.textColor = Color.white;
		labelDisplayed.alignment = TextAnchor.UpperLeft;
		
		
		// All three arrays share the same length, so an index i names the same language in each of
		// them.
		optionsRect = new Rect[(int)SelbevelLanguages.languageLength];
		
		languages = new string[(int)SelbevelLanguages.languageLength];
		
		selbevel_languages  = new SelbevelLanguage[(int)SelbevelLanguages.languageLength];
		
		// This must run before any entry can be clicked, because OnGUI copies the enum value out
		// of selbevel_languages.
		SelbevelLanguagesArray();
		
		// The coroutine has to wait, because CheckLanguage calls ActualiceData no earlier than the
		// second Update. On the first Update it only records currentLang.
		StartCoroutine(CheckCurrentLanguage());
		
		
	}
	
	/// <summary>
	/// Yields one frame at a time until infoNode is set. It then maps
	/// LangSettings.SELBEVEL_LANGUAGE to the index used by SelbevelLanguagesArray; for example,
	/// en_US gives languages[1]. If no branch matches, both fields keep their earlier values.
	/// </summary>
	public IEnumerator CheckCurrentLanguage()
	{
		while(infoNode == null)
		{
			yield return 0;
		}
				
		if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.es_CL)
		{
			languageToApply = languages[0]; 
			selbevel_languageToApply = SelbevelLanguage.es_CL;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.en_US)
		{
			languageToApply = languages[1];
			selbevel_languageToApply = SelbevelLanguage.en_US;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.mp_CL)
		{
			languageToApply = languages[2];
			selbevel_languageToApply = SelbevelLanguage.mp_CL;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X4)
		{
			languageToApply = languages[3];
			selbevel_languageToApply = SelbevelLanguage.xx_X4;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X5)
		{
			languageToApply = languages[4];
			selbevel_languageToApply = SelbevelLanguage.xx_X5;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X6)
		{
			languageToApply = languages[5];
			selbevel_languageToApply = SelbevelLanguage.xx_X6;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X7)
		{
			languageToApply = languages[6];
			selbevel_languageToApply = SelbevelLanguage.xx_X7;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X8)
		{
			languageToApply = languages[7];
			selbevel_languageToApply = SelbevelLanguage.xx_X8;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X9)
		{
			languageToApply = languages[8];
			selbevel_languageToApply = SelbevelLanguage.xx_X9;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_10)
		{
			languageToApply = languages[9];
			selbevel_languageToApply = SelbevelLanguage.xx_10;
			
		}
	}
	
	/// <summary>
	/// Fills the enum array in a fixed order. Each length guard skips indexes past the end, so a
	/// smaller languageLength drops the trailing languages rather than throwing.
	/// </summary>
	void SelbevelLanguagesArray()
	{
		if(selbevel_languages.Length > 0)
		{
			selbevel_languages[0] = SelbevelLanguage.es_CL;
		}
		
		if(selbevel_languages.Length > 1)
		{
			selbevel_languages[1] = SelbevelLanguage.en_US;
		}
		
		if(selbevel_languages.Length > 2)
		{
			selbevel_languages[2] = SelbevelLanguage.mp_CL;
		}
		
		if(selbevel_languages.Length > 3)
		{
			selbevel_languages[3] = SelbevelLanguage.xx_X4;
		}
		
		if(selbevel_languages.Length > 4)
		{
			selbevel_languages[4] = SelbevelLanguage.xx_X5;
		}
		
		if(selbevel_languages.Length > 5)
		{
			selbevel_languages[5] = SelbevelLanguage.xx_X6;
		}
		
		if(selbevel_languages.Length > 6)
		{
			selbevel_languages[6] = SelbevelLanguage.xx_X7;
		}
		
		if(selbevel_languages.Length > 7)
		{
			selbevel_languages[7] = SelbevelLanguage.xx_X8;
		}
		
		if(selbevel_languages.Length > 8)
		{
			selbevel_languages[8] = SelbevelLanguage.xx_X9;
		}
		
		if(selbevel_languages.Length > 9)
		{
			selbevel_languages[9] = SelbevelLanguage.xx_10;
		}
		
	}

	/// <summary>
	/// Fonts and layout are refreshed before CheckOnMouse, which reads the optionsRect values.
	/// </summary>
	void Update()
	{
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT; // The height is determined as a function of GUIBaseResolution.HEIGHT

		currentResLabel.font = mainOptions.currentFont;
		
		labelDisplayed.font = mainOptions.currentFont;
		
		UpdateOnScreenChanged();
		
		CheckOnMouse();
		
		CheckLanguage();

	}
	
	void OnGUI () 
	{
        
		// Returning here hides and disables the drop-down on other screens. listExpanded keeps its
		// value, and CheckOnMouse still runs from Update.
		if(mainMenu.MENUSCREEN != eMenu.OPTIONS)
        {
			return;   
        }
				
		
		// A lower GUI.depth draws on top, so at -5 the list covers controls drawn at depth 0, such
		// as the main menu's.
		GUI.depth = - 5;

		if (GUI.Button(resLabelRect, languageToApply, currentResLabel)) {

			if (!listExpanded) {

                listExpanded = true;

			} else {

                listExpanded = false;

			}
		}
		
		//Expanded content

		if (listExpanded) {
			// Clicking an entry closes the list and copies both the name and the enum value at the
			// same index.
			for (int i = 0; i < optionsRect.Length; i++) {
				
				if (GUI.Button(optionsRect[i], languages[i], labelDisplayed)) {
				 
					listExpanded = false;
					
					languageToApply = languages[i];
					
					selbevel_languageToApply = selbevel_languages[i];

				}
			}
		}

	}
	
	/// <summary>
	/// Input.mousePosition counts y from the bottom, while GUI rectangles count y from the top, so
	/// y is flipped with pixelHeight. For example, with pixelHeight 768 a mouse y of 600 becomes
	/// GUI y 168. The list is tested as one column bounded by entry 0 and the last entry.
	/// </summary>
	void CheckOnMouse()
	{
		
		if(listExpanded)
		{	
			if(Input.mousePosition.x >= optionsRect[0].xMin && 
				
				Input.mousePosition.x <= optionsRect[0].xMax &&
				
				mainCamera.pixelHeight - Input.mousePosition.y >= optionsRect[0].yMin && 
				
				mainCamera.pixelHeight - Input.mousePosition.y <= optionsRect[optionsRect.Length - 1].yMax)
			{

				// Lets MainOptions know that the pointer is over the open language list.
				mainOptions.onLangOption = true;
			
			}else
			{
				mainOptions.onLangOption = false;
				
				// A left press outside the list closes it, so the list does not stay open after a
				// click elsewhere.
				if(Input.GetMouseButtonDown(0))
				{
				
					listExpanded = false;
				
				}

			}
		
		}else
		{
			mainOptions.onLangOption = false;
		}
		
		
	}
	
	/// <summary>
	/// On the first call it only records the global language. The next call loads the names and
	/// sets langLoaded. After that it reloads whenever currentLang differs from the stored value.
	/// If currentLang is still none, the loading step keeps waiting.
	/// </summary>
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
		
		
		// currentLanguage is updated after the reload, so the reload happens once per change and
		// not on every frame.
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang )
		{
				
			ActualiceData();
			
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	/// <summary>
	/// Reads language[i + 1]/lang for each index, because XPath counts from 1; i = 0 reads
	/// language[1]. SelectSingleNode returns null for a missing node, so a missing entry throws
	/// NullReferenceException here.
	/// </summary>
	void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		for(int i = 0; i < languages.Length; i++)
		{
			languages[i] = infoNode.SelectSingleNode("language[" + (i + 1) + "]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		
		// Restarting the coroutine picks the closed-button text again from the names just loaded
		// in the new language.
		StartCoroutine(CheckCurrentLanguage());
	}
	
}
