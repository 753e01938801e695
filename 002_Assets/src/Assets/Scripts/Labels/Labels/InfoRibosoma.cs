/*
 * Shows a fixed image and localized text in the rectangle of the InfoLabelGUI on the same object
 * whenever the shared InfoLabelController has ribosomaSelected set. Update recomputes the layout
 * from that rectangle and the camera height, and keeps the text in step with the current language.
 * Nothing here clears the flag, so the panel stays as long as the flag does.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class InfoRibosoma : MonoBehaviour {

    private InfoLabelController infoLabelController; 	
    private InfoLabelGUI infoLabelGUI;					
    private float newLeft, newTop, newWidth, newHeight; 
    private SelbevelLanguage currentLanguage;				
    private bool langLoaded = false;					
    private XmlNode infoNode;							
    private string xmlTree;								
    private string info;								
    private Camera mainCamera;                          

    private GUIStyle labelStyle = new GUIStyle();

    public Texture image = null;
    private float sizeAspectImg = 0.72f;
    private float widthImg, heightImg, newWidthImg, newHeightImg, newLeftImg, newTopImg;

    // Use this for initialization
	void Start () {
        mainCamera = Camera.mainCamera;

        infoLabelController = GameObject.Find("CommonInfoController").
            GetComponent(typeof(InfoLabelController)) as InfoLabelController;

        infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
        
        labelStyle.wordWrap = true;
        labelStyle.clipping = TextClipping.Overflow;
        labelStyle.normal.textColor = Color.white;
        labelStyle.alignment = TextAnchor.UpperLeft;

        xmlTree = "selbevel_language/info_label/ribosomaselected/lang";

        // image must be assigned before Start. Its pixel size times 0.72 is the base size, e.g.
        // 200x100 becomes 144x72.
        widthImg = image.width * sizeAspectImg;
        heightImg = image.height * sizeAspectImg;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateOnScreenChanged();        
        CheckLanguage();        
	}
    
    // Update en pantalla
    void UpdateOnScreenChanged() {
        labelStyle.font = infoLabelGUI.currentFont;
        
        // The text is inset 15 units on every side, with units scaled by camera pixel height over
        // GUIBaseResolution.HEIGHT.
        newLeft = infoLabelGUI.newLeft + 15 * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
        newTop = infoLabelGUI.newTop + 15 * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
        newWidth = infoLabelGUI.newWidth - 30 * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
        newHeight = infoLabelGUI.newHeight - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        newWidthImg = widthImg * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
        newHeightImg = heightImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        // Right-aligns the image in the text area, 5 units below its top: newWidth 400 and
        // newWidthImg 100 start it 300 right of newLeft.
        newLeftImg = newLeft + newWidth - newWidthImg;
        newTopImg = newTop + 5 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
    }

    /// <summary>
    /// Text loads one call after the language is first seen. The xmlTree node must exist, since a
    /// null from SelectSingleNode makes InnerText throw.
    /// </summary>
    void CheckLanguage() {
        if (currentLanguage == SelbevelLanguage.none) {
                currentLanguage = SelbevelLanguages.currentLang;
        } else if (currentLanguage != SelbevelLanguage.none && langLoaded == false) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
            langLoaded = true;
        }

        // Reloads the text after any language switch.
        if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }
    // Pinta
	void OnGUI () {
        if (!GUIProperties.ON_SCREEN) return;
	    
        // A lower depth draws over other GUI, and the image goes first so the text overlays it.
        GUI.depth = -1;

        if (infoLabelController.ribosomaSelected) {
            GUI.DrawTexture(new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg), image);
            GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight), info, labelStyle);
		}
	}
}
