/*
 * Draws the localized clean button over the left panel. A press plays the click sound, and if game
 * functions are enabled and both spawn buttons are available, it starts a coroutine. The coroutine
 * stops the first three virus invasions and destroys the bacteria objects one per frame. Each
 * Update first refreshes the scale ratio, then calls UpdateOnScreenChanged, then picks a font by
 * screen height, refreshes the button text from the language XML and sets the hover flags, so
 * OnGUI draws with this frame's values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public partial class CleanBtn : MonoBehaviour 
{
	public GUIStyle buttonStyle;
	private string infoBtn = " ";
	private Rect buttonRect;
	/// <summary>
	/// Field initializers read the static panel position once, when the component is created. With
	/// the defaults 25 and 588 this gives 35 and 688, so the button starts 10 right of and 100
	/// below the panel corner, and these fields keep the values read at that moment.
	/// </summary>
	private	float left = PanelLeftGUI.panelLeft + 10.0f;
	private	float top = PanelLeftGUI.panelTop + 100.0f;
	private	float width = 140.0f;
	private	float height = 40.0f;
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	private Camera mainCamera;
	
	private float reasonScr;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree = "selbevel_language/teachers/cleanbtn/lang";
	
	AllFontsToGame allFontsToGame;
	bool screenChanged;
	public Font currentFont;
	/// <summary>
	/// This is the camera height seen by the previous ChangeFonts call. It starts at 0, so the
	/// first call with a nonzero height counts as a screen change and sets a font.
	/// </summary>
	float lastScreenSize;
	
	float screenHeight;
	/// <summary>
	/// This offset is added to the band index in ChangeFonts, so this button uses a font two
	/// entries further along arial than the pause and quit labels at the same height.
	/// </summary>
	int increaseFont = 2;
	
	SpawnVirusBtn spawnVirusBtn;
	SpawnBacteriaBtn spawnBacteriaBtn;
	
	InfoLabelController infoLabelController;
	MouseOnGUI mouseOnGUI;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		xmlTree = "selbevel_language/teachers/cleanbtn/lang";
				
		//Configuración predeterminada de los Styles.
		buttonStyle.wordWrap = true;
		// These style values are set in code at Start, so any values given for these properties in
		// the inspector are replaced.
		buttonStyle.clipping =  TextClipping.Clip;
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.alignment = TextAnchor.MiddleCenter;
		
		
		//Referencias a scripts externos
		spawnVirusBtn = GameObject.Find("GUISpawnVirus").GetComponent(typeof(SpawnVirusBtn)) as SpawnVirusBtn;
		spawnBacteriaBtn = GameObject.Find("GUISpawnBacteria").GetComponent(typeof(SpawnBacteriaBtn)) as SpawnBacteriaBtn;
	}

	// Update is called once per frame
	void Update ()
	{
		//Logica que calcula los factores de correción en función de la resolución original y la resolución actual.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		
		// screenHeight is set before ChangeFonts, which picks the band from it while using
		// pixelHeight directly to detect a change.
		screenHeight = mainCamera.pixelHeight; 
		
		ChangeFonts();
		
		CheckLanguage();
		
		CheckOnMouse();
		
	}
	
	void OnGUI()
	{
		if (!GUIProperties.ON_SCREEN)
			return;
		
		// A lower depth draws on top, so at -1 the button is drawn above the panels drawn at depth
		// 10.
		GUI.depth = -1;
		if(GUI.Button(buttonRect, infoBtn, buttonStyle))
		{
			// The click sound plays on every press, even when the checks below stop the cleaning.
			SoundsFXUtil.fx_click02.audio.Play();
			
			// Each accepted click starts its own coroutine.
			if (GUIProperties.FUNCTIONS_ACTIVE && spawnVirusBtn.bAvailableBtn && spawnBacteriaBtn.bAvailableBtn)
			{
				StartCoroutine(CleanCell());
			}
		}
	}
	
	/// <summary>
	/// The text loads in steps. The first call with no stored language only copies the current
	/// language, and the next call loads the text. Later calls reload it whenever
	/// SelbevelLanguages.currentLang differs from the stored value. If the current language is
	/// none, nothing loads and the text stays a single space.
	/// </summary>
	private void CheckLanguage()
	{
		//Chequeamos el idioma. 
		if (currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if (currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			ActualiceData();
			langLoaded = true;
		} 
		
		if (langLoaded && (currentLanguage != SelbevelLanguages.currentLang))
		{
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		} 
		
	}
	
	private void ActualiceData()
	{
		// If the path is absent, SelectSingleNode returns null and the InnerText access throws.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		infoBtn = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// The band search runs only in frames where the camera height differs from the previous frame.
	/// For example, a height of 700 falls in the 600 to 720 band and selects arial[3 + 2], which is
	/// arial[5].
	/// </summary>
	private void ChangeFonts()
	{
		//Chequeamos si la pantalla ha cambiado. 
		if (mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}
		else
		{
			screenChanged = true;
		}
			
		lastScreenSize = mainCamera.pixelHeight;
		
		if (!screenChanged)
		{
			return;
		}
		
		//a partir de 480 * 854
		if (screenHeight >= 480 && screenHeight < 576 && 
		    buttonStyle.font != allFontsToGame.arial[1])
		{
			currentFont = allFontsToGame.arial[(1 + increaseFont)];
		}
		//576 * 1024
		else if (screenHeight >= 576 && screenHeight < 600 && 
		         buttonStyle.font != allFontsToGame.arial[2])
		{
			currentFont = allFontsToGame.arial[(2 + increaseFont)];
		}
		//600 * 600, 600 * 1024
		else if (screenHeight >= 600 && screenHeight < 720 && 
		         buttonStyle.font != allFontsToGame.arial[3])
		{		
			currentFont = allFontsToGame.arial[(3 + increaseFont)];
		}
		//720 * 1280
		else if (screenHeight >= 720 && screenHeight < 768 && 
		         buttonStyle.font != allFontsToGame.arial[5])
		{
			currentFont = allFontsToGame.arial[(5 + increaseFont)];
		}

		//768 * 1280, 768 * 1366
		else if (screenHeight >= 768 && screenHeight < 800 && 
		         buttonStyle.font != allFontsToGame.arial[6])
		{
			currentFont = allFontsToGame.arial[(6 + increaseFont)];
		}

		//800 * 1280
		else if (screenHeight >= 800 && screenHeight < 864 && 
		         buttonStyle.font != allFontsToGame.arial[7])
		{
			currentFont = allFontsToGame.arial[(7 + increaseFont)];
		}

		//864 * 1024
		else if (screenHeight >= 864 && screenHeight < 900 && 
		         buttonStyle.font != allFontsToGame.arial[8])
		{
			currentFont = allFontsToGame.arial[(8 + increaseFont)];
		}
		
		//900 * 1440
		else if (screenHeight >= 900 && screenHeight < 960 && 
		         buttonStyle.font != allFontsToGame.arial[8])
		{
			// Heights from 864 to 959 get the same entry as the band above, arial[10].
			currentFont = allFontsToGame.arial[(8 + increaseFont)];
		}
		
		//960 * 1280
		else if (screenHeight >= 960 && screenHeight < 1024 && 
		         buttonStyle.font != allFontsToGame.arial[9])
		{
			currentFont = allFontsToGame.arial[(9 + increaseFont)];
		}
		
		//1024 * 1440
		else if (screenHeight >= 1024 && 
		         buttonStyle.font != allFontsToGame.arial[10])
		{
			// This band covers every height of 1024 or more and uses arial[12], so arial needs at
			// least 13 entries for this button.
			currentFont = allFontsToGame.arial[(10 + increaseFont)];
		}
		
		// This runs even when no band matched, for example below 480. The style then gets whatever
		// currentFont held before, which is null until a band has matched once.
		buttonStyle.font = currentFont;
	}
	
	//Control de posición del ratón.
	private void CheckOnMouse()
	{
		// Input.mousePosition counts y from the bottom of the screen, while GUI rects count from
		// the top, so y is flipped. With a height of 768, a mouse y of 100 becomes 668. The edges
		// count as inside.
		if (Input.mousePosition.x >= buttonRect.xMin && 
		    Input.mousePosition.x <= buttonRect.xMax && 
		    mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin &&
		    mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax)
		{
			// Both flags are rewritten every frame, so they follow the cursor with no separate
			// reset.
			infoLabelController.cleanBtnOnMouse = true;
			mouseOnGUI.cleanBtnOnMouse = true;
		}
		else
		{
			infoLabelController.cleanBtnOnMouse = false;
			mouseOnGUI.cleanBtnOnMouse = false;
		}
	}
	
	private IEnumerator CleanCell()
	{
		// The objects are looked up by name on each click. If BacteriasGO or either child is
		// missing, the accesses below throw before anything is destroyed.
		var invasionBacteriaGO = GameObject.Find("BacteriasGO");
		var bacteriasList = invasionBacteriaGO.transform.FindChild("Bacterias_1").gameObject;
		var invasionPH = invasionBacteriaGO.transform.FindChild("BallsBacterias").gameObject;
		
		// Only list entries 0 to 2 are signalled, and each is skipped if null. The list needs at
		// least three entries, or the index throws.
		if (spawnVirusBtn.appearVirusList[0] != null)
			spawnVirusBtn.appearVirusList[0].breakInvasion = true;
		
		if (spawnVirusBtn.appearVirusList[1] != null)
			spawnVirusBtn.appearVirusList[1].breakInvasion = true;
		
		if (spawnVirusBtn.appearVirusList[2] != null)
			spawnVirusBtn.appearVirusList[2].breakInvasion = true;
		
		// Destroy takes effect at the end of the frame, so childCount does not drop until the
		// yield lets the frame finish. Without the yield this loop would not end. One child goes
		// per frame, so 30 bacteria take 30 frames.
		while (bacteriasList.transform.childCount > 0)
		{
			Destroy(bacteriasList.transform.GetChild(0).gameObject); 
			yield return 0;
		}
		
		while (invasionPH.transform.childCount > 0)
		{
			Destroy(invasionPH.transform.GetChild(0).gameObject); 
			yield return 0;
		}
		
		yield return 0;
		
	}
		
}
