/*
 * Draws the main menu's options panel, with localized labels and Cancel, Apply and Accept buttons,
 * and commits the settings held by sibling option components. Each frame, Update works out the
 * screen ratio, reloads the label text when the global language changes, picks fonts for the
 * camera height when it changes, and listens for Escape. OnGUI draws only while the menu screen is
 * OPTIONS. Apply and Accept call SaveOptions and then ApplyChanges, reading pending values from
 * the resolution, mode, quality, volume and language components on the same GameObject. Accept and
 * Cancel then return to the main menu.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;

public partial class MainOptions : MonoBehaviour
{
	public Texture backgroundVertical;
	public Texture blackBars;
	public GUIStyle titleStyle;
	public GUIStyle btnStyle;
	public Font currentFont;

	/// <summary>
	/// Created here and configured in Start. ChangeFonts sets its font, and its font is also what
	/// ChangeFonts compares against when choosing a size.
	/// </summary>
	private GUIStyle labelStyle = new GUIStyle();
	private Camera mainCamera;
	private bool langLoaded;
	private SelbevelLanguage currentLanguage;
	private XmlNode infoNode;
	private string xmlTree;
	
	private string labelSoundFx = " ";
	private string labelResScreen = " ";
	private string labelModeScreen1 = " ";
	private string labelModeScreen2 = " ";
	private string labelLanguage = " ";
	private string cancelBtn = " ";
	private string applyBtn = " ";
	private string acceptBtn = " ";
	private string labelQuality = " ";
	
	private string labelTitle = " ";
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private Font titleFont;
	private float lastScreenSize;
	/// <summary>
	/// Offset into the agency font array, so the title uses an index 18 above the label's. Example:
	/// a height of 600 picks arial[3] for labels and agency[21] for the title.
	/// </summary>
	private int increaseTitleFont = 18;
	private float screenHeight;
	
	private float baseWidth = 586;
	private float baseHeight = 768;
	private float baseTop;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect = new Rect();
	
	private float labelBlackLeft = 29;
	private float labelBlackTop = 180;
	private float labelBlackWidth = 528;
	private float labelBlackHeight = 35;
	private float newlabelBlackLeft;
	private float newlabelBlackTop;
	private float newlabelBlackWidth;
	private float newlabelBlackHeight;
	/// <summary>
	/// OnGUI stretches blackBars over each of these six rects.
	/// </summary>
	private Rect[] labelBlacksRect = new Rect[6];
	private Rect labelBlackRect = new Rect();
	
	private float titleTop = 105;
	private float titleLeft;
	private float titleWidth = 586;
	private float titleHeight = 45;
	private float newtitleLeft;
	private float newtitleTop;
	private float newtitleWidth;
	private float newtitleHeight;
	private Rect titleRect = new Rect();
	
	private float resScreenLabelLeft = 40;
	private float resScreenLabelTop = 187;
	private float resScreenLabelWidth = 300;
	private float resScreenLabelHeight = 40;
	private float newResScreenLabelLeft;
	private float newResScreenLabelTop;
	private float newResScreenLabelWidth;
	private float newResScreenLabelHeight;
	private Rect resScreenLabelRect = new Rect();

	private float modeScreen1LabelLeft = 40;
	private float modeScreen1LabelTop = 247;
	private float modeScreen1LabelWidth = 300;
	private float modeScreen1LabelHeight = 40;
	private float newModeScreen1LabelLeft;
	private float newModeScreen1LabelTop;
	private float newModeScreen1LabelWidth;
	private float newModeScreen1LabelHeight;
	private Rect modeScreen1LabelRect = new Rect();

	private float modeScreen2LabelLeft = 350;
	private float modeScreen2LabelTop = 247;
	private float modeScreen2LabelWidth = 300;
	private float modeScreen2LabelHeight = 40;
	private float newModeScreen2LabelLeft;
	private float newModeScreen2LabelTop;
	private float newModeScreen2LabelWidth;
	private float newModeScreen2LabelHeight;
	private Rect modeScreen2LabelRect = new Rect();

	private float qualityLabelLeft = 40;
	private float qualityLabelTop = 307;
	private float qualityLabelWidth = 300;
	private float qualityLabelHeight = 40;
	private float newQualityLabelLeft;
	private float newQualityLabelTop;
	private float newQualityLabelWidth;
	private float newQualityLabelHeight;
	private Rect qualityLabelRect = new Rect();

	private float soundFxLabelLeft = 40;
	private float soundFxLabelTop = 427;
	private float soundFxLabelWidth = 300;
	private float soundFxLabelHeight = 40;
	private float newSoundFxLabelLeft;
	private float newSoundFxLabelTop;
	private float newSoundFxLabelWidth;
	private float newSoundFxLabelHeight;
	private Rect soundFxLabelRect = new Rect();

	private float idiomaLabelLeft = 40;
	private float idiomaLabelTop = 487;
	private float idiomaLabelWidth = 300;
	private float idiomaLabelHeight = 40;
	private float newIdiomaLabelLeft;
	private float newIdiomaLabelTop;
	private float newIdiomaLabelWidth;
	private float newIdiomaLabelHeight;
	private Rect idiomaLabelRect = new Rect();

	private float cancelLabelLeft = 29;
	private float cancelLabelTop = 590;
	private float cancelLabelWidth = 124;
	private float cancelLabelHeight = 40;
	private float newCancelLabelLeft;
	private float newCancelLabelTop;
	private float newCancelLabelWidth;
	private float newCancelLabelHeight;
	private Rect cancelLabelRect = new Rect();
	
	private float applyLabelLeft = 231;
	private float applyLabelTop = 590;
	private float applyLabelWidth = 124;
	private float applyLabelHeight = 40;
	private float newApplyLabelLeft;
	private float newApplyLabelTop;
	private float newApplyLabelWidth;
	private float newApplyLabelHeight;
	private Rect applyLabelRect = new Rect();
	
	private float acceptLabelLeft = 433;
	private float acceptLabelTop = 590;
	private float acceptLabelWidth = 124;
	private float acceptLabelHeight = 40;
	private float newAcceptLabelLeft;
	private float newAcceptLabelTop;
	private float newAcceptLabelWidth;
	private float newAcceptLabelHeight;
	private Rect acceptLabelRect = new Rect();
	
	/// <summary>
	/// While onScreenOption is true, clicks on the three buttons are ignored.
	/// </summary>
	public bool onScreenOption, resolutionLength, onLangOption, onQualityOption;
	private MainMenu mainMenu;
	private float reasonScr;

	/// <summary>
	/// The components are found by GameObject name. If either object is absent, Find returns null
	/// and the GetComponent call throws.
	/// </summary>
	void Start()
	{
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent( typeof(AllFontsToGame)) as AllFontsToGame;

		// XPath, relative to the loaded language document, of the node that ActualiceData reads
		// the labels from.
		xmlTree = "selbevel_language/main_menu/options";

		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		// titleStyle and btnStyle come from the inspector and are changed in place. Overflow lets
		// the title extend past its rect instead of being cut.
		titleStyle.wordWrap = true; 
		titleStyle.clipping = TextClipping.Overflow; 
		titleStyle.alignment = TextAnchor.MiddleCenter; 

		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void Update()
	{
		// Ratio of the camera's pixel height to the GUI base height, refreshed before
		// UpdateOnScreenChanged runs this frame.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// ChangeFonts uses this height to choose a font size bracket.
		screenHeight = mainCamera.pixelHeight;
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
		ScapeOption();
	}
	
	void OnGUI()
	{
		if (mainMenu.MENUSCREEN != eMenu.OPTIONS)
			return;
		
		// A higher depth is drawn underneath, so the mode toggles at depth 0 appear over this
		// panel.
		GUI.depth = 10;
		
		GUI.DrawTexture(baseRect, backgroundVertical, ScaleMode.StretchToFill); //background

		GUI.Label(titleRect, labelTitle.ToUpper(), titleStyle); //Title

		for (int b=0; b<labelBlacksRect.Length; b++)
			GUI.DrawTexture(labelBlacksRect[b], blackBars, ScaleMode.StretchToFill); //label blacks

		GUI.Label(resScreenLabelRect, labelResScreen.ToUpper(), labelStyle); //Label Resolucion de Pantalla
		GUI.Label(modeScreen1LabelRect, labelModeScreen1.ToUpper(), labelStyle); //Label  fullScreen
		GUI.Label(modeScreen2LabelRect, labelModeScreen2.ToUpper(), labelStyle); //Label  windowScreen
		GUI.Label(qualityLabelRect, labelQuality.ToUpper(), labelStyle); //Label Calidad Grafica
		GUI.Label(soundFxLabelRect, labelSoundFx.ToUpper(), labelStyle); //Label Efectos Sonido
		GUI.Label(idiomaLabelRect, labelLanguage.ToUpper(), labelStyle); //Label Idioma

		// GUI.Button is evaluated first, so the button is always drawn. Only the click is ignored
		// while onScreenOption is set.
		if (GUI.Button(cancelLabelRect, cancelBtn.ToUpper(), btnStyle) && onScreenOption == false)//Cancel btn
		{
			SoundsUtils.Play("Mouse_click01_snd");
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
		}

		// Apply writes the file and applies the settings, but the panel stays open. If SaveOptions
		// throws, ApplyChanges is not reached for that click.
		if (GUI.Button(applyLabelRect, applyBtn.ToUpper(), btnStyle) && onScreenOption == false)//Apply Changes
		{
			SoundsUtils.Play("Mouse_click01_snd");
			SaveOptions();
			ApplyChanges();
		}

		if (GUI.Button(acceptLabelRect, acceptBtn.ToUpper(), btnStyle) && onScreenOption == false)//Accept btn
		{
			SoundsUtils.Play("Mouse_click01_snd");
			SaveOptions();
			ApplyChanges();
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
		}
	}
	
	/// <summary>
	/// Runs from Update whatever screen is active, so Escape sets the main menu screen without
	/// saving or applying anything.
	/// </summary>
	void ScapeOption()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
	}
	
	/// <summary>
	/// Works in stages over frames. While currentLanguage is none, it copies the global language.
	/// On a later frame it loads the text once. After that it reloads whenever the global language
	/// differs. If the global language stays none, no text is ever loaded and the labels remain
	/// single spaces.
	/// </summary>
	private void CheckLanguage() //Comprueba si cambio el idioma
	{
		if (currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang; //Carga el idioma que se utiliza en ese momento
		}
		else
		if (currentLanguage != SelbevelLanguage.none && langLoaded == false)//primera vez que carga la informacion del idioma
		{
			ActualiceData(); // Update info according selected lang.
			langLoaded = true;
		}
		
        if (langLoaded == true && currentLanguage != SelbevelLanguages.currentLang)//Se cambio de idioma
        {
			// ActualiceData reads SelbevelLanguages.lang_current directly, so it gets the new text
			// before currentLanguage catches up on the next line.
			ActualiceData(); // Update info according selected lang.
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	/// <summary>
	/// Fills every label and button caption from one language node. XPath positions start at 1, and
	/// option[1] is not read here. If any node is missing, SelectSingleNode returns null and the
	/// InnerText access throws, leaving the labels after it unchanged.
	/// </summary>
	private void ActualiceData()
	{
		//Carga la información del idioma.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		//Sets labels
		labelTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		labelSoundFx = infoNode.SelectSingleNode("option[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		labelResScreen = infoNode.SelectSingleNode("option[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		labelModeScreen1 = infoNode.SelectSingleNode("option[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		labelModeScreen2 = infoNode.SelectSingleNode("option[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		labelLanguage = infoNode.SelectSingleNode("option[6]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		cancelBtn = infoNode.SelectSingleNode("option[7]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		applyBtn = infoNode.SelectSingleNode("option[8]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		acceptBtn = infoNode.SelectSingleNode("option[9]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
		labelQuality = infoNode.SelectSingleNode("option[10]/lang").InnerText.ToString(CultureInfo.InvariantCulture).ToString();
	}

	/// <summary>
	/// Does nothing unless the camera height differs from the previous frame's. On the first call
	/// lastScreenSize is 0, so any nonzero height counts as a change. Example: a height of 900
	/// lands in the 900–960 bracket and picks arial[8] with agency[26]. The 864–900 bracket picks
	/// the same pair.
	/// </summary>
	private void ChangeFonts()//Actualice el tipo de letra segun la duracion de la altura de la pantalla.
	{
		if (mainCamera.pixelHeight != lastScreenSize)
			screenChanged = true;
		else
			screenChanged = false;

		lastScreenSize = mainCamera.pixelHeight;
		
		if (!screenChanged)
			return;

		// If the label font already matches, that bracket is skipped and no later bracket matches
		// the same height, so the fonts stay as they are. Below 480 no bracket matches either.
		if (screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
		{
			currentFont = allFontsToGame.arial[1];
			titleFont = allFontsToGame.agency[1+increaseTitleFont];
		}
		else if (screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
		{
			currentFont = allFontsToGame.arial[2];
			titleFont = allFontsToGame.agency[2+increaseTitleFont];
		}
		else if (screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
		{
			currentFont = allFontsToGame.arial[3];
			titleFont = allFontsToGame.agency[3+increaseTitleFont];
		}
		else if (screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])
		{
			currentFont = allFontsToGame.arial[5];
			titleFont = allFontsToGame.agency[5+increaseTitleFont];
		}
		else if (screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
		{
			currentFont = allFontsToGame.arial[6];
			titleFont = allFontsToGame.agency[6+increaseTitleFont];
		}
		else if (screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
		{
			currentFont = allFontsToGame.arial[7];
			titleFont = allFontsToGame.agency[7+increaseTitleFont];
		}
		else if (screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
		{
			currentFont = allFontsToGame.arial[8];
			titleFont = allFontsToGame.agency[8+increaseTitleFont];
		}
		else if (screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
		{
			currentFont = allFontsToGame.arial[8];
			titleFont = allFontsToGame.agency[8+increaseTitleFont];
		}
		else if (screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
		{
			currentFont = allFontsToGame.arial[9];
			titleFont = allFontsToGame.agency[9+increaseTitleFont];
		}
		else if (screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
		{
			currentFont = allFontsToGame.arial[10];
			titleFont = allFontsToGame.agency[10+increaseTitleFont];
		}

		// These assignments run even when no bracket matched. currentFont then keeps its previous
		// value, and titleFont stays null until some bracket has matched.
		labelStyle.font = currentFont;
		btnStyle.font = currentFont;
		titleStyle.font = titleFont;
	}
	
	/// <summary>
	/// Pushes the pending values into global volume, screen, language and quality settings. Each
	/// sibling component is looked up on this GameObject at call time.
	/// </summary>
	private void ApplyChanges()
	{
		//Apply changes of volume
		MainVolumeOptions volumeoptions = gameObject.GetComponent(typeof(MainVolumeOptions)) as MainVolumeOptions;
		VolumeControl.MUSIC_VOLUME = volumeoptions.musicVolume;
		VolumeControl.SOUNDFX_VOLUME = volumeoptions.soundFxVolume;

		//Apply changes of modeScreen
		MainModeScreenOptions modescreenoptions = gameObject.GetComponent(typeof(MainModeScreenOptions)) as MainModeScreenOptions;
		// If neither mode flag is set, Screen.fullScreen is left unchanged.
		if (modescreenoptions.modeFullScreen)
			Screen.fullScreen = true;
		else
		if (modescreenoptions.modeWindowScreen)
			Screen.fullScreen = false;
		
		//Apply changes of language
		MainLanguageOptions languageoptions = gameObject.GetComponent(typeof(MainLanguageOptions)) as MainLanguageOptions;
		LangSettings.SELBEVEL_LANGUAGE = languageoptions.selbevel_languageToApply;

		//Apply changes of Quality
		MainQualityOptions qualityoptions = gameObject.GetComponent(typeof(MainQualityOptions)) as MainQualityOptions;
		QualitySettings.currentLevel = qualityoptions.qualityToApply;

		//Apply changes of Screen Resolutions
		MainScreenResolutions screenresolution = gameObject.GetComponent(typeof(MainScreenResolutions)) as MainScreenResolutions;
		// The full-screen argument is true when full screen is chosen, or when neither mode is
		// chosen and the screen is already full screen. Example: windowed chosen gives false.
		// Neither chosen while in full screen gives true.
		Screen.SetResolution(screenresolution.resolutionToApply.width, screenresolution.resolutionToApply.height, modescreenoptions.modeFullScreen || (!modescreenoptions.modeWindowScreen && Screen.fullScreen));
	}
	
	/// <summary>
	/// Loads options.kok from a relative path, overwrites the nodes it finds with the pending
	/// values, and saves back to the same file. Every node queried must exist, or the InnerText
	/// assignment on null throws before anything is saved.
	/// </summary>
	private void SaveOptions()
	{
		//XML
		XmlDocument Doc = new XmlDocument();
		// With no resolver, external resources referenced by the document, such as DTDs, are not
		// fetched.
		Doc.XmlResolver = null;
		Doc.Load("options.kok");
		XmlNode res_width = Doc.SelectSingleNode("options/resolution/width");
		XmlNode res_height = Doc.SelectSingleNode("options/resolution/height");
		XmlNode full_screen = Doc.SelectSingleNode("options/full_screen");
		XmlNode quality = Doc.SelectSingleNode("options/graphic_quality");
		XmlNode music_volume = Doc.SelectSingleNode("options/music_volume");
		XmlNode soundfx_volume = Doc.SelectSingleNode("options/soundfx_volume");
		XmlNode language = Doc.SelectSingleNode("options/language");

		//Save Resolutions
		MainScreenResolutions screenresolution = gameObject.GetComponent(typeof(MainScreenResolutions)) as MainScreenResolutions;
		res_width.InnerText = screenresolution.resolutionToApply.width.ToString(CultureInfo.InvariantCulture);
		res_height.InnerText = screenresolution.resolutionToApply.height.ToString(CultureInfo.InvariantCulture);

		//Save fullScreenMode
		MainModeScreenOptions modescreenoptions = gameObject.GetComponent(typeof(MainModeScreenOptions)) as MainModeScreenOptions;
		// bool.ToString gives "True" or "False". If neither mode flag is set, the stored value is
		// left as it was.
		if (modescreenoptions.modeFullScreen)
			full_screen.InnerText = true.ToString(CultureInfo.InvariantCulture);
		else
		if (modescreenoptions.modeWindowScreen)
			full_screen.InnerText = false.ToString(CultureInfo.InvariantCulture);
		
		//Save Quality
		MainQualityOptions qualityoptions = gameObject.GetComponent(typeof(MainQualityOptions)) as MainQualityOptions;
		quality.InnerText = qualityoptions.qualityToApply.ToString();
		
		//Save Volume Music and Volume SoundFx
		MainVolumeOptions volumeoptions = gameObject.GetComponent(typeof(MainVolumeOptions)) as MainVolumeOptions;
		music_volume.InnerText = volumeoptions.musicVolume.ToString(CultureInfo.InvariantCulture);
		soundfx_volume.InnerText = volumeoptions.soundFxVolume.ToString(CultureInfo.InvariantCulture);
		
		//Save Language
		MainLanguageOptions languageoptions = gameObject.GetComponent(typeof(MainLanguageOptions)) as MainLanguageOptions;
		language.InnerText = languageoptions.selbevel_languageToApply.ToString();
		
		//Save and Close XML
		Doc.Save("options.kok");
		Doc = null;
	}
}
