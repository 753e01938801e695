/*
 * Runs the in-game video options screen while the game is paused and MenuInGame shows the Video
 * screen. It draws the title and the captions, and it relies on three helper components on the
 * same GameObject that hold the pending display mode, quality and resolution. Update makes those
 * helpers reload their state once per visit, refreshes the scale ratio and base rect, reloads the
 * localized texts and calls UpdateOnScreenChanged. Apply and Accept read the helpers' chosen
 * values, save them to options.kok and then apply them to Screen and QualitySettings.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;

public partial class MenuVideoInGame:MonoBehaviour {
	
	private MenuInGame menuInGame;
	
	private Camera mainCamera;
	private float reasonScr;
	
	private GUIStyle labelTitleStyle = new GUIStyle();
	private GUIStyle labelStyle = new GUIStyle();
	/// <summary>
	/// Although public, this style is overwritten in Start with MenuInGame's button style.
	/// </summary>
	public GUIStyle btnStyle = new GUIStyle();
	
	private SelbevelLanguage currentLanguage;
	
	private bool langLoaded = false;
	
	private XmlNode infoNode;
	
	private string xmlTree;

	/// <summary>
	/// Each text starts as a single space until ActualiceData fills it from the language XML.
	/// </summary>
	private string labelMenu = " ";
	private string labelRes = " ";
	private string labelFullScreen = " ";
	private string labelWindowScreen = " ";
	private string labelQuality = " ";
	private string btnBack = " ";
	private string btnApply = " ";
	private string btnAccept = " ";

	private Rect baseRect;

	// Labels
	private float lblMenuTop = 70;
	private float lblMenuWidth = 600;
	private float lblMenuHeight = 50;	
	
	private float lblResLeft = 140;
	private float lblResTop = 140;
	private float lblResWidth = 200;
	private float lblResHeight = 50;
	
	private float lblFullLeft = 140;
	private float lblFullTop = 190;
	private float lblFullWidth = 200;
	private float lblFullHeight = 50;
	
	private float lblWindowLeft = 330;
	private float lblWindowTop = 190;
	private float lblWindowWidth = 200;
	private float lblWindowHeight = 50;
	
	private float lblQualityLeft = 140;
	private float lblQualityTop = 240;
	private float lblQualityWidth = 200;
	private float lblQualityHeight = 50;

	// Buttons
	private float backBtnLeft = 140;
	private float backBtnTop = 330;
	private float backBtnWidth = 90;
	private float backBtnHeight = 25;

	private float applyBtnLeft = 265;
	private float applyBtnTop = 330;
	private float applyBtnWidth = 90;
	private float applyBtnHeight = 25;

	private float acceptBtnLeft = 390;
	private float acceptBtnTop = 330;
	private float acceptBtnWidth = 90;
	private float acceptBtnHeight = 25;
	
	private float lblMenuLeft;
	private float newLblMenuLeft;
	
	private float newLblMenuTop;
	private float newLblMenuWidth;
	private float newLblMenuHeight;
	
	private Rect lblMenuRect;
	
	private float newLblResLeft;
	private float newLblResTop;
	private float newLblResWidth;
	private float newLblResHeight;
	
	private Rect lblResRect;
	
	private float newLblFullLeft;
	private float newLblFullTop;
	private float newLblFullWidth;
	private float newLblFullHeight;
	
	private Rect lblFullRect;
	
	private float newLblWindowLeft;
	private float newLblWindowTop;
	private float newLblWindowWidth;
	private float newLblWindowHeight;
	
	private Rect lblWindowRect;
	
	private float newLblQualityLeft;
	private float newLblQualityTop;
	private float newLblQualityWidth;
	private float newLblQualityHeight;
	
	private Rect lblQualityRect;
	
	private float newBackBtnLeft;
	private float newBackBtnTop;
	private float newBackBtnWidth;
	private float newBackBtnHeight;
	
	private Rect backBtnRect;
	
	private float newApplyBtnLeft;
	private float newApplyBtnTop;
	private float newApplyBtnWidth;
	private float newApplyBtnHeight;
	
	private Rect applyBtnRect;
	
	private float newAcceptBtnLeft;
	private float newAcceptBtnTop;
	private float newAcceptBtnWidth;
	private float newAcceptBtnHeight;
	
	private Rect acceptBtnRect;
	
	/// <summary>
	/// While either flag is true, OnGUI draws Back, Apply and Accept as plain labels, so they
	/// cannot be clicked.
	/// </summary>
	public bool onScreenRes;
	public bool onQAOption;
	
	/// <summary>
	/// While false, the next visible Update makes the mode, quality and resolution helpers reload
	/// their state and then sets it to true.
	/// </summary>
	public bool refreshOptions;

	/// <summary>
	/// Start fetches these helpers, but ApplyChanges and SaveOptions look them up again with
	/// GetComponent.
	/// </summary>
	private MenuVideoInGame_ModeFunction menuVideoInGame_ModeFunction;
	private MenuVideoInGame_QaFunction menuVideoInGame_QaFunction;
	private MenuVideoInGame_ResFunction menuVideoInGame_ResFunction;
	
	void Start(){
		mainCamera = Camera.mainCamera;
		
		// MenuInGame Script
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		// Video Mode Script
		menuVideoInGame_ModeFunction = gameObject.GetComponent(typeof(MenuVideoInGame_ModeFunction)) as MenuVideoInGame_ModeFunction;
		// Video QA Script
		menuVideoInGame_QaFunction = gameObject.GetComponent(typeof(MenuVideoInGame_QaFunction)) as MenuVideoInGame_QaFunction;
		// Video Res Script
		menuVideoInGame_ResFunction = gameObject.GetComponent(typeof(MenuVideoInGame_ResFunction)) as MenuVideoInGame_ResFunction;
		
		labelTitleStyle = menuInGame.labelTitleStyle;
		labelStyle = menuInGame.labelStyle;
		btnStyle = menuInGame.btnStyle;
		
		xmlTree = "selbevel_language/main_menu_ingame/video";
	}
	
	void Update(){
		// Both conditions must hold, a paused game and the Video screen selected; otherwise
		// nothing is refreshed.
		if (! menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Video) return;
		
		if (! refreshOptions){
			menuVideoInGame_ModeFunction.RefreshOptions();
			menuVideoInGame_QaFunction.RefreshOptions();
			menuVideoInGame_ResFunction.RefreshOptions();
			refreshOptions = true;
		}
		
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		baseRect = menuInGame.baseRect;

		CheckLanguage();
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI(){
		if (! menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Video) return;
		
		// The mode toggles draw at -202, which is lower, so they are painted over this screen's
		// labels.
		GUI.depth = - 201;
		
		GUI.Label(lblMenuRect, labelMenu.ToUpper(), labelTitleStyle);
		
		GUI.Label(lblResRect, labelRes.ToUpper(), labelStyle);
		
		GUI.Label(lblFullRect, labelFullScreen.ToUpper(), labelStyle);
		
		GUI.Label(lblWindowRect, labelWindowScreen.ToUpper(), labelStyle);
		
		GUI.Label(lblQualityRect, labelQuality.ToUpper(), labelStyle);
		
		// The labels use the same style and rects as the buttons, so the buttons look unchanged
		// while they are disabled.
		if (onQAOption || onScreenRes){
			GUI.Label(backBtnRect, btnBack.ToUpper(), btnStyle);
			
			GUI.Label(applyBtnRect, btnApply.ToUpper(), btnStyle);
			
			GUI.Label(acceptBtnRect, btnAccept.ToUpper(), btnStyle);
		}else{
			// Back Button
			if (GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
				
				// Back leaves the helpers' pending choices unsaved and unapplied.
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
			}
			
			// Apply Button
			if (GUI.Button(applyBtnRect, btnApply.ToUpper(), btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
								
				// Both calls read the same helper fields, so the file and the live settings
				// receive the same values.
				SaveOptions();
				ApplyChanges();
			}
			
			// Accept Button
			if (GUI.Button(acceptBtnRect, btnAccept.ToUpper(), btnStyle)){
				SoundsFXUtil.fx_click03.audio.Play();
								
				SaveOptions();
				ApplyChanges();
				
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
			}
		}
	}
	
	void CheckLanguage(){
		// The first call only records the language, the next call loads the texts, and later calls
		// reload them when SelbevelLanguages.currentLang changes.
		if (currentLanguage == SelbevelLanguage.nulo){
			
			currentLanguage = SelbevelLanguages.currentLang;
			
		}else if (currentLanguage != SelbevelLanguage.nulo && ! langLoaded){
			ActualiceData();
			langLoaded = true;
		}
		
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData(){
		// XPath positions are 1-based, and a missing node makes the InnerText access throw.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelMenu = infoNode.SelectSingleNode ("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelRes = infoNode.SelectSingleNode ("label[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelFullScreen = infoNode.SelectSingleNode ("label[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelWindowScreen = infoNode.SelectSingleNode ("label[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelQuality = infoNode.SelectSingleNode ("label[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		btnBack = infoNode.SelectSingleNode ("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnApply = infoNode.SelectSingleNode ("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnAccept = infoNode.SelectSingleNode ("btn[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	void ApplyChanges(){
		MenuVideoInGame_ModeFunction mode = gameObject.GetComponent(typeof(MenuVideoInGame_ModeFunction)) as MenuVideoInGame_ModeFunction;
		
		// If neither mode flag is set, Screen.fullScreen is left as it is.
		if (mode.modeFullScreen){
			Screen.fullScreen = true;
		}else if (mode.modeWindowScreen){
			Screen.fullScreen = false;
		}
		
		MenuVideoInGame_QaFunction qa = gameObject.GetComponent(typeof(MenuVideoInGame_QaFunction)) as MenuVideoInGame_QaFunction;
		
		QualitySettings.currentLevel = qa.qualityToApply;
		
		MenuVideoInGame_ResFunction qRes = gameObject.GetComponent(typeof(MenuVideoInGame_ResFunction)) as MenuVideoInGame_ResFunction;
		
		// The fullscreen argument is true for the full-screen choice, false for the windowed
		// choice, and the current Screen.fullScreen when neither is set. For example,
		// modeFullScreen false and modeWindowScreen true give false.
		Screen.SetResolution(qRes.resolutionToApply.width, qRes.resolutionToApply.height, mode.modeFullScreen || (! mode.modeWindowScreen && Screen.fullScreen));
	}
	
	void SaveOptions(){
		XmlDocument xmlDoc = new XmlDocument(); // create an empty xml document
		// With no resolver, loading does not fetch external resources such as DTDs that the file
		// references.
		xmlDoc.XmlResolver = null;
		// All four nodes must already exist in options.kok; a missing one leaves its variable
		// null, and the later assignment throws.
		xmlDoc.Load ("options.kok");
		
		XmlNode resolutionNodeW = xmlDoc.SelectSingleNode("options/resolution/width");
		XmlNode resolutionNodeH = xmlDoc.SelectSingleNode("options/resolution/height");
		XmlNode full_screen = xmlDoc.SelectSingleNode("options/full_screen");
		XmlNode graphic_quality = xmlDoc.SelectSingleNode("options/graphic_quality");
		
		MenuVideoInGame_ResFunction res = gameObject.GetComponent(typeof(MenuVideoInGame_ResFunction)) as MenuVideoInGame_ResFunction;
		
		resolutionNodeW.InnerText = res.resolutionToApply.width.ToString(CultureInfo.InvariantCulture);
		resolutionNodeH.InnerText = res.resolutionToApply.height.ToString(CultureInfo.InvariantCulture);
		
		MenuVideoInGame_ModeFunction mode = gameObject.GetComponent(typeof(MenuVideoInGame_ModeFunction)) as MenuVideoInGame_ModeFunction;
		
		// If neither mode flag is set, full_screen keeps its old text.
		if (mode.modeFullScreen){
			full_screen.InnerText = true.ToString(CultureInfo.InvariantCulture);
		}else if (mode.modeWindowScreen){
			full_screen.InnerText = false.ToString(CultureInfo.InvariantCulture);
		}
		
		MenuVideoInGame_QaFunction qa = gameObject.GetComponent(typeof(MenuVideoInGame_QaFunction)) as MenuVideoInGame_QaFunction;

		graphic_quality.InnerText = qa.qualityToApply.ToString();
		
		xmlDoc.Save("options.kok");
		
		xmlDoc = null;
	}
	
}
