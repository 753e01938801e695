/*
 * Runs the video page of the in-game pause menu. It draws the title, the section labels and the
 * Back, Apply and Accept buttons, and it works with three sibling components that hold the
 * display-mode toggles, the quality dropdown and the resolution choice. Each frame while the game
 * is paused on the Video screen, Update rescales every rectangle from MenuInGame's base rectangle
 * and loads or reloads the localized text. On the first active frame it also asks the siblings to
 * resync with the live settings. Apply writes the siblings' pending choices to the options file,
 * then to Screen and QualitySettings. Accept does the same and returns to the main page.
 */
using System.Xml;
using System.Globalization;
using UnityEngine;

public class MenuVideoInGame : MonoBehaviour
{
	/// <summary>
	/// Holds the pause state, the current page, the base rectangle and the shared styles. It is
	/// fetched from the same GameObject in Start, so every method here needs a MenuInGame component
	/// beside this one.
	/// </summary>
	private MenuInGame 	menuInGame;
	
	#region Fonts and Styles Variables.
	private GUIStyle labelTitleStyle = new GUIStyle();
	private GUIStyle labelStyle = new GUIStyle();
	/// <summary>
	/// Any value set in the inspector is replaced in Start by MenuInGame's button style.
	/// </summary>
	public GUIStyle btnStyle = new GUIStyle();
	#endregion

	#region Language Variables.
	/// <summary>
	/// Captions start as a single space, so the labels draw blank until CheckLanguage has loaded
	/// the XML text. That takes at least two active frames.
	/// </summary>
	private string labelMenu = " ";
	private string labelRes = " ";
	private string labelFullScreen = " ";
	private string labelWindowScreen = " ";
	private string labelQuality = " ";
	
	private string btnBack = " ";
	private string btnApply = " ";
	private string btnAccept = " ";
	#endregion

	#region Positions Variables.
	/// <summary>
	/// These are base-resolution units. UpdateOnScreenChanged multiplies them by reasonScr and
	/// offsets them from baseRect's corner. The title's left offset is lblMenuLeft, in the next
	/// region.
	/// </summary>
	private float lblMenuTop = 70.0f;
	private float lblMenuWidth = 600.0f;
	private float lblMenuHeight = 50.0f;
	
	private float lblResLeft = 140.0f;
	private float lblResTop = 140.0f;
	private float lblResWidth = 200.0f;
	private float lblResHeight = 50.0f;
	
	private float lblFullLeft = 140.0f;
	private float lblFullTop = 190.0f;
	private float lblFullWidth = 200.0f;
	private float lblFullHeight = 50.0f;
	
	private float lblWindowLeft = 330.0f;
	private float lblWindowTop = 190.0f;
	private float lblWindowWidth = 200.0f;
	private float lblWindowHeight = 50.0f;

	private float lblQualityLeft = 140.0f;
	private float lblQualityTop = 240.0f;
	private float lblQualityWidth = 200.0f;
	private float lblQualityHeight = 50.0f;
	
	private float backBtnLeft = 140.0f;
	private float backBtnTop = 330.0f;
	private float backBtnWidth = 90.0f;
	private float backBtnHeight = 25.0f;
	
	private float applyBtnLeft = 265.0f;
	private float applyBtnTop = 330.0f;
	private float applyBtnWidth = 90.0f;
	private float applyBtnHeight = 25.0f;

	private float acceptBtnLeft = 390.0f;
	private float acceptBtnTop = 330.0f;
	private float acceptBtnWidth = 90.0f;
	private float acceptBtnHeight = 25.0f;
	#endregion
	
	#region On screen reposition variables
	private Camera 		mainCamera;
	/// <summary>
	/// This is the camera's pixel height divided by GUIBaseResolution.HEIGHT. It is recomputed
	/// every active frame, so the layout follows changes in window size.
	/// </summary>
	private float 		reasonScr;
	
	private Rect		baseRect;
	
	private float 		lblMenuLeft = 136.0f;
	private float 		newLblMenuLeft;
	private float 		newLblMenuTop;
	private float 		newLblMenuWidth;
	private float 		newLblMenuHeight;
	private Rect 		lblMenuRect = new Rect();

	private float 		newLblResLeft;
	private float 		newLblResTop;
	private float 		newLblResWidth;
	private float 		newLblResHeight;
	private Rect 		lblResRect = new Rect();

	private float 		newLblFullLeft;
	private float 		newLblFullTop;
	private float 		newLblFullWidth;
	private float 		newLblFullHeight;
	private Rect 		lblFullRect = new Rect();
	
	private float 		newLblWindowLeft;
	private float 		newLblWindowTop;
	private float 		newLblWindowWidth;
	private float 		newLblWindowHeight;
	private Rect 		lblWindowRect = new Rect();
	
	private float 		newLblQualityLeft;
	private float 		newLblQualityTop;
	private float 		newLblQualityWidth;
	private float 		newLblQualityHeight;
	private Rect 		lblQualityRect = new Rect();
	
	private float 		newBackBtnLeft;
	private float 		newBackBtnTop;
	private float 		newBackBtnWidth;
	private float 		newBackBtnHeight;
	private Rect 		backBtnRect = new Rect();
	
	private float 		newApplyBtnLeft;
	private float 		newApplyBtnTop;
	private float 		newApplyBtnWidth;
	private float 		newApplyBtnHeight;
	private Rect 		applyBtnRect = new Rect();
	
	private float 		newAcceptBtnLeft;
	private float 		newAcceptBtnTop;
	private float 		newAcceptBtnWidth;
	private float 		newAcceptBtnHeight;
	private Rect 		acceptBtnRect = new Rect();
	#endregion
	
	#region External Language Variables.
	/// <summary>
	/// currentLanguage starts as none, so the first CheckLanguage call only records the active
	/// language. langLoaded marks that the text has been read at least once.
	/// </summary>
	private SelbevelLanguage currentLanguage = SelbevelLanguage.none;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;	
	#endregion
	
	/// <summary>
	/// MenuVideoInGame_QaFunction sets onQAOption while the mouse is over its open list. When
	/// onQAOption or onScreenRes is true, OnGUI draws the three buttons as inert labels.
	/// refreshOptions gates the one-time resync in Update.
	/// </summary>
	public bool onScreenRes;
	public bool onQAOption;
	public bool refreshOptions;
	
	private MenuVideoInGame_ModeFunction menuVideoInGame_ModeFunction;
	private MenuVideoInGame_QaFunction menuVideoInGame_QaFunction;
	private MenuVideoInGame_ResFunction menuVideoInGame_ResFunction;

	// Use this for initialization
	void Start () 
	{
		// The camera and the sibling components are looked up once here. Update and OnGUI
		// dereference them with no null checks, so all of them must be present on this GameObject.
		mainCamera = Camera.mainCamera;
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		menuVideoInGame_ModeFunction = gameObject.GetComponent(typeof(MenuVideoInGame_ModeFunction)) as MenuVideoInGame_ModeFunction;
		menuVideoInGame_QaFunction = gameObject.GetComponent(typeof(MenuVideoInGame_QaFunction)) as MenuVideoInGame_QaFunction;
		menuVideoInGame_ResFunction = gameObject.GetComponent(typeof(MenuVideoInGame_ResFunction)) as MenuVideoInGame_ResFunction;
		
		// GUIStyle is a reference type, so these fields share MenuInGame's style objects rather
		// than holding copies.
		labelTitleStyle = menuInGame.labelTitleStyle;
		labelStyle = menuInGame.labelStyle;
		btnStyle = menuInGame.btnStyle;
		
		// This is the XPath to this page's node in the language document. ActualiceData reads the
		// label and btn children under it.
		xmlTree = "selbevel_language/main_menu_ingame/video";
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The component is idle unless the game is paused and Video is the active page. OnGUI uses
		// the same guard.
		if(!menuInGame.pauseGame.onPause || (menuInGame.currentMenuInGame != eMenuInGameScreen.Video))
			return;
		
		// The siblings reset their displayed choices to the live screen mode and quality on the
		// first active frame. Nothing in this class sets the flag back to false, so the reset
		// happens again only if other code clears it.
		if(!refreshOptions)
		{
			menuVideoInGame_ModeFunction.RefreshOptions();
			menuVideoInGame_QaFunction.RefreshOptions();
			menuVideoInGame_ResFunction.RefreshOptions();
			
			refreshOptions = true;
		}
		
		// Example: a 900-pixel camera over a base height of 600 gives 1.5. The resolution label at
		// 140 base units then lands 210 pixels right of baseRect.xMin.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		baseRect = menuInGame.baseRect;
		
		CheckLanguage();
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI()
	{
		if(!menuInGame.pauseGame.onPause || (menuInGame.currentMenuInGame != eMenuInGameScreen.Video))
			return;
		
		// A lower GUI.depth draws on top. The siblings use -202, so their toggles and dropdown
		// draw above these labels.
		GUI.depth = -201;
		
		GUI.Label(lblMenuRect, labelMenu.ToUpper(), labelTitleStyle);
		GUI.Label(lblResRect, labelRes.ToUpper(), labelStyle);
		GUI.Label(lblFullRect, labelFullScreen.ToUpper(), labelStyle);
		GUI.Label(lblWindowRect, labelWindowScreen.ToUpper(), labelStyle);
		GUI.Label(lblQualityRect, labelQuality.ToUpper(), labelStyle);
		
		// With the quality list open, its rows extend down over the button row. Drawing the
		// buttons as labels stops a click on the list from also triggering Back, Apply or Accept.
		if(onQAOption || onScreenRes)
		{
			GUI.Label(backBtnRect, btnBack.ToUpper(), btnStyle);
			GUI.Label(applyBtnRect, btnApply.ToUpper(), btnStyle);
			GUI.Label(acceptBtnRect, btnAccept.ToUpper(), btnStyle);
		}
		else
		{
			// Back leaves the page without saving, and the pending choices stay in the sibling
			// components.
			if(GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle))
			{
				SoundsFXUtil.fx_click03.audio.Play();
				
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
			}
			
			
			if(GUI.Button(applyBtnRect, btnApply.ToUpper(), btnStyle))
			{
				SoundsFXUtil.fx_click03.audio.Play();
				
				// Saving runs before applying. Both read the same pending values from the
				// siblings, so the file and the live settings end up matching.
				SaveOptions();
				ApplyChanges();
			}

			if(GUI.Button(acceptBtnRect, btnAccept.ToUpper(), btnStyle))
			{
				SoundsFXUtil.fx_click03.audio.Play();
				
				SaveOptions();
				ApplyChanges();
				menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
			}
		}
	}
	
	#region Update On Screen Changes Functions
	/// <summary>
	/// Each rectangle gets left = baseRect.xMin + base left × reasonScr and top = baseRect.yMin +
	/// base top × reasonScr, and its size is the base size × reasonScr. Example: at 1.5, Accept
	/// (390, 330, 90 × 25) becomes a 135 × 37.5 rect at xMin + 585, yMin + 495.
	/// </summary>
	private void UpdateOnScreenChanged()
	{
		newLblMenuLeft = baseRect.xMin + lblMenuLeft*reasonScr;
		newLblMenuTop = baseRect.yMin + lblMenuTop*reasonScr;
		newLblMenuWidth = lblMenuWidth*reasonScr;
		newLblMenuHeight = lblMenuHeight*reasonScr;
		lblMenuRect = new Rect(newLblMenuLeft, newLblMenuTop, newLblMenuWidth, newLblMenuHeight);
		
		newLblResLeft = baseRect.xMin + lblResLeft*reasonScr;
		newLblResTop = baseRect.yMin + lblResTop*reasonScr;
		newLblResWidth = lblResWidth*reasonScr;
		newLblResHeight = lblResHeight*reasonScr;
		lblResRect = new Rect(newLblResLeft, newLblResTop, newLblResWidth, newLblResHeight);
		
		newLblFullLeft = baseRect.xMin + lblFullLeft*reasonScr;
		newLblFullTop = baseRect.yMin + lblFullTop*reasonScr;
		newLblFullWidth = lblFullWidth*reasonScr;
		newLblFullHeight = lblFullHeight*reasonScr;
		lblFullRect = new Rect(newLblFullLeft, newLblFullTop, newLblFullWidth, newLblFullHeight);
		
		newLblWindowLeft = baseRect.xMin + lblWindowLeft*reasonScr;
		newLblWindowTop = baseRect.yMin + lblWindowTop*reasonScr;
		newLblWindowWidth = lblWindowWidth*reasonScr;
		newLblWindowHeight = lblWindowHeight*reasonScr;
		lblWindowRect = new Rect(newLblWindowLeft, newLblWindowTop, newLblWindowWidth, newLblWindowHeight);
		
		newLblQualityLeft = baseRect.xMin + lblQualityLeft*reasonScr;
		newLblQualityTop = baseRect.yMin + lblQualityTop*reasonScr;
		newLblQualityWidth = lblQualityWidth*reasonScr;
		newLblQualityHeight = lblQualityHeight*reasonScr;
		lblQualityRect = new Rect(newLblQualityLeft, newLblQualityTop, newLblQualityWidth, newLblQualityHeight);
		
		newBackBtnLeft = baseRect.xMin + backBtnLeft*reasonScr;
		newBackBtnTop = baseRect.yMin + backBtnTop*reasonScr;
		newBackBtnWidth = backBtnWidth*reasonScr;
		newBackBtnHeight = backBtnHeight*reasonScr;
		backBtnRect = new Rect(newBackBtnLeft, newBackBtnTop, newBackBtnWidth, newBackBtnHeight);
		
		newApplyBtnLeft = baseRect.xMin + applyBtnLeft*reasonScr;
		newApplyBtnTop = baseRect.yMin + applyBtnTop*reasonScr;
		newApplyBtnWidth = applyBtnWidth*reasonScr;
		newApplyBtnHeight = applyBtnHeight*reasonScr;
		applyBtnRect = new Rect(newApplyBtnLeft, newApplyBtnTop, newApplyBtnWidth, newApplyBtnHeight);
		
		newAcceptBtnLeft = baseRect.xMin + acceptBtnLeft*reasonScr;
		newAcceptBtnTop = baseRect.yMin + acceptBtnTop*reasonScr;
		newAcceptBtnWidth = acceptBtnWidth*reasonScr;
		newAcceptBtnHeight = acceptBtnHeight*reasonScr;
		acceptBtnRect = new Rect(newAcceptBtnLeft, newAcceptBtnTop, newAcceptBtnWidth, newAcceptBtnHeight);
	}
	#endregion
	
	#region Check Language Functions
	/// <summary>
	/// There are three stages. The first call stores the active language without loading. The next
	/// call loads the text. After that the text reloads only when SelbevelLanguages.currentLang
	/// differs from the stored language. While the active language is none, nothing loads.
	/// </summary>
	private void CheckLanguage()
	{
		if(currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			ActualiceData();
			
			langLoaded = true;
		}
		
		if(langLoaded && (currentLanguage != SelbevelLanguages.currentLang))
		{
			ActualiceData();
			
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	/// <summary>
	/// Reads captions by 1-based XPath position, so the XML order must match. label[1] to label[5]
	/// are the title, resolution, full screen, window and quality. btn[1] to btn[3] are Back, Apply
	/// and Accept. A missing node makes SelectSingleNode return null, and reading InnerText then
	/// throws.
	/// </summary>
	private void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelMenu = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelRes = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelFullScreen = infoNode.SelectSingleNode("label[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelWindowScreen = infoNode.SelectSingleNode("label[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelQuality = infoNode.SelectSingleNode("label[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnApply = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnAccept = infoNode.SelectSingleNode("btn[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	#endregion
	
	#region Save & Apply Changes
	/// <summary>
	/// Applies the pending choices to the running game: first the display mode, then the quality
	/// level, then the resolution, and finally the CurrentRes width and height.
	/// </summary>
	void ApplyChanges()
	{
		MenuVideoInGame_ModeFunction modeFun = gameObject.GetComponent(typeof(MenuVideoInGame_ModeFunction)) as MenuVideoInGame_ModeFunction;
		
		// If neither mode flag is set, Screen.fullScreen is left unchanged.
		if(modeFun.modeFullScreen)
			Screen.fullScreen = true;
		else if(modeFun.modeWindowScreen)
			Screen.fullScreen = false;
		
		
		MenuVideoInGame_QaFunction qaFun = gameObject.GetComponent(typeof(MenuVideoInGame_QaFunction)) as MenuVideoInGame_QaFunction;
		
		QualitySettings.currentLevel = qaFun.qualityToApply;
		
		
		MenuVideoInGame_ResFunction resFun = gameObject.GetComponent(typeof(MenuVideoInGame_ResFunction)) as MenuVideoInGame_ResFunction;
		
		// The fullscreen argument is true when full screen was chosen and false when window was
		// chosen. Otherwise it keeps the current Screen.fullScreen.
		Screen.SetResolution(resFun.resolutionToApply.width, resFun.resolutionToApply.height, modeFun.modeFullScreen || (!modeFun.modeWindowScreen && Screen.fullScreen));
		
		CurrentRes.CURRENT_RES_WIDTH = resFun.resolutionToApply.width;
		CurrentRes.CURRENT_RES_HEIGHT = resFun.resolutionToApply.height;
	}
	
	/// <summary>
	/// Rewrites options.kok in place, relative to the working directory. The file must already
	/// exist with the width, height, full_screen and graphic_quality nodes, or Load or a null node
	/// throws. full_screen is left unchanged when neither mode is selected. The quality is stored
	/// as the enum name, for example Good.
	/// </summary>
	void SaveOptions()
	{
		XmlDocument xmlDoc = new XmlDocument();
		// A null XmlResolver stops Load from fetching external resources such as DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load("options.kok");
		
		XmlNode xmlResWidth = xmlDoc.SelectSingleNode("options/resolution/width");
		XmlNode xmlResHeight = xmlDoc.SelectSingleNode("options/resolution/height");
		
		XmlNode xmlFScreen = xmlDoc.SelectSingleNode("options/full_screen");
		
		XmlNode xmlQuality = xmlDoc.SelectSingleNode("options/graphic_quality");
		
		MenuVideoInGame_ResFunction resFun = gameObject.GetComponent(typeof(MenuVideoInGame_ResFunction)) as MenuVideoInGame_ResFunction;
		
		xmlResWidth.InnerText = resFun.resolutionToApply.width.ToString(CultureInfo.InvariantCulture);
		xmlResHeight.InnerText = resFun.resolutionToApply.height.ToString(CultureInfo.InvariantCulture);
		
		MenuVideoInGame_ModeFunction modeFun = gameObject.GetComponent(typeof(MenuVideoInGame_ModeFunction)) as MenuVideoInGame_ModeFunction;
		
		if(modeFun.modeFullScreen)
		{
			xmlFScreen.InnerText = true.ToString(CultureInfo.InvariantCulture);
		}
		else if(modeFun.modeWindowScreen)
		{
			xmlFScreen.InnerText = false.ToString(CultureInfo.InvariantCulture);
		}
		
		
		MenuVideoInGame_QaFunction qaFun = gameObject.GetComponent(typeof(MenuVideoInGame_QaFunction)) as MenuVideoInGame_QaFunction;
		
		xmlQuality.InnerText = qaFun.qualityToApply.ToString();
		
		xmlDoc.Save("options.kok");
		xmlDoc = null;
	}
	#endregion
}
