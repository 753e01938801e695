/*
 * Shows a loading screen: a black backdrop, a letterboxed image and a localized caption with
 * animated dots, then adds a scene. Start configures the caption style, looks up the loading
 * camera, the font holder and the language controller, and starts three coroutines. One waits for
 * the caption text, one cycles the dots, and one destroys the font and language objects and then
 * loads levelToLoad two seconds later. Each frame, Update recomputes the screen factor, fits the
 * image and caption box to the camera, watches for language changes and picks a font when the
 * camera height changes. OnGUI draws from those results.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class LoadingScreen : MonoBehaviour {

    public Texture2D blackBkgr;
    public Texture2D image;
    public string levelToLoad;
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
    private SelbevelLanguage currentLanguage;
    private bool langLoaded;
    private XmlNode infoNode;
    private string xmlTree;
    private string info;
    private bool dataLoaded;
    private string pointsAnimated;

    // Variables to use font generic
    private Camera mainCamera;
    private float reasonScr;
    /// <summary>
    /// This offset is added to every font index in ChangeFonts, which shifts each choice to a later
    /// entry in allFontsToGame.arial.
    /// </summary>
    private int fontIncrease = 6;
    /// <summary>
    /// Caption box metrics in base-resolution units. CheckImageSize scales them by the fitted image
    /// height.
    /// </summary>
    private float labelBkgrTop = 485;
    private float labelBkgrWidth = 300;
    private float labelBkgrHeight = 50;
    public GUIStyle labelBkgrStyle;
    private float newLabelBkgrTop;
    private float newLabelBkgrLeft;
    private float newLabelBkgrWidth;
    private float newLabelBkgrHeight;
    private GUIStyle labelTitleStyle = new GUIStyle();
    private float labelTitleLeft;
    private float labelTitleTop;
    private float labelTitleWidth;
    private float labelTitleHeight;
    private GameObject allFonts;
    private Font currentFont;
    private GameObject languageController;
    private AllFontsToGame allFontsToGame;
    private bool screenChanged;
    private float lastScreenSize;
	
    void Start() {
        // WaitForSeconds uses scaled time, so a time scale of zero would stall all three
        // coroutines; resetting it to 1 keeps them running.
        Time.timeScale = 1;
		
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Overflow;
        labelTitleStyle.normal.textColor = Color.white;
        labelTitleStyle.alignment = TextAnchor.UpperLeft;
		
		mainCamera = GameObject.Find("LoadingCamera").gameObject.camera;
        allFonts = GameObject.Find("AllFonts");
        allFontsToGame = allFonts.GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
        languageController = GameObject.Find("LanguageController");
        xmlTree = "selbevel_language/info_common_game/loading/lang";
        StartCoroutine(ActualiceData());
        StartCoroutine(AnimatePointsLoading());
        StartCoroutine(LoadLevel());

        // These global flags are read by the visor buttons' OnGUI, which draws and acts only while
        // they are set.
        GUIProperties.ON_SCREEN = true;
        GUIProperties.QUESTS_ON_SCREEN = true;
        GUIProperties.FUNCTIONS_ACTIVE = true;
	}
	
	
    void Update() {
		
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
        // The order matters: CheckImageSize sets screenWidth and screenHeight, and ChangeFonts
        // reads them in the same frame.
        CheckImageSize();
        CheckLanguage();
        ChangeFonts();
    }

    private void CheckImageSize() {

        screenWidth = mainCamera.pixelWidth;
        screenHeight = mainCamera.pixelHeight;
        screenAspect = (screenWidth / screenHeight);
        bkgrWidth = image.width;
        bkgrHeight = image.height;
        bkgrAspect = (bkgrWidth / bkgrHeight);

        // 4:3 = 1.333..., 3:2 = 1.5, 16:10 = 1.6, 16:9 = 1.777..., 5:4 = 1.25
        if(screenAspect < bkgrAspect) {
            newbkgrWidth = screenWidth;
            newbkgrHeight = newbkgrWidth * bkgrHeight / bkgrWidth;
        }
        else {
            newbkgrHeight = screenHeight;
            newbkgrWidth = newbkgrHeight * bkgrWidth / bkgrHeight;
        }

        newLeftReference = (screenWidth - newbkgrWidth) / 2;
        newTopReference = (screenHeight - newbkgrHeight) / 2;
        newWidthReference = newbkgrWidth;
        newHeightReference = newbkgrHeight;
        imgRct = new Rect(newLeftReference, newTopReference, newWidthReference, newHeightReference);
	
        // The caption box's top and size follow the fitted image height, so the box keeps its
        // place on the image. Horizontally, it is centred on the camera width rather than on the
        // image.
        newLabelBkgrTop = newTopReference + labelBkgrTop * (newHeightReference / GUIBaseResolution.HEIGHT);
        newLabelBkgrWidth = labelBkgrWidth * (newHeightReference / GUIBaseResolution.HEIGHT);
        newLabelBkgrHeight = labelBkgrHeight * (newHeightReference / GUIBaseResolution.HEIGHT);
        newLabelBkgrLeft = (mainCamera.pixelWidth - newLabelBkgrWidth) / 2;

        // The text is inset inside the caption box by amounts scaled by camera height.
        labelTitleLeft = newLabelBkgrLeft + 15 * reasonScr;
        labelTitleTop = newLabelBkgrTop + 4 * reasonScr;
        labelTitleWidth = newLabelBkgrWidth - 20 * reasonScr;
        labelTitleHeight = newLabelBkgrHeight - 20 * reasonScr;
    }

    void OnGUI() {
        GUI.depth = -200;
        // Depth -200 draws this in front of GUI with higher depth values. Black fills the whole
        // camera before the image so the letterbox bars come out black.
        GUI.DrawTexture(mainCamera.pixelRect, blackBkgr, ScaleMode.StretchToFill);
        GUI.DrawTexture(imgRct, image, ScaleMode.StretchToFill);
        GUI.Label(new Rect(newLabelBkgrLeft, newLabelBkgrTop, newLabelBkgrWidth, newLabelBkgrHeight), string.Empty, labelBkgrStyle);

        // The caption appears only after ActualiceData has found its node.
        if(dataLoaded) {
            GUI.Label(new Rect(labelTitleLeft, labelTitleTop, labelTitleWidth, labelTitleHeight), info + pointsAnimated, labelTitleStyle);
        }
    }

    private void CheckLanguage() {
		
        // While the stored language is none, this only copies the current language. On the next
        // frame it loads the text once. After that, any change in SelbevelLanguages.currentLang
        // reloads the text and records the new language.
        if(currentLanguage == SelbevelLanguage.none) {
            currentLanguage = SelbevelLanguages.currentLang;
        }
        else if(currentLanguage != SelbevelLanguage.none && !langLoaded) {
            StartCoroutine(ActualiceData());
            langLoaded = true;
        }
		
        if(langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
            StartCoroutine(ActualiceData());
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }
	
    private IEnumerator ActualiceData() {
        infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
        // The node is polled every frame until the current language XML contains it, so a caption
        // requested before the language data is ready simply waits.
        while(infoNode == null) {
            infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
            yield return 0;			
        }		
		
        info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
        dataLoaded = true;
    }

    private void ChangeFonts() {
		
        // lastScreenSize starts at zero, so the first frame with a nonzero camera height counts as
        // a change and picks a font.
        if(mainCamera.pixelHeight == lastScreenSize) {
            screenChanged = false;
        }
        else {
            screenChanged = true;
        }

        lastScreenSize = mainCamera.pixelHeight;

        if(!screenChanged) {
            return;
        }
		
        // Adjust text size
        if(screenHeight >= 480 && screenHeight < 576 && currentFont != allFontsToGame.arial[1 + fontIncrease]) {
            currentFont = allFontsToGame.arial[1 + fontIncrease];
        }
        else if(screenHeight >= 576 && screenHeight < 600 && currentFont != allFontsToGame.arial[2 + fontIncrease]) {
            currentFont = allFontsToGame.arial[2 + fontIncrease];
        }
        else if(screenHeight >= 600 && screenHeight < 720 && currentFont != allFontsToGame.arial[3 + fontIncrease]) {
            currentFont = allFontsToGame.arial[3 + fontIncrease];
        }
        else if(screenHeight >= 720 && screenHeight < 768 && currentFont != allFontsToGame.arial[5 + fontIncrease]) {
            currentFont = allFontsToGame.arial[11 + fontIncrease];
        }
        else if(screenHeight >= 768 && screenHeight < 800 && currentFont != allFontsToGame.arial[6 + fontIncrease]) {

            if(screenWidth == 1024) {
                currentFont = allFontsToGame.arial[6 + fontIncrease];
            }
            else {
                currentFont = allFontsToGame.arial[11 + fontIncrease];
            }
        }
        else if(screenHeight >= 800 && screenHeight < 864 && currentFont != allFontsToGame.arial[7 + fontIncrease]) {
            currentFont = allFontsToGame.arial[11 + fontIncrease];
        }
        else if(screenHeight >= 864 && screenHeight < 900 && currentFont != allFontsToGame.arial[8 + fontIncrease]) {
            currentFont = allFontsToGame.arial[12 + fontIncrease];
        }
        else if(screenHeight >= 900 && screenHeight < 960 && currentFont != allFontsToGame.arial[8 + fontIncrease]) {
            currentFont = allFontsToGame.arial[14 + fontIncrease];
        }
        else if(screenHeight >= 960 && screenHeight < 1024 && currentFont != allFontsToGame.arial[9 + fontIncrease]) {
            currentFont = allFontsToGame.arial[13 + fontIncrease];
        }
        else if(screenHeight >= 1024 && currentFont != allFontsToGame.arial[10 + fontIncrease]) {
            currentFont = allFontsToGame.arial[14 + fontIncrease];
        }
		
        labelTitleStyle.font = currentFont;
    }
	
    private IEnumerator AnimatePointsLoading() {
        float delay = 0.3f;
        while(true) {
            // Shows one to five dots and then none, 0.3 s per step, so a full cycle takes 1.8 s.
            pointsAnimated = ".";
            yield return new WaitForSeconds(delay);
            pointsAnimated = "..";
            yield return new WaitForSeconds(delay);
            pointsAnimated = "...";
            yield return new WaitForSeconds(delay);
            pointsAnimated = "....";
            yield return new WaitForSeconds(delay);
            pointsAnimated = ".....";
            yield return new WaitForSeconds(delay);
            pointsAnimated = string.Empty;
            yield return new WaitForSeconds(delay);
        }
    }
	
    private IEnumerator LoadLevel() {
        yield return new WaitForSeconds(1.0f);
        // The font and language objects are destroyed one second in, and the scene is added after
        // another second. Because the load is additive, this loading screen stays in place.
        Destroy(allFonts);
        Destroy(languageController);
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevelAdditive(levelToLoad);
    }	
}
