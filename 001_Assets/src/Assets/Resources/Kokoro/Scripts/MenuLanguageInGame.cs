/*
 * Draws the language screen of the pause menu and saves the chosen language. It reuses
 * MenuInGame's styles and backdrop rectangle, and it acts only while the game is paused and
 * MenuInGame.currentMenuInGame is Language. Captions and language names come from the XML for the
 * current language, and CheckCurrentLanguage waits until they are loaded before setting the
 * pending choice from LangSettings. Picking from the dropdown changes only that pending choice.
 * Apply and Accept write it to options.kok and LangSettings, and Back, Apply and Accept clear
 * refreshOptions so the pending choice is synced again on the next update of this screen.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public partial class MenuLanguageInGame : MonoBehaviour {
	private MenuInGame menuInGame;
	private Camera mainCamera;	
	private float reasonScr;//para hacer la escala

	public GUIStyle currentResLabel;
	
	/// <summary>
	/// Pending choice shown on the dropdown button; the localized name and its enum value are
	/// always set together by index.
	/// </summary>
	public string languageToApply;
	public SelbevelLanguage selbevel_languageToApply;
	private bool listExpanded;
	public GUIStyle labelDisplayed;
	/// <summary>
	/// One rectangle per language, at the same index as languages and selbevel_languages;
	/// CheckOnMouse treats them as one vertical column.
	/// </summary>
	private Rect[] optionsRect;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	XmlNode infoNode;
	string xmlTree;
	
	/// <summary>
	/// Placeholders; Start replaces them with MenuInGame's style objects.
	/// </summary>
	GUIStyle labelTitleStyle = new GUIStyle();
	GUIStyle labelStyle = new GUIStyle();
	GUIStyle btnStyle = new GUIStyle();
	
	//labels
	private string labelMenu = " ";
	private string labelLang = " ";
	private string btnBack = " ";
	private string btnApply = " ";
	private string btnAccept = " ";
	
	//internal variables
	private string[] languages;
	private SelbevelLanguage[] selbevel_languages;
	
	private Rect baseRect; //guarda la posicion para el submenu 
	
	//control bools
	private bool onLangOption;
	private bool refreshOptions; //refresca los idiomas del menu
	private float lblMenuTop = 70;
	private float lblMenuWidth = 600;
	private float lblMenuHeight = 50;
	
	private float lblMenuLeft;
	private float newLblMenuLeft , newLblMenuTop , newLblMenuWidth , newLblMenuHeight;
	private Rect lblMenuRect;
	
	private float lblLangLeft = 150;
	private float lblLangTop = 140;
	private float lblLangWidth = 200;
	private float lblLangHeight = 50;
	
	private float newLblLangLeft , newLblLangTop , newLblLangWidth , newLblLangHeight;
	private Rect lblLangRect;
	
	private float resLabelLeft = 335;
	private float resLabelTop = 140;
	private float resLabelWidth = 160;
	private float resLabelHeight = 20;
	
	private float newResLabelLeft , newResLabelTop , newResLabelWidth , newResLabelHeight;
	private Rect resLabelRect;
	
	private float padResLabelLeft = 15;
	private float padResLabelTop = 1;

	private float newPadResLabelLeft , newPadResLabelTop;
	
	private float backBtnLeft = 150;
	private float backBtnTop = 330;
	private float backBtnWidth = 90;
	private float backBtnHeight = 25;
	
	private float newBackBtnLeft , newBackBtnTop , newBackBtnWidth , newBackBtnHeight;
	private Rect backBtnRect;
	
	private float applyBtnLeft = 275;
	private float applyBtnTop = 330;
	private float applyBtnWidth = 90;
	private float applyBtnHeight = 25;
	
	private float newApplyBtnLeft , newApplyBtnTop , newApplyBtnWidth , newApplyBtnHeight;
	private Rect applyBtnRect;
	
	private float acceptBtnLeft = 400;
	private float acceptBtnTop = 330;
	private float acceptBtnWidth = 90;
	private float acceptBtnHeight = 25;
	
	private float newAcceptBtnLeft , newAcceptBtnTop , newAcceptBtnWidth , newAcceptBtnHeight;
	private Rect acceptBtnRect;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		// MenuInGame must sit on this same GameObject; because the styles are shared references,
		// font changes made there reach this screen.
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		labelTitleStyle = menuInGame.labelTitleStyle;
		labelStyle = menuInGame.labelStyle;
		btnStyle = menuInGame.btnStyle;	
		
		xmlTree = "selbevel_language/main_menu_ingame/language";
		
		// All three arrays are sized from SelbevelLanguages.languageLength; index i must match the
		// XML entry languages/language[i+1] and the enum order set in SelbevelLanguagesArray.
		optionsRect = new Rect[SelbevelLanguages.languageLength];
		
		languages = new string[SelbevelLanguages.languageLength];
		selbevel_languages = new SelbevelLanguage[SelbevelLanguages.languageLength];
		SelbevelLanguagesArray();
		
		StartCoroutine(CheckCurrentLanguage());
	}
	
	//funcion espeara a que esten cargados los idiomas
	public IEnumerator CheckCurrentLanguage() {
		// infoNode is set only by ActualiceData, and that runs from CheckLanguage on the second
		// Update spent on this screen, so the loop waits until the language names exist.
		while(infoNode == null) {yield return 0;}
		// Maps the active setting to the SelbevelLanguagesArray index; for example, en_US selects
		// languages[1]. A value not listed leaves the pending choice as it was, and an index at or
		// above languageLength throws.
		if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.es_CL) {
			languageToApply = languages[0];
			selbevel_languageToApply = SelbevelLanguage.es_CL;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.en_US) {
			languageToApply = languages[1];
			selbevel_languageToApply = SelbevelLanguage.en_US;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.mp_CL) {
			languageToApply = languages[2];
			selbevel_languageToApply = SelbevelLanguage.mp_CL;
			
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X4) {
			languageToApply = languages[3];
			selbevel_languageToApply = SelbevelLanguage.xx_X4;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X5) {
			languageToApply = languages[4];
			selbevel_languageToApply = SelbevelLanguage.xx_X5;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X6) {
			languageToApply = languages[5];
			selbevel_languageToApply = SelbevelLanguage.xx_X6;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X7) {
			languageToApply = languages[6];
			selbevel_languageToApply = SelbevelLanguage.xx_X7;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X8) {
			languageToApply = languages[7];
			selbevel_languageToApply = SelbevelLanguage.xx_X8;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X9) {
			languageToApply = languages[8];
			selbevel_languageToApply = SelbevelLanguage.xx_X9;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_10) {
			languageToApply = languages[9];
			selbevel_languageToApply = SelbevelLanguage.xx_10;
		}
		//teniendo en cuenta el idioma , ya no tenemos que hacer nada
		yield break;
	}
	
	/// <summary>
	/// The length checks let a shorter array take only its first entries; slots past the tenth keep
	/// the enum's default value.
	/// </summary>
	private void SelbevelLanguagesArray() {
		//ASIGNACION MANUAL
		if(selbevel_languages.Length > 0) {
			selbevel_languages[0] = SelbevelLanguage.es_CL;
		}
		if(selbevel_languages.Length > 1) {
			selbevel_languages[1] = SelbevelLanguage.en_US;
		}
		if(selbevel_languages.Length > 2) {
			selbevel_languages[2] = SelbevelLanguage.mp_CL;
		}
		
		if(selbevel_languages.Length > 3) {
			selbevel_languages[3] = SelbevelLanguage.xx_X4;
		}
		if(selbevel_languages.Length > 4) {
			selbevel_languages[4] = SelbevelLanguage.xx_X5;
		}
		if(selbevel_languages.Length > 5) {
			selbevel_languages[5] = SelbevelLanguage.xx_X6;
		}
		if(selbevel_languages.Length > 6) {
			selbevel_languages[6] = SelbevelLanguage.xx_X7;
		}
		if(selbevel_languages.Length > 7) {
			selbevel_languages[7] = SelbevelLanguage.xx_X8;
		}
		if(selbevel_languages.Length > 8) {
			selbevel_languages[8] = SelbevelLanguage.xx_X9;
		}
		if(selbevel_languages.Length > 9) {
			selbevel_languages[9] = SelbevelLanguage.xx_10;
		}
	}
	
	void Update () {
		if(!menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Language) return;
		
		// refreshOptions is false on first entry and after Back, Apply or Accept, so a dropdown
		// choice that was never applied is replaced by the LangSettings value.
		if(!refreshOptions) {
			StartCoroutine(CheckCurrentLanguage());
			refreshOptions = true;
		}
		
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT ; 
		
		// Follows the font that MenuInGame.ChangeFonts chose for the current screen height.
		currentResLabel.font = labelStyle.font;
		labelDisplayed.font = labelStyle.font;
		
		// Copied every frame so this screen stays aligned with the pause-menu backdrop.
		baseRect = menuInGame.baseRect;
		
		CheckLanguage();
		UpdateOnScreenChanged();
		// Runs in Update, so OnGUI sees onLangOption for this frame's mouse position.
		CheckOnMouse();
	}
	
	
	void OnGUI(){
		if(!menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Language) return;
		
		// -202 is below MenuInGame's -200, so this screen draws over its backdrop.
		GUI.depth = -202;
		
		GUI.Label(lblMenuRect , labelMenu.ToUpper() , labelTitleStyle);
		
		GUI.Label(lblLangRect , labelLang.ToUpper() , labelStyle);
		
		// Shows the pending language name; each click opens or closes the dropdown.
		if(GUI.Button(resLabelRect , languageToApply , currentResLabel)) {
			if(!listExpanded) {
				listExpanded = true;
			}else {
				listExpanded = false;
			}
		}
		
		if(listExpanded) {
			for(int i = 0 ; i < optionsRect.Length ; i++) {
				// Choosing an entry closes the list and changes only the pending pair; nothing is
				// saved until Apply or Accept.
				if(GUI.Button(optionsRect[i] , languages[i] , labelDisplayed)) {
					listExpanded = false;
					languageToApply = languages[i];
					selbevel_languageToApply = selbevel_languages[i];
				}
			}
		}
		
		// While the pointer is over the open list, the three bottom buttons are drawn as plain
		// labels, so a click on a list entry cannot also trigger them.
		if(!onLangOption) {
			if(GUI.Button(backBtnRect , btnBack.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
				refreshOptions = false; //actualiza las opciones del menu
			}	
			
			if(GUI.Button(applyBtnRect , btnApply.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				
				// SaveOptions writes the file and ApplyChanges the in-memory setting; Apply stays
				// on this screen, and Accept also returns to Main.
				SaveOptions();
				ApplyChanges();
				refreshOptions = false; //actualiza las opciones del menu
			}
			
			if(GUI.Button(acceptBtnRect , btnAccept.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				
				SaveOptions();
				ApplyChanges();
				
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
				refreshOptions = false; //actualiza las opciones del menu
			}
		}else {
			GUI.Label(backBtnRect , btnBack.ToUpper() , btnStyle);
			
			GUI.Label(applyBtnRect , btnApply.ToUpper() , btnStyle);
			
			GUI.Label(acceptBtnRect , btnAccept.ToUpper() , btnStyle);
		}
	}
	
	/// <summary>
	/// Same three-step pattern as MenuInGame.CheckLanguage, but it runs only while this screen is
	/// open, so captions load on the first visit.
	/// </summary>
	private void CheckLanguage() {
		if(currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
		}else if(currentLanguage != SelbevelLanguage.none && !langLoaded) {
			ActualiceData();
			langLoaded = true;
		}

		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	private void ActualiceData() {
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		// languages[i] reads languages/language[i+1] because XPath positions start at 1; a missing
		// node makes the InnerText access throw.
		labelMenu = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		labelLang = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		
		
		for(int i = 0 ; i < languages.Length ; i++) {
			languages[i] = infoNode.SelectSingleNode("languages/language[" + (i+1) + "]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		}
		
		btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		btnApply = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		btnAccept = infoNode.SelectSingleNode("btn[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		
		// Restarts the coroutine so that languageToApply shows the name in the newly loaded
		// language.
		StartCoroutine(CheckCurrentLanguage());
	}
	
	
	
	private void SaveOptions() {
		// Loads options.kok from the working directory, replaces the text of options/language with
		// the enum name (for example en_US) and saves it back. A null XmlResolver stops external
		// resources from being resolved, and a missing file or node throws.
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load("options.kok");
		XmlNode nodo = xmlDoc.SelectSingleNode("options/language");
		nodo.InnerText = selbevel_languageToApply.ToString();
		xmlDoc.Save("options.kok");
		
		xmlDoc = null;
	}
	private void ApplyChanges() {
		// Sets only the global setting; the captions here reload later through CheckLanguage once
		// SelbevelLanguages.currentLang changes.
		LangSettings.SELBEVEL_LANGUAGE = selbevel_languageToApply;
	}
	
	private void CheckOnMouse() {
		//revisador del mouse para la lista
		if(listExpanded) {
			// Input.mousePosition counts y from the bottom and GUI rects count from the top, so y
			// is flipped with pixelHeight. For example, at height 768 a mouse y of 500 becomes GUI
			// y 268. The hit area is the first rect's width, from the first rect's top to the last
			// rect's bottom.
			if(Input.mousePosition.x >= optionsRect[0].xMin && Input.mousePosition.x <= optionsRect[0].xMax
							&& mainCamera.pixelHeight - Input.mousePosition.y >= optionsRect[0].yMin && mainCamera.pixelHeight - Input.mousePosition.y <= optionsRect[optionsRect.Length - 1].yMax) { 
				onLangOption = true;
			}else {
				onLangOption = false;
				// A press outside the list closes it.
				if(Input.GetMouseButtonDown(0)){
					listExpanded = false;
				}
			}
		}else {
			onLangOption = false;
		}
	}

}
