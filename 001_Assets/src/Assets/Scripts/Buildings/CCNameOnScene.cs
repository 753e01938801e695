/*
 * Draws the localized command-center name as a label floating above the building. Each Update
 * reloads the text from the language XML when the chosen language changes. It also picks an Arial
 * size by screen height when the height changes, and it projects the transform into a GUI rect.
 * OnGUI draws nothing until the first Update has built that rect.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class CCNameOnScene : MonoBehaviour {
    
    Vector3 screenPosition;
    GUIStyle nameStyle = new GUIStyle();
    /// <summary>
    /// Number of pixels the label's top edge sits above the building's projected point.
    /// </summary>
    float yOffSet = 60;
    Camera mainCamera;
    float newyOffset;
    float nameWidth = 300;
    float nameHeight = 50;
    float newnameLeft;
    float newnameTop;
    float newnameWidth;
    float newnameHeight;
    Rect namePositionRect;
    
    float reasonScr;
    
    SelbevelLanguage currentLanguage;
    bool langLoaded;
    XmlNode infoNode;
    string xmlTree;
    string ccName = " ";
    
    AllFontsToGame allFontsToGame;
    bool screenChanged;
    Font currentFont;
    float lastScreenSize;
    float screenHeight;
    /// <summary>
    /// Added to every font index in ChangeFonts. The highest index is 10 + 3 = 13, so
    /// allFontsToGame.arial needs at least 14 entries.
    /// </summary>
    int increaseFont = 3;
    
    bool initializedVars;
	// Use this for initialization
	void Start () {
	    mainCamera = Camera.mainCamera;
	    
	    allFontsToGame = GameObject.Find( "AllFonts" ).GetComponent( typeof( AllFontsToGame ) ) as AllFontsToGame;
	    
	    xmlTree = "selbevel_language/info_common_game/command_center/lang";
		
		nameStyle.wordWrap = true;
		nameStyle.clipping = TextClipping.Overflow;
		nameStyle.normal.textColor = Color.white;
		nameStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void Update () {
		CheckLanguage();
		ChangeFonts();
		
		screenPosition = mainCamera.WorldToScreenPoint( transform.position );
		newnameLeft = screenPosition.x - nameWidth / 2;
		// GUI y grows downward while screen y grows upward, so y is flipped against pixelHeight
		// and then raised. For example, with pixelHeight 768 and y 500, the top is 768 − 500 − 60
		// = 208.
		newnameTop = mainCamera.pixelHeight - screenPosition.y - yOffSet;
		namePositionRect = new Rect( newnameLeft, newnameTop, nameWidth, nameHeight );
		initializedVars = true;
	}
	
	void OnGUI () {
	    
		if (!initializedVars)
			return;
			
		GUI.depth = 100;
		GUI.Label(namePositionRect, ccName, nameStyle);
	}
	
	/// <summary>
	/// The update is two-step. The first frame that sees a language only stores it, and the next
	/// frame loads the text. After that, any change reloads the text and then stores the new
	/// language.
	/// </summary>
	void CheckLanguage() {
	    
	    if ( currentLanguage == SelbevelLanguage.none ) {
	        currentLanguage = SelbevelLanguages.currentLang;
	    } else if ( currentLanguage != SelbevelLanguage.none && !langLoaded ) {
	        ActualiceData();
	        langLoaded = true;
	    }

		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang ) {
			ActualiceData();
	        currentLanguage = SelbevelLanguages.currentLang;
		}
	    
	}
	
	void ActualiceData() {
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		// InnerText joins all the text inside the node found at xmlTree.
		ccName = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
    
    // resize fonts
	void ChangeFonts() {
		
		// lastScreenSize starts at 0, so the first call always counts as a change and picks a
		// font.
		if ( mainCamera.pixelHeight == lastScreenSize ) {
			screenChanged = false;
		} else {
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		screenHeight = mainCamera.pixelHeight;
		
		if ( !screenChanged)
			return;
				
		// A height of 700 gives index 3 + 3 = 6. Heights from 864 to 959 share index 11, and index
		// 7 is never used. Heights below 480 match no branch, so the previous font is kept, or the
		// style's default on the first call.
		if ( screenHeight >= 480 && screenHeight < 576 ) {
			
			currentFont = allFontsToGame.arial[1 + increaseFont];
		} else if ( screenHeight >= 576 && screenHeight < 600  ) {
			
			currentFont = allFontsToGame.arial[2 + increaseFont];
		} else if ( screenHeight >= 600 && screenHeight < 720 ) {
			
			currentFont = allFontsToGame.arial[3 + increaseFont];
		}  else if ( screenHeight >= 720 && screenHeight < 768 ) {
			
			currentFont = allFontsToGame.arial[5 + increaseFont];
		} else if ( screenHeight >= 768 && screenHeight < 800 ) {
			
			currentFont = allFontsToGame.arial[6 + increaseFont];
		} else if ( screenHeight >= 800 && screenHeight < 864 ) {
			
			currentFont = allFontsToGame.arial[7 + increaseFont];
		} else if ( screenHeight >= 864 && screenHeight < 900 ) {
			
			currentFont = allFontsToGame.arial[8 + increaseFont];
		} else if ( screenHeight >= 900 && screenHeight < 960 ) {
			
			currentFont = allFontsToGame.arial[8 + increaseFont];
		} else if ( screenHeight >= 960 && screenHeight < 1024 ) {
			
			currentFont = allFontsToGame.arial[9 + increaseFont];
		} else if ( screenHeight >= 1024 ) {
			
			currentFont = allFontsToGame.arial[10 + increaseFont];
		}
		
		nameStyle.font = currentFont;
	}
}
