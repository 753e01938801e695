/*
 * Draws the in-game pause menu and keeps its captions and fonts current. Update runs every frame:
 * it reads the camera height, swaps fonts when that height changes, and reloads the localized
 * labels when the global language changes. Only while the game is paused does it go on to rescale
 * the layout. OnGUI draws a translucent backdrop and, on the Main screen, five buttons that set
 * currentMenuInGame, which submenu components such as MenuLanguageInGame read to decide whether to
 * draw. The GUIStyles prepared here are shared by reference with those submenus.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public partial class MenuInGame : MonoBehaviour {	
	/// <summary>
	/// Selected pause-menu screen; MenuLanguageInGame draws only while this is Language, and its
	/// Back and Accept buttons set it back to Main.
	/// </summary>
	public eMenuInGameScreen currentMenuInGame;

	public PauseGame pauseGame;
	private Camera mainCamera;	
	private float reasonScr;//para hacer la escala
	
	public GUIStyle labelTitleStyle;
	public GUIStyle labelStyle;
	public GUIStyle btnStyle;

	public Texture menuInGameBase;

	/// <summary>
	/// Localized captions filled by ActualiceData; starting as a space rather than null lets
	/// ToUpper run before the XML is read.
	/// </summary>
	private string labelMenu = " " ; 
	private string videoBtn = " " ; 
	private string soundBtn = " " ; 
	private string languageBtn = " " ; 
	private string quitBtn = " " ; 
	private string continueBtn = " " ; 
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	/// <summary>
	/// Added to the size tier when indexing allFontsToGame.agency, so titles use a font ten slots
	/// further along than body text; increaseFont starts at 0.
	/// </summary>
	private int increaseTitleFont = 10;
	private int increaseFont;
	/// <summary>
	/// Camera height seen on the previous ChangeFonts call; it starts at 0, so any nonzero first
	/// height counts as a change.
	/// </summary>
	private float lastScreenSize;
	private float screenHeight;
	
	private bool canShowOption;
	
	private float baseTop = 120;
	private float baseWidth = 600;
	private float baseHeight = 400;
	
	private float newBaseLeft , newBaseTop , newBaseWidth , newBaseHeight;
	/// <summary>
	/// Public so that MenuLanguageInGame can copy it each frame and lay its screen over the same
	/// area.
	/// </summary>
	public Rect baseRect; //guarda la posicion para el submenu 
	
	private float lblMenuLeft;
	private float lblMenuTop = 60;
	private float lblMenuWidth = 600;
	private float lblMenuHeight = 50;
	
	private float newLblMenuLeft , newLblMenuTop , newLblMenuWidth , newLblMenuHeight;
	private Rect lblMenuRect;

	
	private float videoBtnLeft = 175;
	private float videoBtnTop = 120;
	private float videoBtnWidth = 250;
	private float videoBtnHeight = 30;
	
	private float newVideoBtnLeft , newVideoBtnTop , newVideoBtnWidth , newVideoBtnHeight;
	private Rect videoBtnRect;
	
	private float soundBtnLeft = 175;
	private float soundBtnTop = 160;
	private float soundBtnWidth = 250;
	private float soundBtnHeight = 30;
	
	private float newSoundBtnLeft , newSoundBtnTop , newSoundBtnWidth , newSoundBtnHeight;
	private Rect soundBtnRect;
	
	private float langBtnLeft = 175;
	private float langBtnTop = 200;
	private float langBtnWidth = 250;
	private float langBtnHeight = 30;
	
	private float newLangBtnLeft , newLangBtnTop , newLangBtnWidth , newLangBtnHeight;
	private Rect langBtnRect;
	
	private float quitBtnLeft = 175;
	private float quitBtnTop = 240;
	private float quitBtnWidth = 250;
	private float quitBtnHeight = 30;
	
	private float newQuitBtnLeft , newQuitBtnTop , newQuitBtnWidth , newQuitBtnHeight;
	private Rect quitBtnRect;
	
	private float continueBtnLeft = 175;
	private float continueBtnTop = 280;
	private float continueBtnWidth = 250;
	private float continueBtnHeight = 30;
	
	private float newContinueBtnLeft , newContinueBtnTop , newContinueBtnWidth , newContinueBtnHeight;
	private Rect continueBtnRect;
	
	private MenuVideoInGame menuVideoInGame;
	
	//SQUARES
	public bool CheckSquares;
	
	void Start () {
		// GameObject.Find returns null when no object has that name, and the GetComponent call on
		// it would then throw.
		pauseGame = GameObject.Find("MasterGameGO").GetComponent(typeof(PauseGame)) as PauseGame;	
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		menuVideoInGame = gameObject.GetComponent(typeof(MenuVideoInGame)) as MenuVideoInGame;
		
		xmlTree = "selbevel_language/main_menu_ingame/options";
	
		// Changes the inspector-assigned styles in place; MenuLanguageInGame holds these same
		// GUIStyle objects, so wrap, clip, colour and alignment carry over to it.
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Clip;
		labelTitleStyle.alignment = TextAnchor.UpperCenter;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void Update () {
	
		// Font and language checks run before the pause test, so fonts and captions are ready the
		// moment the menu opens.
		screenHeight = mainCamera.pixelHeight;
		ChangeFonts();		
		
		CheckLanguage();
		
		//si no pauso el juego no hacemos nada
		if(!pauseGame.onPause) return;
		// Scale factor from camera height to the base GUI height; it is refreshed before
		// UpdateOnScreenChanged runs.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT ; 
		
		UpdateOnScreenChanged();
		
		SquareFunctionSelbevel();
	}
	
	
	void OnGUI(){
		//no mostrar si no se pauso el juego y si el boton del menu no se ha pulsado
		//usamos 2 bools diferentes por si en el menu cambiaramos de opciones y no volveriamos al gameplay , ej: menu ajustes
		if(!pauseGame.onPause || pauseGame.pauseP) return;
		
		// Lower depth draws on top; the language submenu uses -202 so that it sits above this
		// backdrop.
		GUI.depth = -200;
		
		//TRASLUCENT MENU
		GUI.color = new Color(GUI.color.r , GUI.color.g , GUI.color.b , 0.70f);		
		GUI.DrawTexture(baseRect , menuInGameBase , ScaleMode.StretchToFill);
		
		if(currentMenuInGame == eMenuInGameScreen.Main) {
			//COLOR OPAQUE TO BTNS
			GUI.color = new Color(GUI.color.r , GUI.color.g , GUI.color.b , 1f);	
			GUI.Label(lblMenuRect , labelMenu.ToUpper() , labelTitleStyle);
			
			//LISTA DE BTNS
			if(GUI.Button(videoBtnRect , videoBtn.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				// Clears the video submenu's refreshOptions before switching, like
				// MenuLanguageInGame's own refreshOptions flag.
				menuVideoInGame.refreshOptions = false;
				currentMenuInGame = eMenuInGameScreen.Video;
			}			
			if(GUI.Button(soundBtnRect , soundBtn.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				currentMenuInGame = eMenuInGameScreen.Sound;
			}
			if(GUI.Button(langBtnRect , languageBtn.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				currentMenuInGame = eMenuInGameScreen.Language;
			}
			if(GUI.Button(quitBtnRect , quitBtn.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				StartCoroutine(ToMainMenu());
			}
			if(GUI.Button(continueBtnRect , continueBtn.ToUpper() , btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				pauseGame.btnPressed = true;
			}
		}		
	}
	
	/// <summary>
	/// A three-step sequence: the first call copies SelbevelLanguages.currentLang, the next loads
	/// the captions and sets langLoaded, and later calls reload only when the global language
	/// differs. Example: on a switch from es_CL to en_US the last branch runs ActualiceData once
	/// and stores en_US, so the next frame does nothing.
	/// </summary>
	private void CheckLanguage() {
		if(currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
		}else if(currentLanguage != SelbevelLanguage.none && !langLoaded) {
			ActualiceData();	
			langLoaded = true;		
		}			
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
			ActualiceData();	
			currentLanguage = SelbevelLanguages.currentLang;
		}	
	}
	
	private void ActualiceData() {
		// XPath positions start at 1, so btn[1] is the video caption and btn[5] the continue
		// caption; a missing node makes SelectSingleNode return null and the InnerText access
		// throw.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelMenu = infoNode.SelectSingleNode("label/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		videoBtn = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		soundBtn = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		languageBtn = infoNode.SelectSingleNode("btn[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		quitBtn = infoNode.SelectSingleNode("btn[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
		continueBtn = infoNode.SelectSingleNode("btn[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture); 
	}
	
	private void ChangeFonts() {
		// Fonts are swapped only on frames where the camera height differs from the last call.
		if(mainCamera.pixelHeight == lastScreenSize) {
			screenChanged = false;
		}else {
			screenChanged = true;
		}	
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged) return;
				
		// Chooses a tier N from screenHeight: body font arial[N], title font agency[N +
		// increaseTitleFont]. Example: 700 px falls in 600–719, giving arial[3] and agency[13].
		// Heights 864–959 share tier 8. When the height is below 480, or the tier's font is
		// already on labelStyle, no branch matches and the current fonts stay.
		if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1]) {
			currentTitleFont = allFontsToGame.agency[1 + increaseTitleFont];
			currentFont = allFontsToGame.arial[1 + increaseFont];
		}else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2]) {
			currentTitleFont = allFontsToGame.agency[2 + increaseTitleFont];
			currentFont = allFontsToGame.arial[2 + increaseFont];
		}else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3]) {
			currentTitleFont = allFontsToGame.agency[3 + increaseTitleFont];
			currentFont = allFontsToGame.arial[3 + increaseFont];
		}else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5]) {
			currentTitleFont = allFontsToGame.agency[5 + increaseTitleFont];
			currentFont = allFontsToGame.arial[5 + increaseFont];
		}else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6]) {
			currentTitleFont = allFontsToGame.agency[6 + increaseTitleFont];
			currentFont = allFontsToGame.arial[6 + increaseFont];
		}else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7]) {
			currentTitleFont = allFontsToGame.agency[7 + increaseTitleFont];
			currentFont = allFontsToGame.arial[7 + increaseFont];
		}else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8]) {
			currentTitleFont = allFontsToGame.agency[8 + increaseTitleFont];
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8]) {
			currentTitleFont = allFontsToGame.agency[8 + increaseTitleFont];
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9]) {
			currentTitleFont = allFontsToGame.agency[9 + increaseTitleFont];
			currentFont = allFontsToGame.arial[9 + increaseFont];
		}else if(screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10]) {
			currentTitleFont = allFontsToGame.agency[10 + increaseTitleFont];
			currentFont = allFontsToGame.arial[10 + increaseFont];
		}
		
		// Writing into the shared styles also reaches MenuLanguageInGame, which copies
		// labelStyle.font into its dropdown styles each frame.
		labelTitleStyle.font = currentTitleFont;
		labelStyle.font = currentFont;
		btnStyle.font = currentFont;
	}
	
	/// <summary>
	/// Sets btnPressed and waits one frame before LoadLevel, so the flag is set for one Update
	/// cycle before the scene is replaced.
	/// </summary>
	IEnumerator ToMainMenu() {
		pauseGame.btnPressed = true;
		yield return 1;
		Application.LoadLevel("main_menu_3D");
	}
}
