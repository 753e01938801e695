/*
 * Draws a localized combo box on the options menu that lets the player pick one of six
 * QualityLevel values and keeps the pick in qualityToApply. Each frame, Update scales the field
 * and its drop-down rows to the camera height and reports whether the pointer is over the open
 * list through mainOptions.onQualityOption. CheckLanguage loads the six captions from the current
 * language XML into infoNode and optionsString. Until infoNode is loaded, the
 * CheckqualityOptionsLang coroutine keeps waiting. Once it is loaded, the coroutine fills the
 * closed field with the caption of the active quality level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using UnityEngine;

public class MainQualityOptions : MonoBehaviour {
	//GUIStyles
	public GUIStyle currentResLabel;
	public GUIStyle labelDisplayed;

	//GUIComponents
	private Camera mainCamera;
	private MainOptions mainOptions;	
	/// <summary>
	/// Caption shown in the closed field; the coroutine sets it from the active level, and it
	/// changes again when a row is clicked.
	/// </summary>
	public string optionToApply;
	/// <summary>
	/// Starts as QualitySettings.currentLevel and changes only when a row is picked; nothing in
	/// this class applies it.
	/// </summary>
	public QualityLevel qualityToApply; //quality aply

	//IMPORTANTES DATOS PARA CONFIGURACION - GUILABEL DE RESOLUCIONES
	//on screen resolution label
	private float resLabelLeft = 340;
	private float resLabelTop = 307;
	private float resLabelWidth = 200;
	private float resLabelHeight = 25;
	/// <summary>
	/// The new* fields are rebuilt every frame as base value times reasonScr, so they always match
	/// the current camera height.
	/// </summary>
	private float newResLabelLeft;
	private float newResLabelTop;
	private float newResLabelWidth;
	private float newResLabelHeight;
	private Rect resLabelRect;
	//--------------------------------------------
	//displayed resolution label
	private float padResLabelLeft = 15;
	private float padResLabelTop = 4;
	private float newPadResLabelLeft;
	private float newPadResLabelTop;
	private bool listExpanded = false;
	/// <summary>
	/// One rect per drop-down row, stacked directly under the closed field.
	/// </summary>
	private Rect[] optionsRect;
	//--------------------------------------------

	//CHANGE LANGUAGE
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;	
	private XmlNode infoNode;
	private string xmlTree;
	private string[] optionsString;
	/// <summary>
	/// Index-aligned with optionsString: entry i holds the level whose caption is optionsString[i].
	/// </summary>
	private QualityLevel[] quialitys; //index
	
	private float reasonScr;
	private MainMenu mainMenu;

	void Start() {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu))as MainMenu;//IMPORTANTE
		mainCamera = Camera.mainCamera;
		mainOptions = gameObject.GetComponent(typeof(MainOptions))as MainOptions;


		// XPath positions are 1-based, so this selects the tenth option element under options.
		xmlTree = "selbevel_language/main_menu/options/option[10]";
		
		//GUIStyles
		currentResLabel.wordWrap = true;
		currentResLabel.clipping = TextClipping.Clip;
		currentResLabel.normal.textColor = Color.white;
		currentResLabel.alignment = TextAnchor.UpperLeft;
		
		labelDisplayed.wordWrap = true;
		labelDisplayed.clipping = TextClipping.Clip;
		labelDisplayed.normal.textColor = Color.white;
		labelDisplayed.alignment = TextAnchor.UpperLeft;
		
		//QUALITY OPTIONS COMBO LIST RECTS
		optionsRect = new Rect[6]; //QUALITY LENGTH
		optionsString = new string[6];
		quialitys = new QualityLevel[6];
		
		// The coroutine cannot finish until ActualiceData has set infoNode, which takes at least
		// two frames of CheckLanguage.
		StartCoroutine(CheckqualityOptionsLang()); //First Strings to display options
		
		qualityToApply = QualitySettings.currentLevel;
		QualityArray(); //IMPORTANTE!--------------------
	}
	
	/// <summary>
	/// Polls once per frame until infoNode is set, then maps the active quality level to its
	/// caption. For example, Good gives index 3, which holds the quality[4] text.
	/// </summary>
	IEnumerator CheckqualityOptionsLang() { //check language
		while (infoNode == null) {
			yield return 0;
		}
		
		switch (QualitySettings.currentLevel) {
			case QualityLevel.Fastest:
				optionToApply = optionsString[0];
				break;
			case QualityLevel.Fast:
				optionToApply = optionsString[1];
				break;
			case QualityLevel.Simple:
				optionToApply = optionsString[2];
				break;
			case QualityLevel.Good:
				optionToApply = optionsString[3];
				break;
			case QualityLevel.Beautiful:
				optionToApply = optionsString[4];
				break;
			case QualityLevel.Fantastic:
				optionToApply = optionsString[5];
				break;
		}
	}
	
	/// <summary>
	/// The order here must match both the switch in CheckqualityOptionsLang and the order of
	/// quality elements in the XML.
	/// </summary>
	void QualityArray() { //actualize quialitys[]-quiening is needed for apply method
		quialitys[0] = QualityLevel.Fastest;
		quialitys[1] = QualityLevel.Fast;
		quialitys[2] = QualityLevel.Simple;
		quialitys[3] = QualityLevel.Good;
		quialitys[4] = QualityLevel.Beautiful;
		quialitys[5] = QualityLevel.Fantastic;
	}
	
	
	// Update is called once per frame
	void Update () {
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		currentResLabel.font = mainOptions.currentFont;
		labelDisplayed.font = mainOptions.currentFont;
		
		// Rects are rebuilt before CheckOnMouse so the hit test uses this frame's layout.
		UpdateOnScreenChanged();
		
		CheckOnMouse();
		CheckLanguage();
	}
	
	void UpdateOnScreenChanged(){
		//FIRST LABEL FOR COMBOBOX
		newResLabelLeft = mainOptions.baseRect.xMin + resLabelLeft * reasonScr;
		newResLabelTop = mainOptions.baseRect.yMin + resLabelTop * reasonScr;
		newResLabelWidth = resLabelWidth * reasonScr;
		newResLabelHeight = resLabelHeight * reasonScr;
		resLabelRect = new Rect(newResLabelLeft, newResLabelTop, newResLabelWidth, newResLabelHeight);
		
		newPadResLabelLeft = padResLabelLeft * reasonScr;
		newPadResLabelTop = padResLabelTop * reasonScr;
		// The int cast truncates, so a left padding of 15 × 1.5 = 22.5 becomes 22.
		currentResLabel.padding.left = (int)newPadResLabelLeft;
		currentResLabel.padding.top= (int)newPadResLabelTop;
		labelDisplayed.padding.left = (int)newPadResLabelLeft;
		labelDisplayed.padding.top= (int)newPadResLabelTop;
		
		//IF IS CLICKED, SHOW COMBO LIST
		for (int l = 0; l < optionsRect.Length; l++) {
			optionsRect[l].xMin = newResLabelLeft;
			optionsRect[l].xMax = newResLabelLeft + newResLabelWidth; //sumamos un alto y un ancho mas para el boton
			// Row l spans from top + h·(l+1) to top + h·(l+2). Row 0 therefore sits right below
			// the field, and the six rows end 7h below its top.
			optionsRect[l].yMin = (newResLabelTop + (newResLabelHeight * (l + 1)));
			optionsRect[l].yMax = (newResLabelTop + (newResLabelHeight * (l + 2)));
		}
	}
	
	void OnGUI() {
		//IMPORTANTE-----------------------------------------------------
		if (mainMenu.MENUSCREEN != eMenu.OPTIONS) {
			return;
		}
		//--------------------------------------------------------------
		GUI.depth = (0 - 5); //-5
		
		//QUALITY SCREEN LABEL
		if (mainOptions.onScreenOption) {
			GUI.Label(resLabelRect, optionToApply, currentResLabel);	
			return;
		}
		
		if (GUI.Button(resLabelRect, optionToApply, currentResLabel)) {
			if (listExpanded == false) {
				listExpanded = true;
			} else {
				listExpanded = false;
			}
		}
		
		//IF LIST IS EXPANDED
		if (listExpanded) {
			for (int g = 0; g < optionsRect.Length; g++) {
				// Picking a row closes the list and copies the caption and level that share that
				// index.
				if (GUI.Button(optionsRect[g], optionsString[g], labelDisplayed)) {
					listExpanded = false;
					optionToApply = optionsString[g];
					qualityToApply = quialitys[g];
				}
			}
		}
	}
	
	void CheckOnMouse() {//just for detect if mouse is on the 'box'
		if (!listExpanded) { //sin esto, no se puede controlar con menu 4.0
			mainOptions.onQualityOption = false;
			return;
		}
		
		// Input.mousePosition.y counts up from the bottom while GUI rects count down from the top,
		// hence pixelHeight − y. The box spans from the top of the first row to the bottom of the
		// last row.
		if (Input.mousePosition.x >= optionsRect[0].xMin //minX
			&& Input.mousePosition.x <= optionsRect[0].xMax //maxX
			&& mainCamera.pixelHeight - Input.mousePosition.y >= optionsRect[0].yMin //minY
			&& mainCamera.pixelHeight - Input.mousePosition.y <= optionsRect[optionsRect.Length - 1].yMax) { //maxY
			mainOptions.onQualityOption = true;
		} else {
			mainOptions.onQualityOption = false;
			
			// A click outside the open list closes it.
			if (Input.GetMouseButtonDown(0)) {
				listExpanded = false;
			}
		}
	}
	
	void CheckLanguage() { //Checking for language text--------------------------------------
		// A value of 0 means no language has been read yet. The first frame only records the
		// language, and the next frame loads the text.
		if (currentLanguage == 0) { //first, actualize language
			currentLanguage = SelbevelLanguages.currentLang;
		} else if (currentLanguage != 0 && !langLoaded) {  //then actualice data		
			ActualiceData();
			langLoaded = true;
		}
		
		// After the first load, any change of SelbevelLanguages.currentLang reloads the captions.
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData() {
		// Setting infoNode here is what releases the waiting coroutine.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		for (int i = 0; i < optionsString.Length; i++) {
			// i + 1 converts the 0-based array index to the 1-based XPath position of each quality
			// element.
			optionsString[i] = infoNode.SelectSingleNode("quality[" + (i + 1) + "]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		// Refreshes the closed field in the new language, using the level currently in
		// QualitySettings.
		StartCoroutine(CheckqualityOptionsLang());
	}
}
