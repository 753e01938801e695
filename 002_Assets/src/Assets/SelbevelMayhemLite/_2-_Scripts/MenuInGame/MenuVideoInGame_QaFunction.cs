/*
 * Draws the graphics-quality dropdown on the video page and holds the pending choice.
 * optionToApply is the text shown, and qualityToApply is the level that MenuVideoInGame saves and
 * applies. Six localized names are loaded into optionsString, whose indices match the levels in
 * quialitys, from Fastest to Fantastic. Update rescales the box and its rows, tracks the mouse
 * over the open list for MenuVideoInGame.onQAOption, and loads the text. OnGUI opens, closes and
 * picks from the list.
 */
using System.Xml;
using System.Globalization;
using System.Collections;
using UnityEngine;

public class MenuVideoInGame_QaFunction : MonoBehaviour
{
	/// <summary>
	/// Start dereferences both styles, so they must be assigned in the inspector. Each active
	/// frame, Update sets their font and scaled padding.
	/// </summary>
	public GUIStyle currentResLabel;
	public GUIStyle labelDisplayed;
	
	private Camera 		mainCamera;
	private float 		reasonScr;
	
	private MenuInGame 	menuInGame;
	private MenuVideoInGame menuVideoInGame;
	
	private float resLabelLeft = 325.0f;
	private float resLabelTop = 240.0f;
	private float resLabelWidth = 160.0f;
	private float resLabelHeight = 20.0f;
	/// <summary>
	/// Text padding inside the box and the rows, in base units. It is scaled and truncated to int
	/// each frame.
	/// </summary>
	private float padResLabelLeft = 15.0f;
	private float padResLabelTop = 1.0f;
	
	public string optionToApply;
	public QualityLevel qualityToApply;
	
	private Rect		baseRect;
	
	private float newResLabelLeft;
	private float newResLabelTop;
	private float newResLabelWidth;
	private float newResLabelHeight;
	private Rect resLabelRect = new Rect();
	
	private float newPadResLabelLeft;
	private float newPadResLabelTop;
	
	private bool listExpanded;
	/// <summary>
	/// Six list rows stacked directly below the box. Index i pairs with optionsString[i] and
	/// quialitys[i].
	/// </summary>
	private Rect[] optionsRect;
	
	private SelbevelLanguage currentLanguage = SelbevelLanguage.none;
	private bool langLoaded = false;
	
	private XmlNode infoNode;
	private string xmlTree;
	
	private string[] optionsString;
	
	private QualityLevel[] quialitys;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		menuVideoInGame = gameObject.GetComponent(typeof(MenuVideoInGame)) as MenuVideoInGame;
		
		// Points at the quality label's node. Its quality[1] to quality[6] children hold the
		// option names.
		xmlTree = "selbevel_language/main_menu_ingame/video/label[5]";
		
		currentResLabel.wordWrap = true;
		currentResLabel.clipping = TextClipping.Clip;
		currentResLabel.normal.textColor = Color.white;
		currentResLabel.alignment = TextAnchor.UpperLeft;
		
		labelDisplayed.wordWrap = true;
		labelDisplayed.clipping = TextClipping.Clip;
		labelDisplayed.normal.textColor = Color.white;
		labelDisplayed.alignment = TextAnchor.UpperLeft;
		
		optionsRect = new Rect[6];
		optionsString = new string[6];
		
		quialitys = new QualityLevel[6];
		
		// The coroutine yields each frame until ActualiceData sets infoNode and fills
		// optionsString.
		StartCoroutine(CheckqualityOptionsLang());
		
		// The pending quality starts as the live level, so Apply without a pick re-applies the
		// current level.
		qualityToApply = QualitySettings.currentLevel;
		
		QualityArray();
	}
	
	/// <summary>
	/// Shows the localized name of the level currently in effect. infoNode and optionsString are
	/// set in the same ActualiceData call, before the coroutine next resumes. A level outside the
	/// six checked here leaves optionToApply unchanged.
	/// </summary>
	IEnumerator CheckqualityOptionsLang()
	{
		while(infoNode == null)
		{
			yield return 0;
		}
		
		if(QualitySettings.currentLevel == QualityLevel.Fastest)
		{
			optionToApply = optionsString[0];
		}
		else if(QualitySettings.currentLevel == QualityLevel.Fast)
		{
			optionToApply = optionsString[1];
		}
		else if(QualitySettings.currentLevel == QualityLevel.Simple)
		{
			optionToApply = optionsString[2];
		}
		else if(QualitySettings.currentLevel == QualityLevel.Good)
		{
			optionToApply = optionsString[3];
		}
		else if(QualitySettings.currentLevel == QualityLevel.Beautiful)
		{
			optionToApply = optionsString[4];
		}
		else if(QualitySettings.currentLevel == QualityLevel.Fantastic)
		{
			optionToApply = optionsString[5];
		}
	}
	
	private void QualityArray()
	{
		quialitys[0] = QualityLevel.Fastest;
		quialitys[1] = QualityLevel.Fast;
		quialitys[2] = QualityLevel.Simple;
		quialitys[3] = QualityLevel.Good;
		quialitys[4] = QualityLevel.Beautiful;
		quialitys[5] = QualityLevel.Fantastic;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!menuInGame.pauseGame.onPause || (menuInGame.currentMenuInGame != eMenuInGameScreen.Video))
			return;
		
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		currentResLabel.font = menuInGame.currentFont;
		labelDisplayed.font = menuInGame.currentFont;
		
		UpdateOnScreenChanged();
		
		CheckOnMouse();
		
		CheckLanguage();
	}
	
	/// <summary>
	/// Row i spans top + h·(i+1) to top + h·(i+2), where h is the scaled box height. Example: at
	/// reasonScr 1.5, h is 30, so row 0 spans top+30 to top+60 and row 5 spans top+180 to top+210.
	/// Padding of 15 × 1.5 = 22.5 truncates to 22.
	/// </summary>
	private void UpdateOnScreenChanged()
	{
		baseRect = menuInGame.baseRect;
		
		newResLabelLeft = baseRect.xMin + resLabelLeft*reasonScr;
		newResLabelTop = baseRect.yMin + resLabelTop*reasonScr;
		newResLabelWidth = resLabelWidth*reasonScr;
		newResLabelHeight = resLabelHeight*reasonScr;
		resLabelRect = new Rect(newResLabelLeft, newResLabelTop, newResLabelWidth, newResLabelHeight);
		
		newPadResLabelLeft = padResLabelLeft*reasonScr;
		newPadResLabelTop = padResLabelTop*reasonScr;
		currentResLabel.padding.left = (int)newPadResLabelLeft;
		currentResLabel.padding.top = (int)newPadResLabelTop;
		
		labelDisplayed.padding.left = (int)newPadResLabelLeft;
		labelDisplayed.padding.top = (int)newPadResLabelTop;
		
		for(int iR = 0; iR < optionsRect.Length; iR++)
		{
			optionsRect[iR].xMin = newResLabelLeft;
			optionsRect[iR].xMax = newResLabelLeft+newResLabelWidth;
			optionsRect[iR].yMin = newResLabelTop + (newResLabelHeight*(iR+1));
			optionsRect[iR].yMax = newResLabelTop + (newResLabelHeight*(iR+2));
		}
	}
	
	void OnGUI()
	{
		if(!menuInGame.pauseGame.onPause || (menuInGame.currentMenuInGame != eMenuInGameScreen.Video))
			return;
		
		
		GUI.depth = -202;
		
		
		// While onScreenRes is true, the box is shown read-only and the list is not drawn.
		// listExpanded keeps its value.
		if(menuVideoInGame.onScreenRes)
		{
			GUI.Label(resLabelRect, optionToApply, currentResLabel);
			return;
		}
		
		if(GUI.Button(resLabelRect, optionToApply, currentResLabel))
		{
			if(!listExpanded)       
			{
				listExpanded = true;
			}
			else
			{
				listExpanded = false;
			}
		}
		
		if(listExpanded)
		{
			for(int iR = 0; iR < optionsRect.Length; iR++)
			{
				// A pick stores both the row's text and its matching level, then closes the list.
				// Nothing takes effect until Apply or Accept.
				if(GUI.Button(optionsRect[iR], optionsString[iR], labelDisplayed))
				{
					listExpanded = false;
					
					optionToApply = optionsString[iR];

					qualityToApply = quialitys[iR];
				}
			}
		}
	}
	
	#region Check On Mouse
	/// <summary>
	/// Input.mousePosition measures y from the bottom, while GUI rects measure from the top. So y
	/// is flipped with the camera's pixel height before it is tested against the span from row 0 to
	/// the last row. Outside that span, onQAOption is cleared and a left press closes the list.
	/// </summary>
	private void CheckOnMouse() 
	{
		if(listExpanded)
		{
			if((Input.mousePosition.x >= optionsRect[0].xMin) &&
			   (Input.mousePosition.x <= optionsRect[0].xMax) &&
			   ((mainCamera.pixelHeight-Input.mousePosition.y) >= optionsRect[0].yMin) &&
			   ((mainCamera.pixelHeight-Input.mousePosition.y) <= optionsRect[optionsRect.Length-1].yMax)
			  )
			{
				menuVideoInGame.onQAOption = true;
			}
			else
			{
				menuVideoInGame.onQAOption = false;
				
				if(Input.GetMouseButtonDown(0))
				{
					listExpanded = false;
				}
			}
		}
		else
		{
			menuVideoInGame.onQAOption = false;
		}
	}
	#endregion
	
	#region Check Language Functions
	/// <summary>
	/// Loads in the same stages as MenuVideoInGame: record the language, load on the next call,
	/// reload when the language changes.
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
	/// Reloads the six names and restarts the coroutine, so the box shows the live level's name in
	/// the new language.
	/// </summary>
	private void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		for(int iR = 0; iR < optionsString.Length; iR++)
		{
			optionsString[iR] = infoNode.SelectSingleNode("quality["+(iR+1)+"]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		StartCoroutine(CheckqualityOptionsLang());
	}
	#endregion
	
	/// <summary>
	/// Resets the shown text to the live level's name. qualityToApply is not changed here.
	/// </summary>
	public void RefreshOptions()
	{
		StartCoroutine(CheckqualityOptionsLang());
	}
}
