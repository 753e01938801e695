/*
 * Shows the mission-won overlay unless its parent's MissionState is marked as failed. On its first
 * active frame, Update freezes gameplay, records the level as finished in LevelsFinished and
 * reports a victory to the score system. Every frame after that, it rescales the layout to the
 * camera height and refreshes the fonts and localized text. OnGUI draws the dimmed background,
 * panel, cup, caption and a single continue button, whose press restores the time scale, hides the
 * overlay and fades to the scores scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class MissionSuccess : MonoBehaviour 
{
	//CLIENT VARIABLES
	private string victoria = " ";
	private string continuar = " ";
	
	//GUI 
	public Texture backgr;
	
	public Texture baseTexture;
	private float baseTop = 120;
	private float baseWidth = 600;
	private float baseHeight = 400;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	
	//win_cup.png 350-315 -> Center
	public Texture winCup;
	/// <summary>
	/// 125 = (600 - 350) / 2, so the cup is centered in the 600-wide panel, 50 units below its top.
	/// </summary>
	private float winCupLeft = 125;
	private float winCupTop = 50;
	private float winCupWidth = 350;
	private float winCupHeight = 315;
	private float newwinCupLeft;
	private float newwinCupTop;
	private float newwinCupWidth;
	private float newwinCupHeight;
	private Rect winCupRect;
	
	public GUIStyle lblStyle;
	/// <summary>
	/// Left keeps its default 0, so the 600-wide caption spans the panel and its alignment centers
	/// the text.
	/// </summary>
	private float lblVictoryLeft;
	private float lblVictoryTop = 120;
	private float lblVictoryWidth = 600;
	private float lblVictoryHeight = 23;
	private float newlblVictoryLeft;
	private float newlblVictoryTop;
	private float newlblVictoryWidth;
	private float newlblVictoryHeight;
	private Rect lblVictoryRect;
	
	public GUIStyle btnStyle;
	/// <summary>
	/// 240 = (600 - 120) / 2 centers the continue button in the panel.
	/// </summary>
	private float btnVictoryLeft = 240;
	private float btnVictoryTop = 160;
	private float btnVictoryWidth = 120;
	private float btnVictoryHeight = 25;
	private float newBtnVictoryLeft;
	private float newBtnVictoryTop;
	private float newBtnVictoryWidth;
	private float newBtnVictoryHeight;
	private Rect btnVictoryRect;
	
	
	//OTHERS VARIABLES
	private Camera mainCamera;
	private float reasonScr;
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;

	//WORLD SCREEN CHANGED
	private bool screenChanged;
	private float screenHeight;
	
	private MenuInGame menuInGame;
	private bool disableGamePlay;
	private bool btnPressed;
	private bool calculateScore;
	
	/// <summary>
	/// One-shot flags, so the finished-level mark, the freeze and the score report each happen
	/// once.
	/// </summary>
	private bool validateLevelFinished;
	/// <summary>
	/// Level number parsed from the scene name in Start; LEVEL_FINISHED is indexed from 0, so level
	/// 1 writes index 0.
	/// </summary>
	private int currentLevel;
	private MissionState missionState;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		menuInGame = GameObject.Find("MenuInGame").GetComponent(typeof(MenuInGame)) as MenuInGame;
		xmlTree = "selbevel_language/info_common_game/success_mission";
		
		lblStyle.wordWrap = true;
		lblStyle.clipping = TextClipping.Overflow;
		// Black caption text here, unlike the white caption of the fail overlay.
		lblStyle.normal.textColor = Color.black;
		lblStyle.alignment = TextAnchor.UpperCenter;
		
		btnStyle.wordWrap =	true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		
		currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		missionState = gameObject.transform.parent.GetComponent(typeof(MissionState)) as MissionState;
		
		GameObject.Destroy(GameObject.Find("SoundMusic"));
		
		SoundsFXUtil.fx_win.audio.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A failed mission takes precedence and leaves this overlay idle.
		if(missionState.missionFail) {
			return;
		}
		
		if(!disableGamePlay)
		{
			DisableGamePlay();
			disableGamePlay = true;
		}
		
		if(!validateLevelFinished) {
			LevelsFinished.LEVEL_FINISHED[currentLevel - 1] = true;
			validateLevelFinished = true;
		}
		
		if(!calculateScore)
		{
			CalculateScore();
			calculateScore = true;
		}
		
		// The scale factor is recomputed every frame; at twice the base height the panel becomes
		// 1200 by 800, placed 240 from the top and centered horizontally.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

		lblStyle.font = menuInGame.currentTitleFont;
		btnStyle.font = menuInGame.currentFont;
		CheckLanguage();
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI() 
	{
		GUI.depth = 0;
		
		// Once continue is pressed nothing is drawn, which leaves the black fade visible and
		// prevents a second press.
		if(btnPressed) {
			return;
		} 
		
		if(missionState.missionFail) {
			return;
		}
		
		// The background and panel are drawn at 70% opacity, and the cup and texts at full
		// opacity.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
		GUI.DrawTexture(new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight), backgr);
		
		GUI.DrawTexture(baseRect, baseTexture);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.DrawTexture(winCupRect, winCup);
		
		GUI.Label(lblVictoryRect, victoria.ToUpper(), lblStyle);
		
		if(GUI.Button(btnVictoryRect, continuar.ToUpper(), btnStyle))
		{
			SoundsFXUtil.fx_click03.audio.Play();
			btnPressed = true;
			// Time must run again before the coroutine starts, since WaitForSeconds counts scaled
			// time and time was frozen at 0.
			Time.timeScale = 1;
			StartCoroutine(FadeInEndMission());
		}
	}
	
	void UpdateOnScreenChanged()
	{
		newBaseTop = baseTop * reasonScr;
		newBaseWidth = baseWidth * reasonScr;
		newBaseHeight = baseHeight * reasonScr;
		newBaseLeft = ((mainCamera.pixelWidth - newBaseWidth) / 2);
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		
		// The inner rectangles are offsets from the panel's scaled corner, so baseRect must be set
		// first.
		newwinCupLeft = baseRect.xMin + (winCupLeft * reasonScr);
		newwinCupTop = baseRect.yMin + (winCupTop * reasonScr);
		newwinCupWidth = winCupWidth * reasonScr;
		newwinCupHeight = winCupHeight * reasonScr;
		winCupRect = new Rect(newwinCupLeft, newwinCupTop, newwinCupWidth, newwinCupHeight);
		
		newlblVictoryLeft = baseRect.xMin + (lblVictoryLeft * reasonScr);
		newlblVictoryTop = baseRect.yMin + (lblVictoryTop * reasonScr);
		newlblVictoryWidth = lblVictoryWidth * reasonScr;
		newlblVictoryHeight = lblVictoryHeight * reasonScr;
		lblVictoryRect = new Rect(newlblVictoryLeft, newlblVictoryTop, newlblVictoryWidth, newlblVictoryHeight);
		
		newBtnVictoryLeft = baseRect.xMin + (btnVictoryLeft * reasonScr);
		newBtnVictoryTop = baseRect.yMin + (btnVictoryTop * reasonScr);
		newBtnVictoryWidth = btnVictoryWidth * reasonScr;
		newBtnVictoryHeight = btnVictoryHeight * reasonScr;
		btnVictoryRect = new Rect(newBtnVictoryLeft, newBtnVictoryTop, newBtnVictoryWidth, newBtnVictoryHeight);

	}
	
	#region Mission Controllers
	void CalculateScore()
	{
		Score_TotalPoints score_totalPoints = GameObject.Find("ScoreSystem").GetComponent(typeof(Score_TotalPoints)) as Score_TotalPoints;
		score_totalPoints.victory = true;
		score_totalPoints.levelTerminated = true;
	}
	#endregion
	
	#region Java XML To CSharp
	//LANGUAJE ACTUALIZER
	void CheckLanguage()
	{
		// The first call copies the global language, the next loads the texts, and later calls
		// reload them when the global language changes.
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
	
		// Waits 1.9 seconds for the fade to cover the screen, restores the GUI functions that
		// DisableGamePlay turned off, then loads the scores scene.
		yield return new WaitForSeconds(1.9f);
		GUIProperties.FUNCTIONS_ACTIVE = true;
		Application.LoadLevel("level_scores");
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
		
		// Turned back on by FadeInEndMission before the scene changes.
		GUIProperties.FUNCTIONS_ACTIVE = false;
		showTag.guiText.enabled = false;
		showTagAlt.guiText.enabled = false;
		infoLableController.enabled = false;
		selbevelCamera.enabled = false;
		
		selection.UnselectAllNanoBots();
		// Frozen time halts scaled gameplay, but Update and OnGUI keep running, so the overlay
		// still responds.
		Time.timeScale = 0.0f;
	}
	
	// Private Functions
	private void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		// The success node is read with an unindexed btn path, and SelectSingleNode returns the
		// first match.
		continuar = infoNode.SelectSingleNode("btn/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		victoria = infoNode.SelectSingleNode("label/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	#endregion
}
