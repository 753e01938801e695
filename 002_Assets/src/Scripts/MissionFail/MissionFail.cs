/*
 * Shows the mission-failed overlay unless its parent's MissionState is marked as a success. On its
 * first active frame, Update freezes gameplay by disabling input, tag labels and camera control
 * and setting the time scale to 0, then reports a terminated defeat to the score system. Every
 * frame it rescales the layout to the camera height and refreshes the fonts and localized text,
 * and OnGUI draws from the rectangles Update computes. Either button restores the time scale,
 * hides the overlay and starts a fade coroutine that reactivates GUI functions and loads the next
 * scene: the level's cinematic for a retry, or the main menu.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class MissionFail : MonoBehaviour 
{
	//CLIENT VARIABLES
	private string lblFail = " ";
	private string btnReintentar = " ";
	private string btnExit = " ";

	//GUI 
	public Texture backgr;
	
	public Texture baseTexture;
	/// <summary>
	/// Panel size and top offset in base-resolution units; the panel is centered horizontally at
	/// any width, so it has no left offset.
	/// </summary>
	private float baseTop = 120;
	private float baseWidth = 600;
	private float baseHeight = 400;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	
	public Texture failSkull;
	/// <summary>
	/// Offsets of the inner pieces are relative to the panel's top-left corner; 152.5 = (600 - 295)
	/// / 2 centers the skull horizontally in the panel.
	/// </summary>
	private float failSkullLeft = 152.5f;
	private float failSkullTop = 50;
	private float failSkullWidth = 295;
	private float failSkullHeight = 315;
	private float newfailSkullLeft;
	private float newfailSkullTop;
	private float newfailSkullWidth;
	private float newfailSkullHeight;
	private Rect failSkullRect;
	
	public GUIStyle lblStyle;
	/// <summary>
	/// Left keeps its default 0, so the 600-wide caption spans the whole panel and UpperCenter
	/// alignment centers the text.
	/// </summary>
	private float lblFailLeft;
	private float lblFailTop = 120;
	private float lblFailWidth = 600;
	private float lblFailHeight = 23;
	private float newLblFailLeft;
	private float newLblFailTop;
	private float newLblFailWidth;
	private float newLblFailHeight;
	private Rect lblFailRect;
	
	public GUIStyle btnStyle;
	/// <summary>
	/// 240 = (600 - 120) / 2 centers the button; the exit button below uses the same left and sits
	/// 30 units lower.
	/// </summary>
	private float btnReintentarLeft = 240;
	private float btnReintentarTop = 160;
	private float btnReintentarWidth = 120;
	private float btnReintentarHeight = 25;
	private float newBtnReintentarLeft;
	private float newBtnReintentarTop;
	private float newBtnReintentarWidth;
	private float newBtnReintentarHeight;
	private Rect btnReintentarRect;

	private float btnToMenuLeft = 240;
	private float btnToMenuTop = 190;
	private float btnToMenuWidth = 120;
	private float btnToMenuHeight = 25;
	private float newBtnToMenuLeft;
	private float newBtnToMenuTop;
	private float newBtnToMenuWidth;
	private float newBtnToMenuHeight;
	private Rect btnToMenuRect;
	
	
	//OTHERS VARIABLES
	private Camera mainCamera;
	/// <summary>
	/// Ratio of the camera's pixel height to GUIBaseResolution.HEIGHT, recomputed every frame and
	/// applied to every size and offset.
	/// </summary>
	private float reasonScr;
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	private MenuInGame menuInGame;
	/// <summary>
	/// One-shot flags, so gameplay is disabled and the score is reported only on the first active
	/// frame.
	/// </summary>
	private bool disableGamePlay;
	/// <summary>
	/// Set by either button; it hides the whole overlay, so the fade is visible and a second press
	/// cannot start another coroutine.
	/// </summary>
	private bool btnPressed;
	private bool calculateScore;
	private MissionState missionState;
	
	//WORLD SCREEN CHANGED
	private bool screenChanged;
	private float screenHeight;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		menuInGame = GameObject.Find("MenuInGame").GetComponent(typeof(MenuInGame)) as MenuInGame;
		xmlTree = "selbevel_language/info_common_game/fail_mission";
		
		lblStyle.wordWrap = true;
		lblStyle.clipping = TextClipping.Overflow;
		lblStyle.normal.textColor = Color.white;
		lblStyle.alignment = TextAnchor.UpperCenter;
		
		btnStyle.wordWrap =	true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		
		// Both overlays read a MissionState from their parent object; this one stays idle while
		// missionSuccess is set.
		missionState = gameObject.transform.parent.GetComponent(typeof(MissionState)) as MissionState;
		
		// Destroying the music object stops the background music before the defeat sound plays.
		GameObject.Destroy(GameObject.Find("SoundMusic"));
		
		SoundsFXUtil.fx_loose.audio.Play();
	}
		
	// Update is called once per frame
	void Update () 
	{
		// A won mission takes precedence: nothing is frozen, scored or laid out.
		if(missionState.missionSuccess) {
			return;
		}
		
		if(!disableGamePlay)
		{
			DisableGamePlay();
			disableGamePlay = true;
		}
		
		if(!calculateScore)
		{
			CalculateScore();
			calculateScore = true;
		}
		
		// For example, a camera 1.5 times the base height gives 1.5, so the 600 by 400 panel
		// becomes 900 by 600, placed 180 from the top.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		// Fonts are copied every frame, so a font change in MenuInGame reaches this overlay.
		lblStyle.font = menuInGame.currentTitleFont;
		btnStyle.font = menuInGame.currentFont;
		CheckLanguage();
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI() 
	{
		if(missionState.missionSuccess) {
			return;
		}
		
		GUI.depth = 0;
		
		if(btnPressed) {
			return;
		} 
		
		// The background and panel are drawn at 70% opacity; alpha goes back to 1 for the skull
		// and the texts.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
		GUI.DrawTexture(new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight), backgr);
		
		GUI.DrawTexture(baseRect, baseTexture);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.DrawTexture(failSkullRect, failSkull);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.Label(lblFailRect, lblFail.ToUpper(), lblStyle);
		
		if(GUI.Button(btnReintentarRect, btnReintentar.ToUpper(), btnStyle))
		{
			SoundsFXUtil.fx_click03.audio.Play();
			btnPressed = true;
			// The time scale must return to 1 before the coroutine starts, because WaitForSeconds
			// counts scaled time and would never finish while time is frozen at 0.
			Time.timeScale = 1;
			StartCoroutine(MissionToPlayAgain());
		}
		
		if(GUI.Button(btnToMenuRect, btnExit.ToUpper(), btnStyle))
		{
			SoundsFXUtil.fx_click03.audio.Play();
			btnPressed = true;
			Time.timeScale = 1;
			StartCoroutine(FadeInEndMission());
		}
	}
	
	void UpdateOnScreenChanged()
	{
		// The panel is scaled first, because each inner rectangle is its scaled offset added to
		// the panel's corner.
		newBaseTop = baseTop * reasonScr;
		newBaseWidth = baseWidth * reasonScr;
		newBaseHeight = baseHeight * reasonScr;
		newBaseLeft = ((mainCamera.pixelWidth - newBaseWidth) / 2);
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		
		newfailSkullLeft = baseRect.xMin + (failSkullLeft * reasonScr);
		newfailSkullTop = baseRect.yMin + (failSkullTop * reasonScr);
		newfailSkullWidth = failSkullWidth * reasonScr;
		newfailSkullHeight = failSkullHeight * reasonScr;
		failSkullRect = new Rect(newfailSkullLeft, newfailSkullTop, newfailSkullWidth, newfailSkullHeight);
					
		newLblFailLeft = baseRect.xMin + (lblFailLeft * reasonScr);
		newLblFailTop = baseRect.yMin + (lblFailTop * reasonScr);
		newLblFailWidth = lblFailWidth * reasonScr;
		newLblFailHeight = lblFailHeight * reasonScr;
		lblFailRect = new Rect(newLblFailLeft, newLblFailTop, newLblFailWidth, newLblFailHeight);
		
		newBtnReintentarLeft = baseRect.xMin + (btnReintentarLeft * reasonScr);
		newBtnReintentarTop = baseRect.yMin + (btnReintentarTop * reasonScr);
		newBtnReintentarWidth = btnReintentarWidth * reasonScr;
		newBtnReintentarHeight = btnReintentarHeight * reasonScr;
		btnReintentarRect = new Rect(newBtnReintentarLeft, newBtnReintentarTop, newBtnReintentarWidth, newBtnReintentarHeight);
		
		newBtnToMenuLeft = baseRect.xMin + (btnToMenuLeft * reasonScr);
		newBtnToMenuTop = baseRect.yMin + (btnToMenuTop * reasonScr);
		newBtnToMenuWidth = btnToMenuWidth * reasonScr;
		newBtnToMenuHeight = btnToMenuHeight * reasonScr;
		btnToMenuRect = new Rect(newBtnToMenuLeft, newBtnToMenuTop, newBtnToMenuWidth, newBtnToMenuHeight);

	}
	
	#region Mission Controllers
	void CalculateScore()
	{
		Score_TotalPoints score_totalPoints = GameObject.Find("ScoreSystem").GetComponent(typeof(Score_TotalPoints)) as Score_TotalPoints;
		score_totalPoints.victory = false;
		score_totalPoints.levelTerminated = true;
	}
	
	IEnumerator MissionToPlayAgain()
	{
		// Read from the loaded scene's name before the fade. For level 3 the retry loads
		// level_03_cinematic, and any value outside 1..7 falls back to the main menu.
		int currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		
		BlackFadeIn blackFadeIn = GameObject.Find("BlackFadeIn").GetComponent(typeof(BlackFadeIn)) as BlackFadeIn;
		blackFadeIn.enabled = true;
	
		// The 1.9 second wait gives the black fade time to cover the screen; GUI functions are
		// turned back on because DisableGamePlay cleared them.
		yield return new WaitForSeconds(1.9f);
		GUIProperties.FUNCTIONS_ACTIVE = true;
		
		if(currentLevel >= 1 && currentLevel <= 7){
			Application.LoadLevel("level_0" + currentLevel + "_cinematic");
		} else {
			Application.LoadLevel("main_menu_3D");
		}
	}
	#endregion
	
	#region Java XML To CSharp
	//LANGUAJE ACTUALIZER
	void CheckLanguage()
	{
		// The first call only copies the global language, the next one loads the texts, and later
		// calls reload them whenever the global language differs. If the global language is itself
		// none, the first branch keeps repeating and no text loads.
		if(currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;

		}
		else if(currentLanguage != SelbevelLanguage.none && !langLoaded)
		{			
			ActualiceData();
			langLoaded = true;
		}
		
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}	
	#endregion
	
	#region Fade
	IEnumerator FadeInEndMission()
	{
		BlackFadeIn blackFadeIn = GameObject.Find("BlackFadeIn").GetComponent(typeof(BlackFadeIn)) as BlackFadeIn;
		blackFadeIn.enabled = true;
	
		yield return new WaitForSeconds(1.9f);
		GUIProperties.FUNCTIONS_ACTIVE = true;
		Application.LoadLevel("main_menu_3D");
	}
	#endregion
	
	#region UtilFunctions
	void DisableGamePlay()
	{
		OnMouse onMouse = GameObject.Find("MouseControl").GetComponent(typeof(OnMouse)) as OnMouse;
		Selection selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		GameObject showTag = GameObject.Find ("ShowTag");
		GameObject showTagAlt = showTag.transform.FindChild("ShowTag_alt").gameObject;
		InfoLabelController infoLableController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		SelbevelCamera selbevelCamera = Camera.mainCamera.gameObject.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		onMouse.enabled = false;
		selection.enabled = false;
		
		// Cleared here and set back to true by both coroutines just before they load another
		// scene.
		GUIProperties.FUNCTIONS_ACTIVE = false;
		showTag.guiText.enabled = false;
		showTagAlt.guiText.enabled = false;
		infoLableController.enabled = false;
		selbevelCamera.enabled = false;
		
		// The selection is cleared, then time is frozen at 0, which halts scaled-time gameplay
		// until a button restores it.
		selection.UnselectAllNanoBots();
		Time.timeScale = 0.0f;
	}
	
	// Private Functions
	private void ActualiceData()
	{
		// XPath positions are 1-based: btn[1] holds the retry text and btn[2] the exit text, each
		// read from its lang child.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		lblFail = infoNode.SelectSingleNode("label/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnReintentar = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnExit = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
	}
	#endregion
}
