/*
 * Shows a share button with a logo on the score screen one second after Start, placed relative to
 * Score_GUILabels.baseRect and rescaled every frame from the camera height. Clicking it stops the
 * countdown in SubmitScore_PopUp on the same object. It then encrypts the current level score, the
 * 1-based level number and a fixed call string with SecurityGame.TDES and opens a page with them
 * in the query string. The button text comes from the current language XML and is reloaded when
 * the language changes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class SubmitScoreBtn_Facebook : MonoBehaviour
{
	public GUIStyle btnStyle;
	public Texture2D facebookLogo;
	
	//Sizes and positions----
	private float fblogoLeft = 135f;
	private float fblogoTop = 407f;
	private float fblogoWidth = 50f;
	private float fblogoHeight = 50f;
	private float newfblogoLeft;
	private float newfblogoTop;
	private float newfblogoWidth;
	private float newfblogoHeight;
	private Rect fblogoRect;
	
	private float btnLeft = 185f;
	private float btnTop = 410f;
	private float btnWidth = 150f;
	private float btnHeight = 45f;
	private float newbtnLeft;
	private float newbtnTop;
	private float newbtnWidth;
	private float newbtnHeight;
	private Rect btnRect;
	
	/// <summary>
	/// Set by WaitingToAppearBtnFacebook one second after Start; until then OnGUI draws neither the
	/// logo nor the button.
	/// </summary>
	public bool showFacebookBtn;
	
	//General
	private Camera mainCamera;
	private float reasonScr;
	
	private Score_GUILabels score_GUILabels;
	private SubmitScore_PopUp submitScore_PopUp;
	
	private string scoreToSubmit;
	private string scoreToSubmit_enc;
	private string levelToSubmit;
	private string levelToSubmit_enc;
	private string csharpKey = "CALL_VALIDATION_KEY_PLACEHOLDER";
	private string csharpKey_enc;
	private string urlToSubmit;
	
	private int stdResX = 800;
	private int stdResY = 600;
	/// <summary>
	/// Fullscreen state captured at Start, before ApplyFacebookBtn may switch to a window;
	/// SubmitScore_PopUp.ReturnScreenSettings restores it from here.
	/// </summary>
	public bool bIsFullScreen;
	
	//Language
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string btnFacebook = " ";
	private string xmlTree = "selbevel_language/info_lvl_scores/facebook/lang";
	
	void Start()
	{
		mainCamera = Camera.mainCamera;
		score_GUILabels = gameObject.GetComponent(typeof(Score_GUILabels)) as Score_GUILabels;
		submitScore_PopUp = gameObject.GetComponent(typeof(SubmitScore_PopUp)) as SubmitScore_PopUp;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.UpperLeft;
		
		StartCoroutine(WaitingToAppearBtnFacebook());
		
		bIsFullScreen = Screen.fullScreen;
	}
	
	void Update()
	{
		btnStyle.font = score_GUILabels.btnStyle.font;
		
		// Scale factor from the design height. For example, if pixelHeight were 1200 and
		// GUIBaseResolution.HEIGHT 600, it would be 2, so the logo's left of 135 lands 270 pixels
		// right of baseRect.xMin and the logo is 100 wide.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		CheckLanguage();
	}
	
	void OnGUI()
	{
		if(!PluginController.FACEBOOK_PLUGIN_ACTIVATED)
		{
			return;
		}

		GUI.depth = -201;
		if(showFacebookBtn)
		{
			GUI.DrawTexture(fblogoRect, facebookLogo, ScaleMode.StretchToFill);
			if(GUI.Button(btnRect, btnFacebook, btnStyle))
			{
				// Stops the popup's countdown so it neither submits nor advances by itself; the
				// popup then waits for Enter or its continue button.
				submitScore_PopUp.facebookCancel_Counter = true;
				
				scoreToSubmit = Score_Table.LEVEL_SCORE[Score_Table.CURRENT_LEVEL].ToString();
				// The level is sent 1-based: CURRENT_LEVEL 0 is sent as "1".
				levelToSubmit = (Score_Table.CURRENT_LEVEL+1).ToString();
				
				csharpKey_enc = SecurityGame.TDES(csharpKey, SecurityGame.secretKeyTdes);
				scoreToSubmit_enc = SecurityGame.TDES(scoreToSubmit, SecurityGame.secretKeyTdes);
				levelToSubmit_enc = SecurityGame.TDES(levelToSubmit, SecurityGame.secretKeyTdes);
				
				urlToSubmit = "http://www.scoreshare.example/facebook/index.php?puntaje="+scoreToSubmit_enc+"&nivel="+levelToSubmit_enc+"&fromkokori="+csharpKey_enc;
				
				StartCoroutine(ApplyFacebookBtn(urlToSubmit));
			}
		}
	}
	
	void UpdateOnScreenChanged()
	{
		newfblogoLeft = score_GUILabels.baseRect.xMin + fblogoLeft * reasonScr;
		newfblogoTop = score_GUILabels.baseRect.yMin + fblogoTop * reasonScr;
		newfblogoWidth = fblogoWidth * reasonScr;
		newfblogoHeight = fblogoHeight * reasonScr;
		fblogoRect = new Rect(newfblogoLeft, newfblogoTop, newfblogoWidth, newfblogoHeight);
		
		newbtnLeft = score_GUILabels.baseRect.xMin + btnLeft * reasonScr;
		newbtnTop = score_GUILabels.baseRect.yMin + btnTop * reasonScr;
		newbtnWidth = btnWidth * reasonScr;
		newbtnHeight = btnHeight * reasonScr;
		btnRect = new Rect(newbtnLeft, newbtnTop, newbtnWidth, newbtnHeight);
		
		btnStyle.padding.left = (int)(7 * reasonScr);
		btnStyle.padding.top = (int)(5 * reasonScr);
	}
	
	IEnumerator WaitingToAppearBtnFacebook()
	{
		yield return new WaitForSeconds(1);
		showFacebookBtn = true;
	}
	
	/// <summary>
	/// Waits one frame, leaves fullscreen for an 800x600 window if needed, and pauses half a second
	/// before Application.OpenURL hands the page to the system browser.
	/// </summary>
	IEnumerator ApplyFacebookBtn(string url)
	{
		yield return 1;
		
		if(Screen.fullScreen)
		{
			Screen.SetResolution(stdResX, stdResY, false);
		}
		yield return new WaitForSeconds(0.5f);
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// The first frame only records the language, the next frame loads the text, and afterwards the
	/// text is reloaded whenever SelbevelLanguages.currentLang changes.
	/// </summary>
	void CheckLanguage()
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
		
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang)
		{
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData()
	{
		// Throws if the language XML has no node at xmlTree, since SelectSingleNode then returns
		// null.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		btnFacebook = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
}
