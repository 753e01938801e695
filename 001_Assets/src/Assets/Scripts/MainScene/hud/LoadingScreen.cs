/*
 * Shows a loading screen while another scene is brought in: OnGUI paints a black backdrop over the
 * camera rect, an image, a label backing and, once the text has arrived, a localized message
 * followed by animated dots. Start sets up the text style, finds the loading camera and helper
 * objects, and launches three coroutines: one reads the message from the current language XML, one
 * cycles the dots, and one times the scene load. Update recomputes the height ratio, checks the
 * image size, refetches text after a language change and swaps the font whenever the camera height
 * changes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public partial class LoadingScreen : MonoBehaviour {
	
	public Texture2D blackBkgr;
	public Texture2D image;
	public GUIStyle labelBkgrStyle;
	private float newLabelBkgrTop;
	private float newLabelBkgrLeft;
	private float newLabelBkgrWidth;
	private float newLabelBkgrHeight;
	private float labelBkgrTop = 485;
	private float labelBkgrWidth = 300;
	private float labelBkgrHeight = 50;
	
	private GUIStyle labelTitleStyle = new GUIStyle();
	private float labelTitleLeft;
	private float labelTitleTop;
	private float labelTitleWidth;
	private float labelTitleHeight;
	
	private float screenWidth;
	private float screenHeight;
	
	private float bkgrWidth;
	private float bkgrHeight;
	
	private float screenAspect;
	private float bkgrAspect;
	
	private float newbkgrWidth;
	private float newbkgrHeight;
	
	private float newTopReference;
	private float newLeftReference;
	private float newWidthReference;
	private float newHeightReference;
	private Rect imgRct;
	
	private Camera mainCamera;
	public string levelToLoad;
	
    private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	
	private float reasonScr;
	
	private XmlNode infoNode;
	private string xmlTree;
	private string info;
	private bool dataLoaded;
	
	private string pointsAnimated;
	
	private GameObject allFonts;
	private Font currentFont;
	private AllFontsToGame allFontsToGame;
	/// <summary>
	/// Added to each band index in ChangeFonts, so the 600 to 720 band reads arial[3 + 6], which is
	/// element 9.
	/// </summary>
	private int fontIncrease = 6;
	
	private bool screenChanged;
	
	private float lastScreenSize;
	
	private GameObject languageController;

	// Use this for initialization
	void Start() 
	{
		// Reset to normal speed because every WaitForSeconds below runs on scaled time and would
		// stall if timeScale were left at 0.
		Time.timeScale = 1.0f;
		
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Overflow;
		labelTitleStyle.normal.textColor = Color.white;
		labelTitleStyle.alignment = TextAnchor.UpperLeft;
		
		mainCamera = GameObject.Find("LoadingCamera").gameObject.camera;
		allFonts = GameObject.Find("AllFonts");
		allFontsToGame = allFonts.GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		languageController = GameObject.Find("LanguageController");
		
		// XPath to the loading message inside the language XML, used by ActualiceData.
		xmlTree = "selbevel_language/info_common_game/loading/lang";
		
		StartCoroutine(ActualiceData());
		StartCoroutine(AnimatePointsLoading());
		StartCoroutine(LoadLevel());
		
		// Other GUI components read these static flags; the HUD buttons, for example, skip drawing
		// while ON_SCREEN is false and ignore clicks unless FUNCTIONS_ACTIVE is true.
		GUIProperties.ON_SCREEN = true;
		GUIProperties.QUESTS_ON_SCREEN = true;
		GUIProperties.FUNCTIONS_ACTIVE = true;
		
	}
	
	void Update()
	{
		// Ratio of the camera's pixel height to the base resolution height.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		CheckImageSize();
		CheckLanguage();
		ChangeFonts();
	}
	
	/// <summary>
	/// Llamado cada vez que es necesario dibujar la GUI.
	/// </summary>
	void OnGUI() 
	{
		// Lower depth draws on top, so this screen covers GUI drawn at depth 0 such as the HUD
		// buttons.
		GUI.depth = -200;
		
		GUI.DrawTexture (mainCamera.pixelRect, blackBkgr, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(imgRct, image, ScaleMode.StretchToFill);
		
		Rect labelBkgrRct = new Rect(newLabelBkgrLeft, newLabelBkgrTop,newLabelBkgrWidth, newLabelBkgrHeight);
		GUI.Label(labelBkgrRct, "", labelBkgrStyle);
		
		// Before the XML node is found, info is still null, so the message is withheld until
		// ActualiceData finishes.
		if (dataLoaded)
			{
			Rect labelTitleRct = new Rect(labelTitleLeft,labelTitleTop,labelTitleWidth,labelTitleHeight);
			GUI.Label(labelTitleRct, info + pointsAnimated, labelTitleStyle);
			}
	}
	
	private void CheckLanguage()
	{
		// Three phases: copy the global language while this one is xx_XX, then fetch the text
		// once, then refetch whenever the global language differs from the copy.
		if(currentLanguage == SelbevelLanguage.xx_XX)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.xx_XX && !langLoaded)
		{
			StartCoroutine(ActualiceData());
			langLoaded = true;
		}
		
		if(langLoaded)
		{
			if(currentLanguage != SelbevelLanguages.currentLang)
			{
				StartCoroutine(ActualiceData());
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
	
	/// <summary>
	/// Coroutine que actualiza el texto cada vez en que cambia el lenguaje.
	/// </summary>
	///
	IEnumerator ActualiceData(){
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		// Polled once per frame until the node exists; yield return 0 resumes on the next frame.
		while (infoNode == null) 
		{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			yield return 0;
		}
	
		info = infoNode.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		dataLoaded = true;
	}
	
	private void ChangeFonts()
	{
		// Fonts are only chosen on frames where the camera height differs from the last frame; the
		// first frame counts as a change since lastScreenSize starts at 0.
		if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}else
		{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged)
		{
			return;
		}
		
		// Each band of screenHeight maps to one arial entry; for example a height of 768 with
		// width 1024 gives arial[12], while other widths give arial[17].
		if(screenHeight >= 480 && screenHeight < 576)
		{
			if(currentFont != allFontsToGame.arial[1 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[1 + fontIncrease];
			}
		}
		else if (screenHeight >= 576 && screenHeight < 600)
		{
			if(currentFont != allFontsToGame.arial[2 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[2 + fontIncrease];
			}
		}
		else if (screenHeight >= 600 && screenHeight < 720)
		{
			if(currentFont != allFontsToGame.arial[3 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[3 + fontIncrease];
			}
		}
		else if (screenHeight >= 720 && screenHeight < 768)
		{
			if(currentFont != allFontsToGame.arial[5 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[11 + fontIncrease];
			}
		}
		else if (screenHeight >= 768 && screenHeight < 800)
		{
			if(currentFont != allFontsToGame.arial[6 + fontIncrease])
			{
				//Comprobaciï¿½n de resoluciï¿½n solo para 1024
				if(screenWidth == 1024)
				{	
				currentFont = allFontsToGame.arial[6 + fontIncrease];
				}else
				{
				currentFont = allFontsToGame.arial[11 + fontIncrease];
				}

			}
		}
		else if (screenHeight >= 800 && screenHeight < 864 )
		{
			if(currentFont != allFontsToGame.arial[7 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[11 + fontIncrease];
			}
		}
		else if (screenHeight >= 864 && screenHeight < 900)
		{
			if(currentFont != allFontsToGame.arial[8 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[12 + fontIncrease];
			}		
		}
		else if (screenHeight >= 900 && screenHeight < 960)
		{
			if(currentFont != allFontsToGame.arial[8 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[14 + fontIncrease];
			}		
		}
		else if (screenHeight >= 960 && screenHeight < 1024)
		{
			if(currentFont != allFontsToGame.arial[9 + fontIncrease])
			{
			currentFont = allFontsToGame.arial[13 + fontIncrease];
			}		
		}
		else if (screenHeight >= 1024)
		{
			if(currentFont != allFontsToGame.arial[10 + fontIncrease])
			{	
			currentFont = allFontsToGame.arial[14 + fontIncrease];
			}		
		}
		
		labelTitleStyle.font = currentFont;
	}
	
	/// <summary>
	/// Coroutine que anima los puntos suspensivos de la informacion de carga.
	/// </summary>
	///
	IEnumerator AnimatePointsLoading()
	{
		// Each dot state shows for 0.3 s, so a full cycle from one dot to none takes 1.8 s.
		float waitTime = 0.3f;
		
		while(true)
		{	
			pointsAnimated = ".";
			yield return new WaitForSeconds(waitTime);
			pointsAnimated = "..";
			yield return new WaitForSeconds(waitTime);
			pointsAnimated = "...";
			yield return new WaitForSeconds(waitTime);
			pointsAnimated = "....";
			yield return new WaitForSeconds(waitTime);
			pointsAnimated = ".....";
			yield return new WaitForSeconds(waitTime);
			pointsAnimated = "";
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	/// <summary>
	/// Coroutine que carga el nivel que le indique la variable pï¿½bica "levelToLoad".
	/// </summary>
	///
	IEnumerator LoadLevel(){

		// The font and language objects are destroyed after one second, and the scene loads one
		// second later.
		yield return new WaitForSeconds(1);
		Destroy(allFonts);
		Destroy(languageController);

		yield return new WaitForSeconds(1);
		
		// Additive loading adds the new scene while keeping this scene's objects, including this
		// loading screen.
		Application.LoadLevelAdditive(levelToLoad);

	}
}
