/*
 * Draws the command center's localized name as a white, centered, word-wrapped label just above
 * the object on screen. Each Update projects the transform to screen space, scales the label box
 * by camera height, refreshes the text when the language changes and picks a new font when the
 * pixel height changes. OnGUI draws the label only after the first Update has filled in the
 * rectangle.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

/*DEFINICION DEL NOMBRE DEL INTERFASE QUE SE MUESTRA EN LA ESCENA--------
*muestra el nombre de la interfase en la parte superior de esta
------------------------------------------------------------------------*/

public class CCNameOnScene : MonoBehaviour {
	
	private Vector3 screenPosition;
	private Camera mainCamera;
	
	/// <summary>
	/// Gap, in base-resolution pixels, between the projected point and the label's bottom edge.
	/// </summary>
	private float yOffSet = 60;
	private float newyOffset;
	
	private float newnameLeft;
	private float newnameTop;
	
	private float newnameWidth;
	private float newnameHeight;
	
	private Rect namePositionRect;
	
	private float reasonScr;
	
	//Datos del selbevel Language----
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	//------------------------------

	string ccName = " ";
	
	private GUIStyle nameStyle = new GUIStyle();
	
	private float nameWidth = 300;
	private float nameHeight = 50;
	
	//Para el tamaño de la letra-----------------------
	private AllFontsToGame allFontsToGame;
	
	private bool screenChanged;
	private Font currentFont;
	
	/// <summary>
	/// Offset added to every arial index, so a 600-pixel-high view uses arial[6].
	/// </summary>
	int increaseFont = 3;
	
	/// <summary>
	/// Starts at 0, so the first ChangeFonts call counts as a change and sets a font.
	/// </summary>
	private float lastScreenSize;
	private float screenHeight;
	//--------------------------------------------------
	
	private bool initializedVars;
	
	void Start () {
		
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		xmlTree = "selbevel_language/info_common_game/command_center/lang";
		
		nameStyle.wordWrap = true;
		nameStyle.clipping = TextClipping.Overflow;
		
		nameStyle.normal.textColor = Color.white;
		
		nameStyle.alignment = TextAnchor.MiddleCenter;	
	}
	
	void Update () {
		
		// WorldToScreenPoint measures y from the bottom; the next line flips it to the GUI's
		// top-left origin.
		screenPosition = mainCamera.WorldToScreenPoint(this.transform.position);
		//Para poder inventar la altura desde la parte de arriba (y no la de abajo)
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		// Scale against the base height: a view twice GUIBaseResolution.HEIGHT gives 2, making the
		// box 600 by 100 and the offset 120.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		newyOffset = yOffSet * reasonScr;
		
		screenHeight = mainCamera.pixelHeight;
		newnameWidth = nameWidth*reasonScr;
		newnameHeight = nameHeight*reasonScr;
		
		// Centers the box on x and puts its bottom edge yOffset above the point: at scale 1 with
		// the point at (500, 400) the rect is (350, 290, 300, 50).
		newnameLeft = screenPosition.x - (newnameWidth)/2;
		newnameTop = screenPosition.y - (newnameHeight + newyOffset);
		
		namePositionRect = new Rect(newnameLeft, newnameTop, newnameWidth, newnameHeight);
		
		CheckLanguage();
		ChangeFonts();
		
		// Set only after the rect exists, so OnGUI never draws at a default position.
		if (initializedVars == false) {
			initializedVars = true;
		}
	}
	
	void OnGUI() {
		
		if (initializedVars == false) {
			return;
		}
			
		GUI.depth = 100;
		GUI.Label(namePositionRect, ccName, nameStyle);
	}
		
	/// <summary>
	/// Three-stage language check: the first call copies SelbevelLanguages.currentLang (retrying
	/// while it is none), the next call loads the text, and afterwards any change of currentLang
	/// reloads the text and records the new value.
	/// </summary>
	void CheckLanguage() {
		
		if (currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;	
		}
		
		else if (currentLanguage != SelbevelLanguage.none && langLoaded == false) {
			ActualiceData();
			langLoaded = true;
		}
		
		if (langLoaded == true && currentLanguage != SelbevelLanguages.currentLang) {
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData () {
		
		// Reads the fixed XPath from the currently loaded language document; the node at that path
		// must exist there.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode( @xmlTree ); 
		
		ccName = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	//Metodos para cambiar la fuente en base a la resolucion
	//--------------------------------------------------------
	void ChangeFonts () {
		
		// The font is chosen only on frames where the pixel height differs from the previous
		// frame.
		if (mainCamera.pixelHeight == lastScreenSize) {
			screenChanged = false;
		}
		
		else {
			screenChanged = true;
		}
		
		lastScreenSize = mainCamera.pixelHeight;
		
		
		if (!screenChanged) {
			return;
		}
		
		
		// Height bands map to arial indices: 768 gives index 9, the 864 and 900 bands share index
		// 11, and below 480 no band matches, so the previous font stays.
		if ( (screenHeight >= 480) && (screenHeight < 576) ) {
			currentFont = allFontsToGame.arial[1 + increaseFont];
		}
		
		else if ( (screenHeight >= 576) && (screenHeight < 600) ) {
			currentFont = allFontsToGame.arial[2 + increaseFont];
		}
		
		else if ( (screenHeight >= 600) && (screenHeight < 720) ) {
			currentFont = allFontsToGame.arial[3 + increaseFont];
		}
		
		else if ( (screenHeight >= 720) && (screenHeight < 768) ) {
			currentFont = allFontsToGame.arial[5 + increaseFont];
		}
		
		else if ( (screenHeight >= 768) && (screenHeight < 800) ) {
			currentFont = allFontsToGame.arial[6 + increaseFont];
		}
		
		else if ( (screenHeight >= 800) && (screenHeight < 864) ) {
			currentFont = allFontsToGame.arial[7 + increaseFont];
		}
		
		else if ( (screenHeight >= 864) && (screenHeight < 900) ) {
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}
		
		else if ( (screenHeight >= 900) && (screenHeight < 960) ) {
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}
		
		else if ( (screenHeight >= 960) && (screenHeight < 1024) ) {
			currentFont = allFontsToGame.arial[9 + increaseFont];
		}
		
		else if (screenHeight >= 1024) {
			currentFont = allFontsToGame.arial[10 + increaseFont];
		}
		
		nameStyle.font = currentFont;
	}
	//--------------------------------------------------------
}
