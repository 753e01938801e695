/*
 * Draws the pause control as a localized label beside an image button. A press plays the click
 * sound and sets the pause request flag on the PauseGame component of MasterGameGO. Each Update
 * refreshes the scale ratio and screen height, then calls UpdateOnScreenChanged. It then refreshes
 * the label text from the language XML and, when the camera height changes, picks a label font by
 * height band, so OnGUI draws with this frame's values.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public partial class PauseBtn : MonoBehaviour 
{
	//Style del imagenButton
	public GUIStyle lblStyle;
	public GUIStyle buttonStyleImg;
	private float right = 123.0f;
	private float top = 27.0f;
	private float width = 90.0f;
	private float widthImg = 25.0f;
	private float heightImg = 25.0f;
	private float leftLabel = 22.0f;
	/// <summary>
	/// topLabel, leftImg and topImg have no initializer and start at 0.
	/// </summary>
	private float topLabel;
	private float widthLabel = 67.0f;
	private float heightLabel = 25.0f;
	
	
	private float newRight;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	//Posición para el Boton que actua como imagen
	private float leftImg;
	private float topImg;
	private Rect buttonRectImg;
	
	private float newLeftImg;
	private float newTopImg;
	private float newWidthImg;
	private float newHeightImg;
	
	//Posición para el Label ó boton que hace la función de label.
	private Rect buttonRectLabel;
	
	private float newLeftLabel;
	private float newTopLabel;
	private float newWidthLabel;
	private float newHeightLabel;
	
	
	private Camera mainCamera;
	
	private float reasonScr;
	
	PauseGame pauseGame;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string infoBtn = " ";
	private string xmlTree = "selbevel_language/teachers/pausebtn/lang";
	
	AllFontsToGame allFontsToGame;
	bool screenChanged;
	private Font currentFont;
	float lastScreenSize;
	
	float screenHeight;
	
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		
		// The click handler writes to this component, so a missing MasterGameGO object or
		// PauseGame component makes the first click throw.
		pauseGame = GameObject.Find("MasterGameGO").GetComponent(typeof(PauseGame)) as PauseGame;
		
		//Configuración predeterminada de los Styles.
		lblStyle.wordWrap = true;
		lblStyle.clipping =  TextClipping.Clip;
		lblStyle.normal.textColor = Color.white;
		// LowerLeft alignment keeps the wrapped text on the bottom edge of the label rect.
		lblStyle.alignment = TextAnchor.LowerLeft;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		xmlTree = "selbevel_language/teachers/pausebtn/lang";
	}
	
	void Update () 
	{
		//Logica que calcula los factores de correción en función de la resolución original y la resolución actual.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		// screenHeight is set before ChangeFonts reads it to pick a band.
		screenHeight = mainCamera.pixelHeight; 
		
		//To control if screen changes
		UpdateOnScreenChanged();
		
		// Here the language check runs before the font check, the reverse of CleanBtn. Neither
		// step reads what the other writes.
		CheckLanguage();
		
		ChangeFonts();
	}
	
	void OnGUI()
	{
		if (!GUIProperties.ON_SCREEN)
			return;
		
		// At depth -1 the control is drawn above the panels at depth 10.
		GUI.depth = -1;
		
		// The label takes no input, and only the image button reacts to clicks.
		GUI.Label(buttonRectLabel, infoBtn, lblStyle);
		if(GUI.Button(buttonRectImg, "", buttonStyleImg))
		{
			SoundsFXUtil.fx_click02.audio.Play();
			
			// The flag is only raised here, and nothing in this class clears it.
			pauseGame.bIsGuiBtnPause = true;
		}
	}
	
	/// <summary>
	/// The first call with no stored language copies the current one, and the next call loads the
	/// text. Later calls reload it when SelbevelLanguages.currentLang changes. With the language at
	/// none, the label stays a single space.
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
		// If the pausebtn path is absent, SelectSingleNode returns null and InnerText throws.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		infoBtn = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// The bands are used with no offset. A height of 700 selects arial[3], and heights of 1024 or
	/// more select arial[10]. The search runs only when the camera height differs from the last
	/// call, and lastScreenSize starts at 0.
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
		    lblStyle.font != allFontsToGame.arial[1])
		{
			currentFont = allFontsToGame.arial[1];
		}
		//576 * 1024
		else if (screenHeight >= 576 && screenHeight < 600 && 
		         lblStyle.font != allFontsToGame.arial[2])
		{
			currentFont = allFontsToGame.arial[2];
		}
		//600 * 600, 600 * 1024
		else if (screenHeight >= 600 && screenHeight < 720 && 
		         lblStyle.font != allFontsToGame.arial[3])
		{		
			currentFont = allFontsToGame.arial[3];
		}
		//720 * 1280
		else if (screenHeight >= 720 && screenHeight < 768 && 
		         lblStyle.font != allFontsToGame.arial[5])
		{
			currentFont = allFontsToGame.arial[5];
		}

		//768 * 1280, 768 * 1366
		else if (screenHeight >= 768 && screenHeight < 800 && 
		         lblStyle.font != allFontsToGame.arial[6])
		{
			currentFont = allFontsToGame.arial[6];
		}

		//800 * 1280
		else if (screenHeight >= 800 && screenHeight < 864 && 
		         lblStyle.font != allFontsToGame.arial[7])
		{
			currentFont = allFontsToGame.arial[7];
		}

		//864 * 1024
		else if (screenHeight >= 864 && screenHeight < 900 && 
		         lblStyle.font != allFontsToGame.arial[8])
		{
			currentFont = allFontsToGame.arial[8];
		}
		
		//900 * 1440
		else if (screenHeight >= 900 && screenHeight < 960 && 
		         lblStyle.font != allFontsToGame.arial[8])
		{
			// Heights from 864 to 959 both get arial[8].
			currentFont = allFontsToGame.arial[8];
		}
		
		//960 * 1280
		else if (screenHeight >= 960 && screenHeight < 1024 && 
		         lblStyle.font != allFontsToGame.arial[9])
		{
			currentFont = allFontsToGame.arial[9];
		}
		
		//1024 * 1440
		else if (screenHeight >= 1024 && 
		         lblStyle.font != allFontsToGame.arial[10])
		{
			currentFont = allFontsToGame.arial[10];
		}
		
		// This is assigned even when no band matched, such as below 480. currentFont then keeps
		// its earlier value, which is null until one band has matched.
		lblStyle.font = currentFont;
	}
	
}
