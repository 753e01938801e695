/*
 * Shows a localized glycolysis info text with a looping image animation inside the area laid out
 * by the sibling InfoLabelGUI, but only while the shared InfoLabelController has glicolisis and
 * specialInfo set. Start caches the components and starts the animation coroutine. Each Update
 * rescales the layout to the camera height and reloads the text when the language changes. Once
 * per activation, Update also starts a ten-second timer that clears glicolisis. While
 * entradaGlucosa is set, the panel is hidden and glicolisis is forced off.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class InfoGlicolisis : MonoBehaviour {

    private InfoLabelController infoLabelController;
    private InfoLabelGUI infoLabelGUI;
    private GUIStyle labelStyle = new GUIStyle();
    private float newLeft;
    private float newTop;
    private float newWidth;
    private float newHeight;
    /// <summary>
    /// Keeps Update from starting a second DeactivateInfo while one is still pending; that
    /// coroutine resets it.
    /// </summary>
    public bool timerChecked;

    private SelbevelLanguage currentLanguage;
    private bool langLoaded;
    private XmlNode infoNode;
    private string xmlTree;
    private string info;

    private Camera mainCamera;

    private Texture anim;
    public Texture[] images;
    /// <summary>
    /// Scale applied to the texture's pixel size before the screen-height scaling.
    /// </summary>
    private float sizeAspectImg = 0.72f;
    private float widthImg;
    private float heightImg;
    private float newWidthImg;
    private float newHeightImg;
    private float newLeftImg;
    private float newTopImg;

    void Start() {
        mainCamera = Camera.mainCamera;
        infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
        infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
        labelStyle.wordWrap = true;
        labelStyle.clipping = TextClipping.Overflow;
        labelStyle.normal.textColor = Color.white;
        labelStyle.alignment = TextAnchor.UpperLeft;
        xmlTree = "selbevel_language/info_label/glicolisisoverride/lang";
        // AnimateImages runs up to its first yield right away, so anim already holds images[0]
        // when its size is read below.
        StartCoroutine(AnimateImages());
        widthImg = anim.width*sizeAspectImg;
        heightImg = anim.height*sizeAspectImg;
    }
	
	void Update () {
        // Forcing glicolisis off every frame means no timer starts and OnGUI draws nothing while
        // glucose entry is active.
        if (infoLabelController.entradaGlucosa) {
            infoLabelController.glicolisis = false;
            return;
        }
        UpdateOnScreenChanged();
        CheckLanguage();
        if (infoLabelController.glicolisis && !timerChecked) {
            StartCoroutine(DeactivateInfo());
            timerChecked = true;
        }
	}

    /// <summary>
    /// While currentLanguage equals CA, this only copies SelbevelLanguages.currentLang. The text is
    /// first loaded once it holds another value. After that, any change of currentLang reloads the
    /// text from lang_current.
    /// </summary>
    void CheckLanguage() {
        if (currentLanguage == SelbevelLanguage.CA) {
            currentLanguage = SelbevelLanguages.currentLang;
        }
        else if (currentLanguage != SelbevelLanguage.CA && !langLoaded) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
            langLoaded = true;
        }
        if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }

    void UpdateOnScreenChanged() {
        labelStyle.font = infoLabelGUI.currentFont;
        // Offsets are base-resolution units scaled by pixelHeight/GUIBaseResolution.HEIGHT. For
        // example, at twice the base height the 15-unit inset becomes 30 pixels, and width and
        // height shrink by twice the inset so the margins stay equal.
        newLeft = infoLabelGUI.newLeft + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
        newTop = infoLabelGUI.newTop + 15 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newWidth = infoLabelGUI.newWidth - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newHeight = infoLabelGUI.newHeight - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newWidthImg = widthImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newHeightImg = heightImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        // Centres the image horizontally in the inset text area and places it 10 scaled units
        // below that area's top.
        newLeftImg = newLeft + (newWidth - newWidthImg) / 2;
        newTopImg = newTop + 10 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
    }

    void OnGUI() {
        if (!GUIProperties.ON_SCREEN) {
            return;
        }
        if (infoLabelController.entradaGlucosa) return;
        // A lower depth draws this GUI in front of GUI scripts with a higher depth.
        GUI.depth = -1;
        Rect placeImg;
        Rect place;
        // Miro si es este el info que debe aparecer y si se trata del especial o no
        if (infoLabelController.glicolisis && infoLabelController.specialInfo) {
            placeImg = new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg);
            GUI.DrawTexture(placeImg, anim);
            place = new Rect(newLeft, newTop, newWidth, newHeight);
            GUI.Label(place, info, labelStyle);
        }
    }

    /// <summary>
    /// Also rearms timerChecked, so a later activation gets its own timer.
    /// </summary>
    IEnumerator DeactivateInfo() {
        yield return new WaitForSeconds(10);
        infoLabelController.glicolisis = false;
        timerChecked = false;
    }

    IEnumerator AnimateImages() {
        float animationTime = 0.5f;
        int i = 0;
        anim = images[i];
        // Steps to the next image every half second only while the panel is visible, and wraps to
        // index 0 after the last one. Otherwise it yields each frame and keeps the current image.
        while (true) {
            if (infoLabelController.glicolisis && infoLabelController.specialInfo) {
                yield return new WaitForSeconds(animationTime);
                i++;
                if (i == images.Length) i = 0;
                anim = images[i];
            }
            yield return 0;
        }
    }
}
