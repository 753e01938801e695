/*
 * Draws a language drop-down on the options screen: a header button shows the selected language
 * name, and clicking it opens a column of buttons below it, one per language. The names are read
 * from the current language XML, and once they are loaded a coroutine preselects the entry that
 * matches LangSettings.SELBEVEL_LANGUAGE. Each Update rescales the rectangles relative to
 * MainOptions.baseRect, copies MainOptions' font, reports to MainOptions whether the mouse is over
 * the open list, and reloads the names when SelbevelLanguages.currentLang changes. Within this
 * class, a choice is only stored in the two public fields.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Xml;

public class MainLanguageOptions : MonoBehaviour {
	public GUIStyle currentResLabel;
	private Camera mainCamera;
	private float resLabelLeft = 340f;
	private float resLabelTop = 487f;
	private float resLabelWidth = 200f;
	private float resLabelHeight = 25f;
	private float newResLabelLeft;
	private float newResLabelTop;
	private float newResLabelWidth;
	private float newResLabelHeight;
	private Rect resLabelRect;
	private float padResLabelLeft = 15f;
	private float padResLabelTop = 4f;
	private float newPadResLabelLeft;
	private float newPadResLabelTop;
	private MainOptions mainOptions;
	/// <summary>
	/// Name of the chosen language shown in the header button; selbevel_languageToApply holds the
	/// enum taken from the same index, so the two always change together.
	/// </summary>
	public string languageToApply;
	public SelbevelLanguage selbevel_languageToApply;
	private bool listExpanded = false;
	public GUIStyle labelDisplayed;
	/// <summary>
	/// One rectangle per language, stacked directly under the header button and sized to
	/// SelbevelLanguages.languageLength in Start.
	/// </summary>
	private Rect[] optionsRect;
	private SelbevelLanguage currentLanguage;
	/// <summary>
	/// Becomes true after the first ActualiceData call; from then on CheckLanguage reloads only
	/// when the global language changes.
	/// </summary>
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;
	private string[] languages;
	private SelbevelLanguage[] selbevel_languages;
	private MainMenu mainMenu;
	/// <summary>
	/// Ratio of the camera's pixel height to GUIBaseResolution.HEIGHT, applied to every
	/// base-resolution coordinate below.
	/// </summary>
	private float reasonScr;
		
	
	void Start () {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
		mainOptions = gameObject.GetComponent(typeof(MainOptions)) as MainOptions;
		// XPath to the sixth option element (XPath indexes start at 1) under the options menu in
		// the language document.
		xmlTree = "selbevel_language/main_menu/options/option[6]";
		currentResLabel.wordWrap = true;
		currentResLabel.clipping = TextClipping.Overflow;
		currentResLabel.normal.textColor = Color.white;
		currentResLabel.alignment = TextAnchor.UpperLeft;
		labelDisplayed.wordWrap = true;
		labelDisplayed.clipping = TextClipping.Overflow;
		labelDisplayed.normal.textColor = Color.white;
		labelDisplayed.alignment = TextAnchor.UpperLeft;
		optionsRect = new Rect[SelbevelLanguages.languageLength];
		languages = new string[SelbevelLanguages.languageLength];
		selbevel_languages = new SelbevelLanguage[SelbevelLanguages.languageLength];
		SelbevelLanguagesArray();
		// Waits until ActualiceData has set infoNode, so the preselection only happens once the
		// names exist.
		StartCoroutine(CheckCurrentLanguage());
	}
	/// <summary>
	/// Yields once per frame while infoNode is null, then maps LangSettings.SELBEVEL_LANGUAGE to an
	/// index in the same order SelbevelLanguagesArray uses. For example, en_US gives index 1, so
	/// the header shows languages[1]. If no branch matches, both fields keep their previous values.
	/// The coroutine is started again after each reload, which refreshes the header text in the new
	/// language.
	/// </summary>
	public IEnumerator CheckCurrentLanguage ()
	{	
		while(infoNode == null)
		{
		    yield return 0;
		}
		if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.es_CL){
			languageToApply = languages[0];
			selbevel_languageToApply = SelbevelLanguage.es_CL;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.en_US){
			languageToApply = languages[1];
			selbevel_languageToApply = SelbevelLanguage.en_US;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.mp_CL){
			languageToApply = languages[2];
			selbevel_languageToApply = SelbevelLanguage.mp_CL;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X4){
			languageToApply = languages[3];
			selbevel_languageToApply = SelbevelLanguage.xx_X4;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X5){
			languageToApply = languages[4];
			selbevel_languageToApply = SelbevelLanguage.xx_X5;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X6){
			languageToApply = languages[5];
			selbevel_languageToApply = SelbevelLanguage.xx_X6;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X7){
			languageToApply = languages[6];
			selbevel_languageToApply = SelbevelLanguage.xx_X7;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X8){
			languageToApply = languages[7];
			selbevel_languageToApply = SelbevelLanguage.xx_X8;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X9){
			languageToApply = languages[8];
			selbevel_languageToApply = SelbevelLanguage.xx_X9;
		}else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_10){
			languageToApply = languages[9];
			selbevel_languageToApply = SelbevelLanguage.xx_10;
		}
	}
	/// <summary>
	/// Fills the enum for each index, in the same order as the XML language elements. The Length
	/// checks let a smaller languageLength skip the later entries without an index error.
	/// </summary>
	void SelbevelLanguagesArray ()
	{
		if(selbevel_languages.Length > 0)
			selbevel_languages [0]= SelbevelLanguage.es_CL;
		if(selbevel_languages.Length > 1)
			selbevel_languages [1]= SelbevelLanguage.en_US;
		if(selbevel_languages.Length > 2)
			selbevel_languages [2]= SelbevelLanguage.mp_CL;
		if(selbevel_languages.Length > 3)
			selbevel_languages [3]= SelbevelLanguage.xx_X4;
		if(selbevel_languages.Length > 4)
			selbevel_languages [4]= SelbevelLanguage.xx_X5;
		if(selbevel_languages.Length > 5)
			selbevel_languages [5]= SelbevelLanguage.xx_X6;
		if(selbevel_languages.Length > 6)
			selbevel_languages [6]= SelbevelLanguage.xx_X7;
		if(selbevel_languages.Length > 7)
			selbevel_languages [7]= SelbevelLanguage.xx_X8;
		if(selbevel_languages.Length > 8)
			selbevel_languages [8]= SelbevelLanguage.xx_X9;
		if(selbevel_languages.Length > 9)
			selbevel_languages [9]= SelbevelLanguage.xx_10;
	}
	/// <summary>
	/// Scale is computed before the layout so that the rectangles use this frame's camera height.
	/// CheckLanguage runs last, so newly loaded names appear at the next OnGUI.
	/// </summary>
	void Update () {
		reasonScr = mainCamera.pixelHeight /GUIBaseResolution.HEIGHT; 
		currentResLabel.font = mainOptions.currentFont;
		labelDisplayed.font  = mainOptions.currentFont; 
        UpdateOnScreenChanged();
		CheckOnMouse();
		CheckLanguage();
    }
	
	/// <summary>
	/// At reasonScr 1 the header sits at baseRect.xMin + 340, baseRect.yMin + 487, and is 200 by
	/// 25. Row i spans top + 25*(i+1) to top + 25*(i+2), so row 0 starts right below the header and
	/// every row has the header's width. Padding is truncated to whole pixels.
	/// </summary>
	void UpdateOnScreenChanged ()
	{			
		newResLabelLeft = mainOptions.baseRect.xMin + (resLabelLeft * reasonScr);		
		newResLabelTop = mainOptions.baseRect.yMin + (resLabelTop * reasonScr);
		newResLabelWidth = resLabelWidth * reasonScr;
		newResLabelHeight = resLabelHeight * reasonScr;
		resLabelRect = new Rect (newResLabelLeft, newResLabelTop, newResLabelWidth, newResLabelHeight);
		newPadResLabelLeft = padResLabelLeft * reasonScr;
		newPadResLabelTop = padResLabelTop * reasonScr;

		currentResLabel.padding.left =  (int)newPadResLabelLeft;
		currentResLabel.padding.top =  (int)newPadResLabelTop;

		labelDisplayed.padding.left =  (int)newPadResLabelLeft;
		labelDisplayed.padding.top =  (int)newPadResLabelTop;
		for (int i = 0; i < optionsRect.Length ; i++) {
			optionsRect [i].xMin = newResLabelLeft;
			optionsRect [i].xMax = newResLabelLeft + newResLabelWidth;
			optionsRect [i].yMin = newResLabelTop + (newResLabelHeight * (i + 1));
			optionsRect [i].yMax = newResLabelTop + (newResLabelHeight * (i + 2));
		}
	}

	/// <summary>
	/// Depth -5 draws this above the depth-0 GUI of the other option components, so the open list
	/// covers them.
	/// </summary>
	void OnGUI() {	
		if(mainMenu.MENUSCREEN != eMenu.OPTIONS)
			return;
		GUI.depth = -5;
		if(GUI.Button(resLabelRect, languageToApply ,currentResLabel)){				
			if(!listExpanded){
				listExpanded = true;
			}else{
				listExpanded = false;
			}
		}
		if(listExpanded){ //content list visible
			for (int i = 0; i < optionsRect.Length ; i++) {
				if(GUI.Button(optionsRect[i],languages[i],labelDisplayed)){
					listExpanded = false;
					languageToApply = languages[i];
					// Name and enum come from the same index i, which keeps the stored pair
					// consistent.
					selbevel_languageToApply = selbevel_languages[i];
				}
			}		
		}
	
	}
	/// <summary>
	/// Input.mousePosition counts y from the bottom, while GUI rectangles count from the top, hence
	/// pixelHeight minus y. The test box runs from the top of row 0 to the bottom of the last row,
	/// using row 0's x range because all rows share it. Inside the box, onLangOption is set to
	/// true. Outside it, a left click anywhere closes the list.
	/// </summary>
	void CheckOnMouse ()
	{
		if(listExpanded){
			if(Input.mousePosition.x >= optionsRect[0].xMin){
				if(Input.mousePosition.x <= optionsRect[0].xMax){
					if((mainCamera.pixelHeight - Input.mousePosition.y) >= optionsRect[0].yMin){
						if((mainCamera.pixelHeight - Input.mousePosition.y) <= optionsRect[optionsRect.Length - 1].yMax){
							mainOptions.onLangOption = true;
							return;
						}
					}
				}
			}
			mainOptions.onLangOption = false;
			if(Input.GetMouseButtonDown(0)){
				listExpanded = false;
			}
		}else{
			mainOptions.onLangOption = false;
		}
	}
	/// <summary>
	/// Works in stages across frames. First, while currentLanguage is none, it copies
	/// SelbevelLanguages.currentLang. On the next frame it loads the data once. After that it
	/// reloads only when the global language differs. If currentLang itself stays none, nothing is
	/// ever loaded.
	/// </summary>
	void CheckLanguage ()
	{
		if(currentLanguage == SelbevelLanguage.none){
			currentLanguage = SelbevelLanguages.currentLang;			
		}else if(currentLanguage != SelbevelLanguage.none && langLoaded == false){
			ActualiceData();
			langLoaded = true;
		}
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	/// <summary>
	/// Reads the text of language[i+1]/lang for each index into languages, then restarts
	/// CheckCurrentLanguage so the header shows the name in the newly loaded language.
	/// </summary>
	void ActualiceData ()
	{
		this.infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);		
		for (int i = 0; i < languages.Length ; i++) {
			languages[i] = ((XmlElement)this.infoNode.SelectSingleNode("language[" + (i + 1) + "]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
		}
		StartCoroutine(CheckCurrentLanguage());
	}
}
