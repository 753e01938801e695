/*
 * Draws the main menu: a vertical background panel centered horizontally, three character images
 * placed relative to it, and six buttons whose texts come from the mainbtns node of the current
 * language XML. A button click sets MENUSCREEN, which the option components read to decide whether
 * to draw, and the exit button quits the application. Each Update recomputes every rectangle from
 * the camera height ratio, reloads the texts when the global language changes, and, only when the
 * camera height changes, picks a button font by height from AllFontsToGame.arial.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class MainMenu : MonoBehaviour {
	public Texture backgroundVertical;
	/// <summary>
	/// The screen currently shown. This class draws only in MAIN_MENU; MainLanguageOptions and
	/// MainModeScreenOptions draw only in OPTIONS.
	/// </summary>
	public eMenu MENUSCREEN = eMenu.MAIN_MENU;
	public GUIStyle btnStyle;
	private Camera mainCamera;
	private float reasonScr;
	public GUIStyle label_doctor;
	public GUIStyle label_clemente;
	public GUIStyle label_marcela;

	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;
	/// <summary>
	/// A single space is shown until ActualiceData first runs, which is the second Update after the
	/// language becomes known.
	/// </summary>
	private string infoBtn1 = " ";//Jugar
	private string infoBtn2 = " ";//Opciones
	private string infoBtn3 = " ";//Créditos
	private string infoBtn4 = " ";//Salir
	private string infoBtn5 = " ";//Mejores puntajes
	private string infoBtn6 = " ";//Manual
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private Font currentFont;
	/// <summary>
	/// Starts at 0, so the first Update always counts as a height change and assigns a font.
	/// </summary>
	private float lastScreenSize;
	private float screenHeight;
	//base
	private float baseWidth = 350f;
	/// <summary>
	/// Panel size in base-resolution units, scaled by reasonScr; only its width takes part in
	/// horizontal centering.
	/// </summary>
	private float baseHeight = 768f;
	private float baseTop = 0f;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	//btns
	private float playBtnLeft = 22f;
	/// <summary>
	/// The six buttons share left 22 and size 305 by 43, with tops 70 units apart from 240 to 590,
	/// all offset from the panel's top-left corner.
	/// </summary>
	private float playBtnTop = 240f;
	private float playBtnWidth = 305f;
	private float playBtnHeight = 43f;
	private float newPlayBtnLeft;
	private float newPlayBtnTop;
	private float newPlayBtnWidth;
	private float newPlayBtnHeight;
	private Rect playBtnRect;	
	private float optionsBtnLeft = 22f;
	private float optionsBtnTop = 310f;
	private float optionsBtnWidth = 305f;
	private float optionsBtnHeight = 43f;
	private float newOptionsBtnLeft;
	private float newOptionsBtnTop;
	private float newOptionsBtnWidth;
	private float newOptionsBtnHeight;
	private Rect optionsBtnRect;
	private float topTenBtnLeft = 22f;
	private float topTenBtnTop = 380f;
	private float topTenBtnWidth = 305f;
	private float topTenBtnHeight = 43f;
	private float newTopTenBtnLeft;
	private float newTopTenBtnTop;
	private float newTopTenBtnWidth;
	private float newTopTenBtnHeight;
	private Rect topTenBtnRect;
	private float creditsBtnLeft = 22f;
	private float creditsBtnTop = 450f;
	private float creditsBtnWidth = 305f;
	private float creditsBtnHeight = 43f;
	private float newCreditsBtnLeft;
	private float newCreditsBtnTop;
	private float newCreditsBtnWidth;
	private float newCreditsBtnHeight;
	private Rect creditsBtnRect;
	private float manualBtnLeft = 22f;
	private float manualBtnTop = 520f;
	private float manualBtnWidth = 305f;
	private float manualBtnHeight = 43f;
	private float newManualBtnLeft;
	private float newManualBtnTop;
	private float newManualBtnWidth;
	private float newManualBtnHeight;
	private Rect manualBtnRect;
	private float exitBtnLeft = 22f;
	private float exitBtnTop = 590f;
	private float exitBtnWidth = 305f;
	private float exitBtnHeight = 43f;
	private float newExitBtnLeft;
	private float newExitBtnTop;
	private float newExitBtnWidth;
	private float newExitBtnHeight;
	private Rect exitBtnRect;
	//char
	private float docTop = 200f;
	/// <summary>
	/// The negative left values place the characters to the left of the panel's left edge. At
	/// reasonScr 1 on a 1024-wide camera the panel starts at 337, so the doctor starts at x 137.
	/// </summary>
	private float docLeft = -200f;
	private float docWidth = 324.8f;
	private float docHeight = 578.9f;
	private float newdocLeft;
	private float newdocTop;
	private float newdocWidth;
	private float newdocHeight;
	public Rect docRect;

	private float cleTop = 300f;
	private float cleLeft = -250f;
	private float cleWidth = 280f;
	private float cleHeight = 476f;
	private float newcleLeft;
	private float newcleTop;
	private float newcleWidth;
	private float newcleHeight;
	public Rect cleRect;
	private float marTop = 200f;
	private float marLeft = -420f;
	private float marWidth = 350f;
	private float marHeight = 574f;
	private float newmarLeft;
	private float newmarTop;
	private float newmarWidth;
	private float newmarHeight;
	public Rect marRect;
	
	void Start () {
		// Sets the time scale to normal speed for time-based code while the menu is up.
		Time.timeScale = 1f;
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		xmlTree = "selbevel_language/main_menu/mainbtns";
	}
	
	void Update () {
		// Scale and height are stored first because the layout and ChangeFonts both read them in
		// this same Update.
		reasonScr = mainCamera.pixelHeight /GUIBaseResolution.HEIGHT; 
		screenHeight = mainCamera.pixelHeight;
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
		ScapeOption ();
    }

	/// <summary>
	/// The panel is centered horizontally and placed at the top. For example, at reasonScr 1 on a
	/// 1024-wide camera, newBaseLeft = (1024 - 350) / 2 = 337, so the play button lands at x 359, y
	/// 240. At reasonScr 2 every offset and size doubles, while centering uses the doubled width of
	/// 700.
	/// </summary>
	void UpdateOnScreenChanged ()
	{		
        newBaseTop = baseTop * reasonScr;
		newBaseWidth = baseWidth * reasonScr;
        newBaseHeight = baseHeight * reasonScr;      
		newBaseLeft = ((mainCamera.pixelWidth - newBaseWidth) / 2);
		baseRect = new Rect (newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		//play
		newPlayBtnLeft = baseRect.xMin + (playBtnLeft * reasonScr);		
		newPlayBtnTop = baseRect.yMin + (playBtnTop * reasonScr);
		newPlayBtnWidth = playBtnWidth * reasonScr;
		newPlayBtnHeight = playBtnHeight * reasonScr;
		playBtnRect = new Rect (newPlayBtnLeft, newPlayBtnTop, newPlayBtnWidth, newPlayBtnHeight);
		//opt
		newOptionsBtnLeft = baseRect.xMin + (optionsBtnLeft * reasonScr);		
		newOptionsBtnTop = baseRect.yMin + (optionsBtnTop * reasonScr);
		newOptionsBtnWidth = optionsBtnWidth * reasonScr;
		newOptionsBtnHeight = optionsBtnHeight * reasonScr;
		optionsBtnRect = new Rect (newOptionsBtnLeft, newOptionsBtnTop, newOptionsBtnWidth, newOptionsBtnHeight);
		//topten
		newTopTenBtnLeft = baseRect.xMin + (topTenBtnLeft * reasonScr);		
		newTopTenBtnTop = baseRect.yMin + (topTenBtnTop * reasonScr);
		newTopTenBtnWidth = topTenBtnWidth * reasonScr;
		newTopTenBtnHeight = topTenBtnHeight * reasonScr;
		topTenBtnRect = new Rect (newTopTenBtnLeft, newTopTenBtnTop, newTopTenBtnWidth, newTopTenBtnHeight);
		//credits
		newCreditsBtnLeft = baseRect.xMin + (creditsBtnLeft * reasonScr);		
		newCreditsBtnTop = baseRect.yMin + (creditsBtnTop * reasonScr);
		newCreditsBtnWidth = creditsBtnWidth * reasonScr;
		newCreditsBtnHeight = creditsBtnHeight * reasonScr;
		creditsBtnRect = new Rect (newCreditsBtnLeft, newCreditsBtnTop, newCreditsBtnWidth, newCreditsBtnHeight);
		//manual
		newManualBtnLeft = baseRect.xMin + (manualBtnLeft * reasonScr);		
		newManualBtnTop = baseRect.yMin + (manualBtnTop * reasonScr);
		newManualBtnWidth = manualBtnWidth * reasonScr;
		newManualBtnHeight = manualBtnHeight * reasonScr;
		manualBtnRect = new Rect (newManualBtnLeft, newManualBtnTop, newManualBtnWidth, newManualBtnHeight);
		//exit
		newExitBtnLeft = baseRect.xMin + (exitBtnLeft * reasonScr);		
		newExitBtnTop = baseRect.yMin + (exitBtnTop * reasonScr);
		newExitBtnWidth = exitBtnWidth * reasonScr;
		newExitBtnHeight = exitBtnHeight * reasonScr;
		exitBtnRect = new Rect (newExitBtnLeft, newExitBtnTop, newExitBtnWidth, newExitBtnHeight);
		newdocLeft = baseRect.xMin + (docLeft * reasonScr);		
		newdocTop = baseRect.yMin + (docTop * reasonScr);
		newdocWidth = docWidth * reasonScr;
		newdocHeight = docHeight * reasonScr;
		docRect = new Rect (newdocLeft, newdocTop, newdocWidth, newdocHeight);
		newcleLeft = baseRect.xMin + (cleLeft * reasonScr);		
		newcleTop = baseRect.yMin + (cleTop * reasonScr);
		newcleWidth = cleWidth * reasonScr;
		newcleHeight = cleHeight * reasonScr;
		cleRect = new Rect (newcleLeft, newcleTop, newcleWidth, newcleHeight);
		newmarLeft = baseRect.xMin + (marLeft * reasonScr);		
		newmarTop = baseRect.yMin + (marTop * reasonScr);
		newmarWidth = marWidth * reasonScr;
		newmarHeight = marHeight * reasonScr;
		marRect = new Rect (newmarLeft, newmarTop, newmarWidth, newmarHeight);
	}

	/// <summary>
	/// Within one OnGUI, later calls draw over earlier ones, so the background panel covers any
	/// part of the character images that overlap it. The text fields do not follow screen order:
	/// top ten uses infoBtn5, credits infoBtn3, manual infoBtn6 and exit infoBtn4, matching the btn
	/// indexes in the XML.
	/// </summary>
	void OnGUI() {	
		if(MENUSCREEN != eMenu.MAIN_MENU){
			return;
		}else{
			GUI.depth = 0;
		 	GUI.Label (docRect, string.Empty , label_doctor);
			GUI.Label (cleRect, string.Empty , label_clemente);
			GUI.Label (marRect, string.Empty , label_marcela);
			GUI.DrawTexture(baseRect, backgroundVertical , ScaleMode.StretchToFill);
			if(GUI.Button(playBtnRect, infoBtn1.ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				MENUSCREEN = eMenu.PLAY;
			}	
			if(GUI.Button(optionsBtnRect, infoBtn2.ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				MENUSCREEN = eMenu.OPTIONS;
			}	
			if(GUI.Button(topTenBtnRect, infoBtn5.ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				MENUSCREEN = eMenu.TOPTEN;
			}	
			if(GUI.Button(creditsBtnRect, infoBtn3.ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				MENUSCREEN = eMenu.CREDITS;
			}	
			if(GUI.Button(manualBtnRect, infoBtn6.ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				MENUSCREEN = eMenu.MANUAL;
			}	
			if(GUI.Button(exitBtnRect, infoBtn4.ToUpper(), btnStyle)){
				SoundsUtils.Play("Mouse_click01_snd");
				Application.Quit();
			}
		}
	}
	
	void ScapeOption ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(MENUSCREEN == eMenu.MAIN_MENU){
			}
		}
	}
	/// <summary>
	/// Same staged loading as in MainLanguageOptions: the first frame records the language, the
	/// next loads the texts once, and afterwards they reload only when
	/// SelbevelLanguages.currentLang changes.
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
	/// Each btn[n] is an XPath index that starts at 1, so btn[1] fills infoBtn1 and so on.
	/// </summary>
	void ActualiceData ()
	{
		this.infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);		
		infoBtn1 = ((XmlElement)this.infoNode.SelectSingleNode("btn[1]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
		infoBtn2 = ((XmlElement)this.infoNode.SelectSingleNode("btn[2]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
		infoBtn3 = ((XmlElement)this.infoNode.SelectSingleNode("btn[3]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
		infoBtn4 = ((XmlElement)this.infoNode.SelectSingleNode("btn[4]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
		infoBtn5 = ((XmlElement)this.infoNode.SelectSingleNode("btn[5]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
		infoBtn6 = ((XmlElement)this.infoNode.SelectSingleNode("btn[6]/lang")).InnerText.ToString(CultureInfo.InvariantCulture);
	}
	/// <summary>
	/// Compares the camera height with the previous frame's and returns unless it changed. The
	/// brackets pick a font by height; for example, 700 falls in 600 to 719 and gives arial[3].
	/// Heights from 864 to 959 both give arial[8], and arial[4] is never chosen. When the style
	/// already has a bracket's font, that branch is skipped and no other range matches, so
	/// currentFont keeps its previous value. The same happens below 480, where before any match it
	/// is still unset.
	/// </summary>
	void ChangeFonts ()
	{
		//cuando cambio de resolucion actualizo las fuentes
		if(mainCamera.pixelHeight == lastScreenSize){
			screenChanged = false;
		}else{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged){
			return;
		}
			
		if(screenHeight >= 480 && screenHeight < 576 && btnStyle.font != allFontsToGame.arial[1])
			currentFont = allFontsToGame.arial[1];
		
		else if(screenHeight >= 576 && screenHeight < 600 && btnStyle.font != allFontsToGame.arial[2])
			currentFont = allFontsToGame.arial[2];
		
		else if(screenHeight >= 600 && screenHeight < 720 && btnStyle.font != allFontsToGame.arial[3])
			currentFont = allFontsToGame.arial[3];
		
		else if(screenHeight >= 720 && screenHeight < 768 && btnStyle.font != allFontsToGame.arial[5])
			currentFont = allFontsToGame.arial[5];
		
		else if(screenHeight >= 768 && screenHeight < 800 && btnStyle.font != allFontsToGame.arial[6])
			currentFont = allFontsToGame.arial[6];
				
		else if(screenHeight >= 800 && screenHeight < 864 && btnStyle.font != allFontsToGame.arial[7])
			currentFont = allFontsToGame.arial[7];
				
		else if(screenHeight >= 864 && screenHeight < 900 && btnStyle.font != allFontsToGame.arial[8])
			currentFont = allFontsToGame.arial[8];
				
		else if(screenHeight >= 900 && screenHeight < 960 && btnStyle.font != allFontsToGame.arial[8])
			currentFont = allFontsToGame.arial[8];
				
		else if(screenHeight >= 960 && screenHeight < 1024 && btnStyle.font != allFontsToGame.arial[9])
			currentFont = allFontsToGame.arial[9];
				
		else if(screenHeight >= 1024 && btnStyle.font != allFontsToGame.arial[10])
			currentFont = allFontsToGame.arial[10];

		btnStyle.font = currentFont;
			
	}
}
