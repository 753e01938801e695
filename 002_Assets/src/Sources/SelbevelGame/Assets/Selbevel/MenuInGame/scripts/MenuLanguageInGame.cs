/*
 * Draws the pause menu's language screen with Unity's immediate-mode GUI. The player picks one
 * language from a drop-down list, then saves it to the options file and makes it the active
 * setting. Update and OnGUI do nothing unless the game is paused on the Language screen of the
 * MenuInGame component on the same object; that component also supplies the styles and the base
 * rectangle every control is placed in. Each visible frame, Update reloads translated text when
 * the global language changes, rescales all rectangles from base-resolution offsets, and tests
 * whether the mouse is over the open list; OnGUI then draws with those values. The languages and
 * selbevel_languages arrays share indices, so a click on option i picks both a display name and
 * its enum value.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class MenuLanguageInGame : MonoBehaviour
{
    /// <summary>
    /// Placeholders; Start replaces all three with the shared styles from MenuInGame.
    /// </summary>
    private GUIStyle labelTitleStyle = new GUIStyle();
    private GUIStyle labelStyle = new GUIStyle();
    private GUIStyle btnStyle = new GUIStyle();

    /// <summary>
    /// Translated texts start as a single space and are filled from the language XML by
    /// ActualiceData.
    /// </summary>
    private string labelMenu = " ";
    private string labelLang = " ";
    private string btnBack = " ";
    private string btnApply = " ";
    private string btnAccept = " ";
    /// <summary>
    /// Style of the button that shows the chosen language and opens or closes the list; its font
    /// and padding are overwritten each visible frame.
    /// </summary>
    public GUIStyle currentResLabel;

    
    private MenuInGame menuInGame;
    private Camera mainCamera;
    private float reasonScr;
    /// <summary>
    /// Layout values are in base-resolution units relative to baseRect; UpdateOnScreenChanged
    /// multiplies them by reasonScr.
    /// </summary>
    private float lblMenuTop = 70f;
    private float lblMenuWidth = 600f;
    private float lblMenuHeight = 50f;
    
    private float lblLangLeft = 150f;
    private float lblLangTop = 140f;
    private float lblLangWidth = 200f;
    private float lblLangHeight = 50f;

    private float resLabelLeft = 335f;
    private float resLabelTop = 140f;
    private float resLabelWidth = 160f;
    private float resLabelHeight = 20f;

    /// <summary>
    /// Text inset of the selected-language button and of each list entry, scaled and then truncated
    /// to whole pixels.
    /// </summary>
    private float padResLabelLeft = 15f;
    private float padResLabelTop = 1f;

    private float backBtnLeft = 150f;
    private float backBtnTop = 330f;
    private float backBtnWidth = 90f;
    private float backBtnHeight = 25f;

    private float applyBtnLeft = 275f;
    private float applyBtnTop = 330f;
    private float applyBtnWidth = 90f;
    private float applyBtnHeight = 25f;

    private float acceptBtnLeft = 400f;
    private float acceptBtnTop = 330f;
    private float acceptBtnWidth = 90f;
    private float acceptBtnHeight = 25f;
    /// <summary>
    /// Pending choice, kept as a display name and an enum value; only SaveOptions and ApplyChanges
    /// make it take effect.
    /// </summary>
    public string languageToApply;
    public SelbevelLanguage selbevel_languageToApply;
    private bool listExpanded = false;
    public GUIStyle labelDisplayed;
    /// <summary>
    /// One rectangle per language, stacked under the selected-language button.
    /// </summary>
    private Rect[] optionsRect;

    private SelbevelLanguage currentLanguage;
    private bool langLoaded = false;
    /// <summary>
    /// Stays null until ActualiceData runs, which holds back CheckCurrentLanguage.
    /// </summary>
    private XmlNode infoNode;
    private string xmlTree;
    private string[] languages;
    private SelbevelLanguage[] selbevel_languages;

    private Rect baseRect;
    /// <summary>
    /// True while the mouse is over the open list; OnGUI then draws the three bottom buttons as
    /// plain labels.
    /// </summary>
    private bool onLangOption = false;
    /// <summary>
    /// Cleared when leaving or applying, so the next visible Update re-syncs the selection with
    /// LangSettings.
    /// </summary>
    private bool refreshOptions = false;

    //nuevos parametros
    private float lblMenuLeft;
    /// <summary>
    /// Derived pixel values, recomputed each visible frame from the base-layout fields above.
    /// </summary>
    private float newLblMenuLeft;
    private float newLblMenuTop;
    private float newLblMenuWidth;
    private float newLblMenuHeight;
    private Rect lblMenuRect;

    private float newLblLangLeft;
    private float newLblLangTop;
    private float newLblLangWidth;
    private float newLblLangHeight;
    private Rect lblLangRect;

    private float newResLabelLeft;
    private float newResLabelTop;
    private float newResLabelWidth;
    private float newResLabelHeight;
    private Rect resLabelRect;

    private float newPadResLabelLeft;
    private float newPadResLabelTop;

    private float newBackBtnLeft;
    private float newBackBtnTop;
    private float newBackBtnWidth;
    private float newBackBtnHeight;
    private Rect backBtnRect;

    private float newApplyBtnLeft;
    private float newApplyBtnTop;
    private float newApplyBtnWidth;
    private float newApplyBtnHeight;
    private Rect applyBtnRect;

    private float newAcceptBtnLeft;
    private float newAcceptBtnTop;
    private float newAcceptBtnWidth;
    private float newAcceptBtnHeight;
    private Rect acceptBtnRect;
    

    /// <summary>
    /// The styles are shared with MenuInGame, so that component must be on the same GameObject. All
    /// three arrays are sized by SelbevelLanguages.languageLength so their indices line up.
    /// </summary>
    void Start()
    {
        mainCamera = Camera.mainCamera;
        menuInGame = GetComponent(typeof(MenuInGame)) as MenuInGame;
        labelTitleStyle = menuInGame.labelTitleStyle;
        labelStyle = menuInGame.labelStyle;
        btnStyle = menuInGame.btnStyle;

        // XPath of this screen's text block inside the current language document.
        xmlTree = "selbevel_language/main_menu_ingame/language";
        optionsRect = new Rect[SelbevelLanguages.languageLength];
        languages = new string[SelbevelLanguages.languageLength];
        selbevel_languages = new SelbevelLanguage[SelbevelLanguages.languageLength];
        SelbevelLanguagesArray();

        StartCoroutine(CheckCurrentLanguage());
    }

    /// <summary>
    /// Waits one frame at a time until ActualiceData has filled infoNode and the translated names,
    /// then selects the entry matching the active LangSettings language. The index mapping follows
    /// the order of SelbevelLanguagesArray; for example, en_US maps to languages[1]. If no branch
    /// matches, the previous pending choice stays.
    /// </summary>
    public IEnumerator CheckCurrentLanguage()
    {
        while (infoNode == null)
        {
            yield return 0;
        }

        if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.es_CL)
        {
            languageToApply = languages[0];
            selbevel_languageToApply = SelbevelLanguage.es_CL;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.en_US)
        {

            languageToApply = languages[1];
            selbevel_languageToApply = SelbevelLanguage.en_US;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.mp_CL)
        {
            languageToApply = languages[2];
            selbevel_languageToApply = SelbevelLanguage.mp_CL;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X4)
        {
            languageToApply = languages[3];
            selbevel_languageToApply = SelbevelLanguage.xx_X4;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X5)
        {
            languageToApply = languages[4];
            selbevel_languageToApply = SelbevelLanguage.xx_X5;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X6)
        {
            languageToApply = languages[5];
            selbevel_languageToApply = SelbevelLanguage.xx_X6;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X7)
        {
            languageToApply = languages[6];
            selbevel_languageToApply = SelbevelLanguage.xx_X7;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X8)
        {
            languageToApply = languages[7];
            selbevel_languageToApply = SelbevelLanguage.xx_X8;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X9)
        {
            languageToApply = languages[8];
            selbevel_languageToApply = SelbevelLanguage.xx_X9;
        }
        else if (LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_10)
        {
            languageToApply = languages[9];
            selbevel_languageToApply = SelbevelLanguage.xx_10;
        }
    }

    /// <summary>
    /// Fills the enum values in the same order as the language entries read by ActualiceData; the
    /// length checks skip any slot beyond languageLength.
    /// </summary>
    private void SelbevelLanguagesArray()
    {
        if (selbevel_languages.Length > 0) {
            selbevel_languages[0] = SelbevelLanguage.es_CL;
        }

        if (selbevel_languages.Length > 1)
        {
            selbevel_languages[1] = SelbevelLanguage.en_US;
        }

        if (selbevel_languages.Length > 2)
        {
            selbevel_languages[2] = SelbevelLanguage.mp_CL;
        }

        if (selbevel_languages.Length > 3)
        {
            selbevel_languages[3] = SelbevelLanguage.xx_X4;
        }

        if (selbevel_languages.Length > 4)
        {
            selbevel_languages[4] = SelbevelLanguage.xx_X5;
        }

        if (selbevel_languages.Length > 5)
        {
            selbevel_languages[5] = SelbevelLanguage.xx_X6;
        }

        if (selbevel_languages.Length > 6)
        {
            selbevel_languages[6] = SelbevelLanguage.xx_X7;
        }

        if (selbevel_languages.Length > 7)
        {
            selbevel_languages[7] = SelbevelLanguage.xx_X8;
        }

        if (selbevel_languages.Length > 8)
        {
            selbevel_languages[8] = SelbevelLanguage.xx_X9;
        }

        if (selbevel_languages.Length > 9)
        {
            selbevel_languages[9] = SelbevelLanguage.xx_10;
        }
    }

    /// <summary>
    /// Runs only while paused on this screen. The first visible frame after opening restarts
    /// CheckCurrentLanguage, so the pending choice shows the active language again.
    /// </summary>
    void Update()
    {
        if (!(menuInGame.pauseGame.onPause && menuInGame.currentMenuInGame == eMenuInGameScreen.Language)) { return; }
        if (!refreshOptions) {
            StartCoroutine(CheckCurrentLanguage());
            refreshOptions = true; 
        }
        // Scale factor from base height to the camera's pixel height; with a ratio of 1.5, the
        // back button's 150 offset becomes 225 pixels.
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        // Keeps the drop-down styles on the same font as the shared label style.
        currentResLabel.font = labelStyle.font;
        labelDisplayed.font = labelStyle.font;

        baseRect = menuInGame.baseRect;

        // Text is refreshed before layout, and layout before the mouse test, because the test
        // reads the new optionsRect values.
        CheckLanguage();
        UpdateOnScreenChanged();
        CheckOnMouse();
    }

    void OnGUI()
    {
        if (!(menuInGame.pauseGame.onPause && menuInGame.currentMenuInGame == eMenuInGameScreen.Language)) { return; }
        // A lower GUI.depth draws in front, so this screen appears over GUI drawn at higher depth
        // values.
        GUI.depth = -202;
        GUI.Label(lblMenuRect, labelMenu.ToUpper(), labelTitleStyle);
        GUI.Label(lblLangRect, labelLang.ToUpper(), labelStyle);

        // Clicking the selected-language button toggles the list open or closed.
        if (GUI.Button(resLabelRect, languageToApply, currentResLabel))
        {
            if (!listExpanded)
                listExpanded = true;
            else
                listExpanded = false;
                
        }
        if (listExpanded)
        {
            for (int i = 0; i < optionsRect.Length; i++)
            {
                // Choosing an entry closes the list and sets both pending values from the same
                // index.
                if (GUI.Button(optionsRect[i], languages[i], labelDisplayed))
                {
                    listExpanded = false;
                    languageToApply = languages[i];
                    selbevel_languageToApply = selbevel_languages[i];
                }
            }
        }

        // While the cursor is over the open list, the buttons are drawn as labels, so a click on a
        // list entry lying over them does not also press Back, Apply or Accept.
        if (!onLangOption)
        {
            if (GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle))
            {
                SoundsFXUtil.fx_click03.audio.Play();
                menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
                refreshOptions = false;
            }
            // Apply saves and applies but stays on this screen; Accept does the same and then
            // returns to the main pause screen. In both, saving comes before applying.
            if (GUI.Button(applyBtnRect, btnApply.ToUpper(), btnStyle))
            {
                SoundsFXUtil.fx_click03.audio.Play();
                SaveOptions();
                ApplyChanges();
                refreshOptions = false;
            }
            if (GUI.Button(acceptBtnRect, btnAccept.ToUpper(), btnStyle))
            {
                SoundsFXUtil.fx_click03.audio.Play();
                SaveOptions();
                ApplyChanges();
                menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
                refreshOptions = false;
            }
        }
        else
        {
            GUI.Label(backBtnRect, btnBack.ToUpper(), btnStyle);
            GUI.Label(applyBtnRect, btnApply.ToUpper(), btnStyle);
            GUI.Label(acceptBtnRect, btnAccept.ToUpper(), btnStyle);
        }
    }

    /// <summary>
    /// Converts each base-layout rectangle to screen pixels: left/top = baseRect corner + offset ×
    /// reasonScr, and width/height = size × reasonScr. With lblMenuLeft at its default of 0, the
    /// title starts at baseRect.xMin.
    /// </summary>
    private void UpdateOnScreenChanged()
    {
        newLblMenuLeft = baseRect.xMin + (lblMenuLeft * reasonScr);
        newLblMenuTop = baseRect.yMin + (lblMenuTop * reasonScr);
        newLblMenuWidth = lblMenuWidth * reasonScr;
        newLblMenuHeight = lblMenuHeight * reasonScr;
        lblMenuRect = new Rect(newLblMenuLeft, newLblMenuTop, newLblMenuWidth, newLblMenuHeight);

        newLblLangLeft = baseRect.xMin + (lblLangLeft * reasonScr);
        newLblLangTop = baseRect.yMin + (lblLangTop * reasonScr);
        newLblLangWidth = lblLangWidth * reasonScr;
        newLblLangHeight = lblLangHeight * reasonScr;
        lblLangRect = new Rect(newLblLangLeft, newLblLangTop, newLblLangWidth, newLblLangHeight);

        newBackBtnLeft = baseRect.xMin + (backBtnLeft * reasonScr);
        newBackBtnTop = baseRect.yMin + (backBtnTop * reasonScr);
        newBackBtnWidth = backBtnWidth * reasonScr;
        newBackBtnHeight = backBtnHeight * reasonScr;
        backBtnRect = new Rect(newBackBtnLeft, newBackBtnTop, newBackBtnWidth, newBackBtnHeight);

        newApplyBtnLeft = baseRect.xMin + (applyBtnLeft * reasonScr);
        newApplyBtnTop = baseRect.yMin + (applyBtnTop * reasonScr);
        newApplyBtnWidth = applyBtnWidth * reasonScr;
        newApplyBtnHeight = applyBtnHeight * reasonScr;
        applyBtnRect = new Rect(newApplyBtnLeft, newApplyBtnTop, newApplyBtnWidth, newApplyBtnHeight);

        newAcceptBtnLeft = baseRect.xMin + (acceptBtnLeft * reasonScr);
        newAcceptBtnTop = baseRect.yMin + (acceptBtnTop * reasonScr);
        newAcceptBtnWidth = acceptBtnWidth * reasonScr;
        newAcceptBtnHeight = acceptBtnHeight * reasonScr;
        acceptBtnRect = new Rect(newAcceptBtnLeft, newAcceptBtnTop, newAcceptBtnWidth, newAcceptBtnHeight);
        
        newResLabelLeft = baseRect.xMin + (resLabelLeft * reasonScr);
        newResLabelTop = baseRect.yMin + (resLabelTop * reasonScr);
        newResLabelWidth = resLabelWidth * reasonScr;
        newResLabelHeight = resLabelHeight * reasonScr;
        resLabelRect = new Rect(newResLabelLeft, newResLabelTop, newResLabelWidth, newResLabelHeight);

        newPadResLabelLeft = padResLabelLeft * reasonScr;
        newPadResLabelTop = padResLabelTop * reasonScr;

        // The cast truncates: 15 × 1.5 = 22.5 gives 22 pixels of padding.
        currentResLabel.padding.left = (int)newPadResLabelLeft;
        currentResLabel.padding.top = (int)newPadResLabelTop;

        labelDisplayed.padding.left = (int)newPadResLabelLeft;
        labelDisplayed.padding.top = (int)newPadResLabelTop;

        // Entry i sits one button height below the previous one: at ratio 1, entry 0 covers
        // top+160 to top+180 and entry 1 covers top+180 to top+200. With ten entries the list ends
        // at 360, past the buttons' top of 330, so it overlaps them.
        for (int i = 0; i < optionsRect.Length; i++) {
            optionsRect[i].xMin = newResLabelLeft;
            optionsRect[i].xMax = newResLabelLeft + newResLabelWidth;
            optionsRect[i].yMin = newResLabelTop + (newResLabelHeight * (i+1));
            optionsRect[i].yMax = newResLabelTop + (newResLabelHeight * (i+2));
        }
    }

    /// <summary>
    /// A three-step check run every visible frame: the first frame copies the global language, the
    /// next loads the text, and later any change in SelbevelLanguages.currentLang reloads the text
    /// and records the new value.
    /// </summary>
    private void CheckLanguage()
    {
        if (currentLanguage == SelbevelLanguage.none) { currentLanguage = SelbevelLanguages.currentLang; }
        else if (currentLanguage != SelbevelLanguage.none && !langLoaded)
        {
            ActualiceData();
            langLoaded = true;
        }
        if (langLoaded && currentLanguage != SelbevelLanguages.currentLang)
        {
            ActualiceData();
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }
    /// <summary>
    /// Reads this screen's strings from the current language XML: the labels, the buttons, and one
    /// name per language from languages/language[i+1], since XPath positions are 1-based. It then
    /// restarts CheckCurrentLanguage so the shown choice uses the new names.
    /// </summary>
    private void ActualiceData()
    {
        infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

        labelMenu = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString();
        labelLang = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString();

        for (int i = 0; i < languages.Length; i++) {
            languages[i] = infoNode.SelectSingleNode("languages/language[" + (i+1) + "]/lang").InnerText.ToString();
        }

        btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString();
        btnApply = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString();
        btnAccept = infoNode.SelectSingleNode("btn[3]/lang").InnerText.ToString();

        StartCoroutine(CheckCurrentLanguage());
    }

    /// <summary>
    /// Rewrites only the options/language node of options.kok, which is read and written relative
    /// to the working directory, storing the enum name such as en_US. A null XmlResolver stops the
    /// loader from fetching external resources the file refers to.
    /// </summary>
    private void SaveOptions()
    {
        XmlDocument xmlOptions = new XmlDocument();
        xmlOptions.XmlResolver = null;
        xmlOptions.Load("options.kok");
        XmlNode language = xmlOptions.SelectSingleNode("options/language");

        language.InnerText = selbevel_languageToApply.ToString();

        xmlOptions.Save("options.kok");
        xmlOptions = null;
    }

    /// <summary>
    /// Makes the pending value the active language setting.
    /// </summary>
    private void ApplyChanges()
    {
        LangSettings.SELBEVEL_LANGUAGE = selbevel_languageToApply;
    }

    /// <summary>
    /// The mouse position is measured bottom-up while GUI rectangles are top-down, so y is flipped
    /// as pixelHeight - y. The test covers the whole column from the first entry's top to the last
    /// entry's bottom. A left click outside the open list closes it.
    /// </summary>
    private void CheckOnMouse() {
        if (listExpanded)
        {
            if (Input.mousePosition.x >= optionsRect[0].xMin && Input.mousePosition.x <= optionsRect[0].xMax && mainCamera.pixelHeight - Input.mousePosition.y >= optionsRect[0].yMin && mainCamera.pixelHeight - Input.mousePosition.y <= optionsRect[optionsRect.Length-1].yMax)
            {
                onLangOption = true;
            }
            else
            {
                onLangOption = false;
                if (Input.GetMouseButtonDown(0))
                {
                    listExpanded = false;
                }
            }
        }
        else
        {
            onLangOption = false;
        }
    }
}
