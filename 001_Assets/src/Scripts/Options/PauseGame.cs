/*
 * Toggles game pause from the P or Escape key or from the btnPressed and bIsGuiBtnPause flags.
 * Pausing stops time, disables input components, pauses music and opens the in-game main menu, and
 * unpausing undoes each of these. When the pause came from P or the GUI flag, pauseP is set, and
 * the component also keeps a localized pause label and a font sized to the screen height, drawing
 * the label in OnGUI. Start caches the scene objects it needs and then disables the component, so
 * Update and OnGUI run only once something else enables it.
 */
using UnityEngine;
using System.Xml;

public partial class PauseGame : MonoBehaviour {
	public GUIStyle pauseStyle;
	public bool onPause = false;
	public bool btnPressed = false;
	public bool pauseP = false;	
	/// <summary>
	/// When onEncore is true, unpausing leaves GUIProperties.FUNCTIONS_ACTIVE off.
	/// </summary>
	public bool onEncore = false;
	public bool bIsGuiBtnPause = false;
	
	private string pauseLabel = " ";
	private float pauseWidth = 100;
	private float pauseHeight = 50;
	private GameObject mouseControls;
	private OnMouse onMouse;
	private Selection selection;
	private InfoLabelController infoLabelController;
	private MenuInGame menuInGame;
	private VisorControl visorControl;
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;	
	private Camera mainCamera;	
	private float reasonScr;
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private Font currentFont;
	private float lastScreenSize;
	private float screenHeight;
	private float newpauseLeft;
	private float newpauseTop;
	private float newpauseWidth;
	private float newpauseHeight;
	private Rect pauseRect;
	
	void Start()
	{
		mouseControls = GameObject.Find("MouseControl");
		onMouse = mouseControls.GetComponent(typeof(OnMouse)) as OnMouse;
		selection = mouseControls.GetComponent(typeof(Selection)) as Selection;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		menuInGame = GameObject.Find("MenuInGame").GetComponent(typeof(MenuInGame)) as MenuInGame;
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		//BASE STYLE		
		pauseStyle.wordWrap = true;
		pauseStyle.clipping = TextClipping.Overflow;
        pauseStyle.normal.textColor = Color.white;
		pauseStyle.alignment = TextAnchor.MiddleCenter;		
		xmlTree = "selbevel_language/info_common_game/pause_game/lang";
		this.enabled = false;
    }
	
    void Update()
    {		
		// The else means one key press can only pause or unpause within a frame; with two separate
		// ifs, the press that just paused would also unpause.
		if(!onPause){
	        if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape) || btnPressed || bIsGuiBtnPause){
	            // Time.timeScale of 0 freezes time-scaled motion; the one-shot request flags are
	            // cleared below so they do not retrigger next frame.
	            Time.timeScale = 0;
				DisableGamePlay();
				VolumeControl.PAUSE_MUSIC = true;
	            onPause = true;
				btnPressed = false;
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
				// Escape pauses without setting pauseP, so that kind of pause skips the label and
				// font work.
				if(Input.GetKeyDown(KeyCode.P) || bIsGuiBtnPause)
					pauseP = true;
				bIsGuiBtnPause = false;
	        }
		}
		else if(onPause) {
			if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape) || btnPressed || bIsGuiBtnPause){
				Time.timeScale = 1;
				EnableGamePlay();
				VolumeControl.PAUSE_MUSIC = false;
		        onPause = false;
				btnPressed = false;
				bIsGuiBtnPause = false;
				pauseP = false;
		    }
		}
        
		if(!pauseP)return;
		
		// reasonScr is the ratio of camera height to the base GUI height; screenHeight must be set
		// here, before ChangeFonts reads it.
		reasonScr = (float)mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;		
		
		//FUENTES
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
    }
	
	
	void DisableGamePlay(){
		// With the GRAY visor selected, the mouse and selection components are left as they are,
		// both on pause and on unpause.
		if(visorControl.eVisorSelected != VisorController.GRAY){
			onMouse.enabled = false;
			selection.enabled = false;
		}
		GUIProperties.FUNCTIONS_ACTIVE = false;
		infoLabelController.enabled = false;
	}
	
	void EnableGamePlay(){
		if(visorControl.eVisorSelected != VisorController.GRAY){
			onMouse.enabled = true;
			selection.enabled = true;
		}
		if(!onEncore){
			GUIProperties.FUNCTIONS_ACTIVE = true;
		}
		infoLabelController.enabled = true;
	}
	
	///////////////////// IDIOMASS /////////////////
	
	void CheckLanguage(){
		// The first call only records the current language. The text loads on the next call, and
		// after that it reloads whenever the global language changes.
		if(currentLanguage == default(SelbevelLanguage)){
			currentLanguage = SelbevelLanguages.currentLang;
		}else if(!langLoaded){
			ActualiceData();				
			langLoaded = true;
		}	
		if(langLoaded){
			if(currentLanguage != SelbevelLanguages.currentLang){
				ActualiceData();
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}	
	}
	
	void ActualiceData(){
		// Reads the pause text from the current language document at the path held in xmlTree.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		pauseLabel = infoNode.InnerText.ToString();
	}
	
	void ChangeFonts(){
		// lastScreenSize starts at 0, so the first call always counts as a change and sets a font;
		// later calls do so only when the camera height changes.
		if(mainCamera.pixelHeight == lastScreenSize){
			screenChanged = false;
		}else{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		if(screenChanged){			
			// Each height range picks an arial entry: 768 to 799 gives index 6, and 864 to 959
			// shares index 8. Heights below 480 keep the previous font, and arial needs at least
			// 11 entries for heights of 1024 and up.
			if(screenHeight >= 480 && screenHeight < 576){
				currentFont = allFontsToGame.arial[1];
			}else if(screenHeight >= 576 && screenHeight < 600){
				currentFont = allFontsToGame.arial[2];
			}else if(screenHeight >= 600 && screenHeight < 720){
				currentFont = allFontsToGame.arial[3];
			}else if(screenHeight >= 720 && screenHeight < 768){
				currentFont = allFontsToGame.arial[5];
			}else if(screenHeight >= 768 && screenHeight < 800){
				currentFont = allFontsToGame.arial[6];
			}else if(screenHeight >= 800 && screenHeight < 864){
				currentFont = allFontsToGame.arial[7];
			}else if(screenHeight >= 864 && screenHeight < 900) {
				currentFont = allFontsToGame.arial[8];
			}else if(screenHeight >= 900 && screenHeight < 960){
				currentFont = allFontsToGame.arial[8];
			}else if(screenHeight >= 960 && screenHeight < 1024){
				currentFont = allFontsToGame.arial[9];
			}else if(screenHeight >= 1024){
				currentFont = allFontsToGame.arial[10];
			}
			pauseStyle.font = currentFont;			
		}
	}	
	
	///////////////////// FIN DE IDIOMASS /////////////////	
	
	void OnGUI(){	
	
		if(!pauseP)return;
		//Al rectángulo donde se escribe el textto, le debemos entregar las coordenadas tanto 
		///de x ( xMin ) como de y ( yMin ), y además el ancho y el alto del rectángulo mismo.
		GUI.Label(pauseRect, pauseLabel, pauseStyle);
    }
}
