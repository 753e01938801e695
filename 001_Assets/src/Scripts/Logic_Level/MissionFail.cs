/*
 * Runs the mission-failed screen while the parent MissionState reports no success. On the first
 * Update it disables input, tag labels, the info controller and the camera, unselects nanobots,
 * stops time and marks the score as a lost, finished level. CheckLanguage loads and refreshes the
 * localized texts, and OnGUI dims the screen and draws the skull, the message and the retry and
 * exit buttons. Either button restores time, starts the black fade and then loads a scene.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Globalization;

public partial class MissionFail : MonoBehaviour
{
	public Texture backgr;
	public Texture baseTexture;
	public Texture failSkull;
	
	public GUIStyle lblStyle;
	public GUIStyle btnStyle;
	
	private Camera mainCamera;
	
	/// <summary>
	/// Camera pixel height divided by GUIBaseResolution.HEIGHT, recomputed each Update.
	/// </summary>
	private float reasonScr;
	
	//Manejar el lenguaje
	private string lblFail = " ";
	/// <summary>
	/// These and lblFail hold a single space until ActualiceData fills them from the language XML;
	/// OnGUI draws them uppercased.
	/// </summary>
	private string btnReintentar = " ";
	private string btnExit = " ";
	
	/// <summary>
	/// none means not yet captured; CheckLanguage compares this to SelbevelLanguages.currentLang to
	/// detect a change.
	/// </summary>
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	
	private XmlNode infoNode;
	private string xmlTree;
	
	private MenuInGame menuInGame;
	
	/// <summary>
	/// Together with calculateScore, a one-shot guard so gameplay is disabled and the score locked
	/// only on the first Update.
	/// </summary>
	private bool disableGamePlay = false;
	
	//Posicion de la pantalla de info
	private float baseTop = 120;
	private float baseWidth = 600;
	private float baseHeight = 400;
	
	//Posicion de la calavera de error
	private float failSkullLeft = 152.5f;
	/// <summary>
	/// The skull is centred in the 600-wide base: (600 - 295) / 2 = 152.5.
	/// </summary>
	private float failSkullTop = 50;
	private float failSkullWidth = 295;
	private float failSkullHeight = 315;
	
	//Posicion del label de error
	private float lblFailTop = 120;
	private float lblFailWidth = 600;
	private float lblFailHeight = 23;
	
	//Posicion del boton de reintentar
	private float btnReintentarLeft = 240;
	/// <summary>
	/// Both buttons are centred the same way, (600 - 120) / 2 = 240, and stacked 30 apart at tops
	/// 160 and 190.
	/// </summary>
	private float btnReintentarTop = 160;
	private float btnReintentarWidth = 120;
	private float btnReintentarHeight = 25;
	
	//Posicion del boton de menu
	private float btnToMenuLeft = 240;
	private float btnToMenuTop = 190;
	private float btnToMenuWidth = 120;
	private float btnToMenuHeight = 25;
	
	/// <summary>
	/// Set when either button is clicked; OnGUI then stops drawing, so neither button can fire
	/// again during the fade.
	/// </summary>
	private bool btnPressed = false;
	
	private bool calculateScore = false;
	
	private MissionState missionState;
	
	//modify position
	//background
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	
	public Rect baseRect;
	
	//image fail
	private float newfailSkullLeft;
	private float newfailSkullTop;
	private float newfailSkullWidth;
	private float newfailSkullHeight;
	
	private Rect failSkullRect;
	
	//lbl fail
	private float lblFailLeft = 0;
	
	private float newLblFailLeft;
	private float newLblFailTop;
	private float newLblFailWidth;
	private float newLblFailHeight;
	
	private Rect lblFailRect;
	
	//btn reintentar
	private float newBtnReintentarLeft;
	private float newBtnReintentarTop;
	private float newBtnReintentarWidth;
	private float newBtnReintentarHeight;
	
	private Rect btnReintentarRect;
	
	//btn exit
	private float newBtnToMenuLeft;
	private float newBtnToMenuTop;
	private float newBtnToMenuWidth;
	private float newBtnToMenuHeight;
	
	private Rect btnToMenuRect;
	
	private bool screenChanged;
	
	private float screenHeight;
	
	void Start()
	{
		mainCamera = Camera.mainCamera;
		
		menuInGame = GameObject.Find("MenuInGame").GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		xmlTree = "selbevel_language/info_common_game/fail_mission";
		
		//Definir estilo de letra y posicion del label
		lblStyle.wordWrap = true;
		lblStyle.clipping = TextClipping.Overflow;
		lblStyle.normal.textColor = Color.white;
		lblStyle.alignment = TextAnchor.UpperCenter;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		
		//mantener variable activa
		missionState = gameObject.transform.parent.GetComponent(typeof(MissionState)) as MissionState;
		
		// Removes the music object and plays the lose sound as the screen appears.
		Destroy(GameObject.Find("SoundMusic"));
		SoundsFXUtil.fx_loose.audio.Play();
	}
	
	void Update()
	{
		// While the mission counts as a success, the screen neither freezes gameplay nor draws.
		if(missionState.missionSuccess == true)
		{
			return;
		}
		
		if(!disableGamePlay)
		{
			DisableGamePlay();
			disableGamePlay = true;
		}
		
		if(!calculateScore)
		{
			//Bloquear puntaje
			CalculateScore();
			
			calculateScore = true;
		}
		
		reasonScr = (float)(mainCamera.pixelHeight / GUIBaseResolution.HEIGHT);
		
		//Mantener la misma fuente que el menu
		lblStyle.font = menuInGame.currentTitleFont;
		btnStyle.font = menuInGame.currentFont;
		
		//check if the language is changed
		CheckLanguage();

		UpdateOnScreenChanged();
	}
	
	void OnGUI()
	{
		if(missionState.missionSuccess == true)
		{
			return;
		}
		
		GUI.depth = 0;
		
		
		if(btnPressed)
		{
			return;
		}
		
		//Oscurecer screen
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
        // The background and base panel are drawn at 70% alpha; alpha goes back to 1 before the
        // skull and text.
        Rect newRect = new Rect(0f, 0f, mainCamera.pixelWidth, mainCamera.pixelHeight);
        GUI.DrawTexture(newRect, backgr, ScaleMode.StretchToFill );
		
		//Base de la caja de texto
		GUI.DrawTexture(baseRect, baseTexture, ScaleMode.StretchToFill);
		
		//volver a iluminar para los labels
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		
		//Textura de la calavera
		GUI.DrawTexture(failSkullRect, failSkull, ScaleMode.StretchToFill);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		
		//Texto del mensaje de error
		GUI.Label(lblFailRect, lblFail.ToUpper(), lblStyle);
		
		if(GUI.Button(btnReintentarRect, btnReintentar.ToUpper(), btnStyle))
		{
			SoundsFXUtil.fx_click03.audio.Play();
			
			btnPressed = true;
			// Time must run again: the fade coroutine waits with WaitForSeconds, which uses scaled
			// time and would not finish with timeScale at 0.
			Time.timeScale = 1f;
			
			StartCoroutine(MissionToPlayAgain());
		}
		if(GUI.Button(btnToMenuRect, btnExit.ToUpper(), btnStyle))
		{
			SoundsFXUtil.fx_click03.audio.Play();
			btnPressed = true;
			Time.timeScale = 1f;
			
			StartCoroutine(FadeInEndMission());
		}
	}
	
	private void CalculateScore()
	{
		Score_TotalPoints currentScore = GameObject.Find("ScoreSystem").GetComponent(typeof(Score_TotalPoints)) as Score_TotalPoints;
		
		currentScore.victory = false;
		currentScore.levelTerminated = true;
	}
	
	private IEnumerator MissionToPlayAgain()
	{
		int cLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		BlackFadeIn blackFade = GameObject.Find("BlackFadeIn").GetComponent(typeof(BlackFadeIn)) as BlackFadeIn;
		blackFade.enabled = true;
		
		yield return new WaitForSeconds(1.9f);
		
		// Re-enables the GUI functions switched off by DisableGamePlay, as the static flag
		// outlives the scene.
		GUIProperties.FUNCTIONS_ACTIVE = true;
		
		// Levels 1 to 7 restart through their cinematic, so level 3 loads level_03_cinematic; any
		// other value returns to the main menu.
		if(cLevel >= 1 && cLevel <= 7) {
			Application.LoadLevel("level_0"+cLevel+"_cinematic");
		} else {
			Application.LoadLevel("main_menu_3D");
		}
	}
	
	private void CheckLanguage()
	{
		//Validar que el lenguaje no se ha cambiado
		if(currentLanguage == SelbevelLanguage.none)
		{
			// The first call only records the current language, the next call loads the texts, and
			// later calls reload them whenever SelbevelLanguages.currentLang differs.
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.none)
		{
			if(!langLoaded)
			{
				ActualiceData();
				langLoaded = true;
			}
		}
		
		if(langLoaded)
		{
			if(currentLanguage != SelbevelLanguages.currentLang)
			{			
				ActualiceData();
				
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
	
	private IEnumerator FadeInEndMission()
	{
		BlackFadeIn blackFade = GameObject.Find("BlackFadeIn").GetComponent(typeof(BlackFadeIn)) as BlackFadeIn;
		blackFade.enabled = true;
		
		yield return new WaitForSeconds(1.9f);

		GUIProperties.FUNCTIONS_ACTIVE = true;

		Application.LoadLevel("main_menu_3D");
	}
	
	private void DisableGamePlay()
	{
		// Each object is found by name, so the scene needs MouseControl, ShowTag with child
		// ShowTag_alt, CommonInfoController and a SelbevelCamera on the main camera.
		OnMouse mouseControl = GameObject.Find("MouseControl").GetComponent(typeof(OnMouse)) as OnMouse;
		Selection mouseSelection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		
		GameObject showTag = GameObject.Find("ShowTag");
		GameObject showTagAlt = showTag.transform.FindChild("ShowTag_alt").gameObject;
		
		InfoLabelController infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		SelbevelCamera kCamera = Camera.mainCamera.gameObject.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		//deshabilitar componentes GUI y Menu
		mouseControl.enabled = false;
		mouseSelection.enabled = false;
		GUIProperties.FUNCTIONS_ACTIVE = false;
		showTag.guiText.enabled = false;
		showTagAlt.guiText.enabled = false;
		infoLabelController.enabled = false;
		kCamera.enabled = false;
		
		//Deseleccionar Nanobots
		mouseSelection.UnselectAllNanoBots();
		//Detener tiempo
		Time.timeScale = 0;
	}
	
	private void ActualiceData()
	{
		// Reads the fail_mission node of the current language document; btn[1] is the retry text
		// and btn[2] the exit text, as XPath indexes from 1.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		lblFail = infoNode.SelectSingleNode("label/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnReintentar = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnExit = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
}
