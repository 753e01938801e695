/*
 * Shows the victory overlay after a mission, unless the parent MissionState reports a failure.
 * Start caches the camera and in-game menu, styles the text, finds the level number and
 * MissionState, stops the music and plays the win sound. On the first frame without failure,
 * Update freezes play, marks the level finished and tells the score system. After that it keeps
 * fonts, texts and layout current. Continue hides the overlay, restarts time and fades out before
 * loading the scores scene.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public partial class MissionSuccess : MonoBehaviour 
{
	//VARIABLES PUBLICAS------------
	public Texture backgr;
	public Texture baseTexture;
	public Texture winCup;
	
	public GUIStyle lblStyle;
	public GUIStyle btnStyle;
	
	//VARIABLES PRIVADAS------------	
	//GENERAL
	private Camera mainCamera;
	
	private float reasonScr;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;	
	private XmlNode infoNode;
	private string xmlTree;
	
	private bool screenChanged;
	private float screenHeight;
	
	private MenuInGame menuInGame;
	/// <summary>
	/// Set after the matching one-time step in Update, as are validateLevelFinished and
	/// calculateScore, so each step runs on one frame only.
	/// </summary>
	private bool disableGamePlay;
	
	/// <summary>
	/// Set by Continue; from then on OnGUI draws nothing while the fade runs.
	/// </summary>
	private bool btnPressed;
	
	private bool calculateScore;
	
	private bool validateLevelFinished;
	
	//position of backround base
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	private float baseTop = 120;
	private float baseWidth = 600;
	private float baseHeight = 400;
	
	//position of win cup trophy
	private float newwinCupLeft;
	private float newwinCupTop;
	private float newwinCupWidth;
	private float newwinCupHeight;
	private Rect winCupRect;
	private float winCupLeft = 125;
	private float winCupTop = 50;
	private float winCupWidth = 350;
	private float winCupHeight = 315;
	
	//position of level complete label
	private float lblVictoryLeft;
	private float newlblVictoryLeft;
	private float newlblVictoryTop;
	private float newlblVictoryWidth;
	private float newlblVictoryHeight;
	private Rect lblVictoryRect;
	private float lblVictoryTop = 120;
	private float lblVictoryWidth = 600;
	private float lblVictoryHeight = 23;
	
	//position of Continue button
	private float newBtnVictoryLeft;
	private float newBtnVictoryTop;
	private float newBtnVictoryWidth;
	private float newBtnVictoryHeight;
	private Rect btnVictoryRect;
	private float btnVictoryLeft = 240;
	private float btnVictoryTop = 160;
	private float btnVictoryWidth = 120;
	private float btnVictoryHeight = 25;
	
	private int currentLevel;

	private MissionState missionState;
	
	//xml label
	private string victoria = " ";
	private string continuar = " ";

	void Start ()
	{
		mainCamera = Camera.mainCamera;
		
		menuInGame = GameObject.Find("MenuInGame").GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		xmlTree = "selbevel_language/info_common_game/success_mission";
		
		lblStyle.wordWrap = true;		
		lblStyle.clipping = TextClipping.Overflow;
		lblStyle.normal.textColor = Color.black;
		lblStyle.alignment = TextAnchor.UpperCenter;
		
		btnStyle.wordWrap = true;		
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		
		currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		
		// The MissionState must sit on this object's parent; Update and OnGUI read its missionFail
		// flag every frame.
		missionState = gameObject.transform.parent.GetComponent(typeof(MissionState)) as MissionState;
		
		Destroy(GameObject.Find("SoundMusic"));
		
		SoundsFXUtil.fx_win.audio.Play();
	}
	
	void Update ()
	{	
		if(missionState.missionFail) return;
		
		if(!disableGamePlay)
		{
			DisableGamePlay();
			disableGamePlay = true;
		}
		
		if(!validateLevelFinished)
		{
			// Level numbers start at 1 and the array at 0, so level 1 marks LEVEL_FINISHED[0].
			LevelsFinished.LEVEL_FINISHED[currentLevel-1] = true;
			validateLevelFinished = true;
		}
		
		if(!calculateScore)
		{
			CalculateScore();
			calculateScore = true;
		}
		
		//reason calcule
		reasonScr = (mainCamera.pixelHeight/GUIBaseResolution.HEIGHT);
		
		//font
		lblStyle.font = menuInGame.currentTitleFont;
		btnStyle.font = menuInGame.currentFont;
		
		CheckLanguage();
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI()
	{		
		GUI.depth = 0;
		
		if(btnPressed) return;
		
		if(missionState.missionFail) return;
		
		//set transparent color to pause
		Color transpBlack = GUI.color;
		// The 0.7 alpha lets the frozen scene show through the backdrop and base panel; alpha
		// returns to 1 before the trophy, label and button.
		transpBlack = new Color (transpBlack.r, GUI.color.g, GUI.color.b, 0.7f);
		GUI.color = transpBlack;
		
		Rect backgroundRect = new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight);
		GUI.DrawTexture(backgroundRect, backgr, ScaleMode.StretchToFill);
		
		//draw base
		GUI.DrawTexture(baseRect, baseTexture, ScaleMode.StretchToFill);
		
		//set opaque color to pause
		Color opaqueblack = GUI.color;
		opaqueblack = new Color (opaqueblack.r, GUI.color.g, GUI.color.b, 1);
		GUI.color = opaqueblack;
		
		//draw win cup trophy
		GUI.DrawTexture(winCupRect, winCup, ScaleMode.StretchToFill);
		
		//draw victory label
		GUI.Label(lblVictoryRect, victoria.ToUpper(), lblStyle);	
		
		//draw continue button
		if( GUI.Button(btnVictoryRect, continuar.ToUpper(), btnStyle) )
		{
			SoundsFXUtil.fx_click03.audio.Play();
			
			btnPressed = true;
			
			// WaitForSeconds counts scaled time, so the coroutine would never finish under the
			// time scale of 0 set in DisableGamePlay.
			Time.timeScale = 1;
			
			StartCoroutine(FadeInEndMission()); 
		}	
	}
	
	private void CalculateScore()
	{
		Score_TotalPoints scoreTotalPoints = GameObject.Find("ScoreSystem").GetComponent(typeof(Score_TotalPoints)) as Score_TotalPoints;
		
		scoreTotalPoints.victory = true;
		
		scoreTotalPoints.levelTerminated = true;
	}
	
	private void CheckLanguage()
	{
			if(currentLanguage == SelbevelLanguage.none)
			{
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

			if(langLoaded && currentLanguage != SelbevelLanguages.currentLang)
			{
				ActualiceData();
				currentLanguage = SelbevelLanguages.currentLang;
			}
	}
	
	IEnumerator FadeInEndMission()
	{
		BlackFadeIn blackFadeIn = GameObject.Find("BlackFadeIn").GetComponent(typeof(BlackFadeIn)) as BlackFadeIn;
		
		blackFadeIn.enabled = true; // initializes the effect
		
		// Gives the fade time to play before GUI functions are turned back on and the scores scene
		// loads.
		yield return new WaitForSeconds(1.9f);
		
		GUIProperties.FUNCTIONS_ACTIVE = true;
		
		//load the scores level
		Application.LoadLevel("level_scores");
	}
	
	private void DisableGamePlay()
	{
		// Each object named here must exist in the scene; a missing one makes Find return null and
		// the lines below throw.
		OnMouse onMouse = GameObject.Find("MouseControl").GetComponent(typeof(OnMouse)) as OnMouse;
		Selection select = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		
		GameObject showTag = GameObject.Find("ShowTag");
		GameObject showTag_alt = showTag.transform.FindChild("ShowTag_alt").gameObject;
		
		InfoLabelController infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		SelbevelCamera selbevelCamera = Camera.mainCamera.gameObject.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		
		//disable components
		onMouse.enabled = false;
		select.enabled = false;
		GUIProperties.FUNCTIONS_ACTIVE = false;
		showTag.guiText.enabled = false;
		showTag_alt.guiText.enabled = false;
		infoLabelController.enabled = false;
		selbevelCamera.enabled = false;
		
		//desselect all nanobots
		select.UnselectAllNanoBots();
		
		//game pause
		Time.timeScale = 0;
	}
	
	//actualice the data from the language xml
	private void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

		// Reads the single btn and label nodes under the path set in Start; a missing node makes
		// SelectSingleNode return null and InnerText throw.
		continuar = infoNode.SelectSingleNode("btn/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		victoria = infoNode.SelectSingleNode("label/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
}
