/*
 * Draws an animated image and localized text in the InfoLabelGUI rectangle while entradaGlucosa
 * and specialInfo are set on the shared InfoLabelController. Each frame Update first gives way to
 * glicolisis, then lays out the panel, refreshes the language text and, on the first true frame,
 * arms a 10-second DeactivateInfo that clears entradaGlucosa. InfoGlicolisis applies the same rule
 * the other way round, so at most one of the two panels draws.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class InfoEntradaGlucosa : MonoBehaviour {

    private InfoLabelController infoLabelController; 	
    private InfoLabelGUI infoLabelGUI;					
    private float newLeft, newTop, newWidth, newHeight; 
    /// <summary>
    /// True while a DeactivateInfo timer is pending, so each activation arms only one timer.
    /// </summary>
    public bool timerChecked = false;                   
    private SelbevelLanguage currentLanguage;				
    private bool langLoaded = false;					
    private XmlNode infoNode;							
    private string xmlTree;								
    private string info;								
    private Camera mainCamera;                          

    private GUIStyle labelStyle = new GUIStyle();

    private Texture anim = null;                         // trigger image
    public Texture[] images = null;                     // layer images
    private float sizeAspectImg = 0.72f;                // Aspect image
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
        
        xmlTree = "selbevel_language/info_label/entradaglucosaoverride/lang";

        // AnimateImages sets anim to images[0] before its first yield, so anim is ready on the
        // next line. images must be non-empty.
        StartCoroutine(AnimateImages());
        widthImg = anim.width * sizeAspectImg;
        heightImg = anim.height * sizeAspectImg;
	}
	
	// Update is called once per frame
	void Update () {
        // If glicolisis is set, this panel clears its own flag and skips layout, text and timer
        // for the frame. If both flags are set together, whichever of the two scripts updates
        // first gives way. A pending timer still fires later and resets timerChecked.
        if (infoLabelController.glicolisis) {
            infoLabelController.entradaGlucosa = false;
            return;
        }
        UpdateOnScreenChanged();        
        CheckLanguage();

        if (infoLabelController.entradaGlucosa && timerChecked == false) {
            StartCoroutine(DeactivateInfo());
            timerChecked = true;
        }
	}    
    
    // Update en pantalla
    void UpdateOnScreenChanged() {
        labelStyle.font = infoLabelGUI.currentFont;
        
        // A 15-unit margin on each side, scaled by camera pixel height over
        // GUIBaseResolution.HEIGHT.
        newLeft = infoLabelGUI.newLeft + 15 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newTop = infoLabelGUI.newTop + 15 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newWidth = infoLabelGUI.newWidth - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newHeight = infoLabelGUI.newHeight - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        
        newWidthImg = widthImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newHeightImg = heightImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        // Centres the image: newWidth 400 and newWidthImg 100 start it 150 right of newLeft.
        newLeftImg = newLeft + (newWidth - newWidthImg)/2;
        newTopImg = newTop + 10 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
    }

    /// <summary>
    /// Text loads one call after the language is first seen. The xmlTree node must exist, or
    /// InnerText is read from a null node and throws.
    /// </summary>
    void CheckLanguage() {
        if (currentLanguage == SelbevelLanguage.none) {
            currentLanguage = SelbevelLanguages.currentLang;
        } else if (currentLanguage != SelbevelLanguage.none && langLoaded == false) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
            langLoaded = true;
        }

        // Picks up any later language switch.
        if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }
    // Pinta
	void OnGUI () {
        if (!GUIProperties.ON_SCREEN) return;
	    
        GUI.depth = -1;
        // Draws nothing while glicolisis is set, matching the early return in Update.
        if (infoLabelController.glicolisis) return;

        if (infoLabelController.entradaGlucosa && infoLabelController.specialInfo) {
            GUI.DrawTexture(new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg), anim);
            GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight), info, labelStyle);
		}

	}

    // Corutinas
    IEnumerator DeactivateInfo() {
        // Clearing the flag hides the panel and pauses the animation.
        yield return new WaitForSeconds(10f);
        infoLabelController.entradaGlucosa = false;
        timerChecked = false;
    }

    IEnumerator AnimateImages() {
        float delay = 0.5f;
        int imageIndex = 0;
        
        // Inicializamos imagen
        anim = images[imageIndex];

        while (true) {
            // Advances one image every 0.5 seconds while shown, wrapping to 0 at images.Length,
            // and otherwise checks again each frame.
            if (infoLabelController.entradaGlucosa && infoLabelController.specialInfo) { 
                yield return new WaitForSeconds(delay);
                imageIndex += 1;
                if (imageIndex == images.Length)
                    imageIndex = 0;
                
                anim = images[imageIndex];
            }
            yield return 0;
        }
    }

}
