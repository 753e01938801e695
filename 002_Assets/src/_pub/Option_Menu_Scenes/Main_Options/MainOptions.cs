/*
 * Draws the main menu's options panel with Unity's immediate-mode GUI and saves and applies the
 * settings chosen in it. Each frame, Update rescales a fixed layout to the camera's pixel height,
 * reloads localized label texts when the game language changes, and picks fonts for the current
 * height. OnGUI draws the panel only while the shared MainMenu state is OPTIONS, and its buttons
 * either return to the main menu or save and apply. The values being saved are read from sibling
 * option components on the same GameObject, written to the "options.kok" XML file, then pushed
 * into volume, screen, quality and language globals.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Layout numbers below are in reference units of a 586 by 768 panel and are multiplied by
/// reasonScr every frame to get pixel rectangles.
/// </summary>
public class MainOptions : MonoBehaviour
{
    public Texture backgroundVertical;
    public GUIStyle titleStyle;
    public GUIStyle btnStyle;


    /// <summary>
    /// Cached in Start; Update reads its pixel size every frame, so a main camera must exist.
    /// </summary>
    private Camera mainCamera;
    public Texture blackBars;

    /// <summary>
    /// Cast to int, a value of 0 is treated as "not yet known" by CheckLanguage.
    /// </summary>
    private SelbevelLanguage currentLanguage;
    /// <summary>
    /// Set once the label texts have been read for the first time; after that only a change of
    /// SelbevelLanguages.currentLang reloads them.
    /// </summary>
    private bool langLoaded;
    private XmlNode infoNode;
    /// <summary>
    /// XPath from the language document's root to this panel's text nodes, used by ActualiceData.
    /// </summary>
    private string xmlTree;

    /// <summary>
    /// Built in code rather than the inspector; Start sets its wrapping, clipping, colour and
    /// alignment.
    /// </summary>
    private GUIStyle labelStyle = new GUIStyle();
    private AllFontsToGame allFontsToGame;

    private bool screenChanged;
    //FONTS
    public Font currentFont;
    private Font titleFont;
    /// <summary>
    /// Offset added to the body font's index to pick the title font, so the title uses a larger
    /// size from the agency set.
    /// </summary>
    private int increaseTitleFont = 18;
    /// <summary>
    /// Starts at 0, so ChangeFonts treats the first frame as a size change and assigns fonts once.
    /// </summary>
    private float lastScreenSize;
    private float screenHeight;
    /// <summary>
    /// Camera pixel height divided by GUIBaseResolution.HEIGHT; every reference coordinate is
    /// multiplied by it. With a factor of 1.25, the 586-wide panel becomes 732.5 pixels.
    /// </summary>
    private float reasonScr;

    //LABELS
    private string labelTitle = " ";
    /// <summary>
    /// titleWidth matches baseWidth and titleLeft is never assigned, so the title spans the whole
    /// panel width.
    /// </summary>
    private float titleTop = 105;
    private float titleWidth = 586;
    private float titleHeight = 45;

    private string labelMusic = " ";
    private string labelSoundFx = " ";
    private string labelResScreen = " ";
    private string labelModeScreen1 = " ";
    private string labelModeScreen2 = " ";
    private string labelLanguage = " ";
    private string cancelBtn = " ";
    private string applyBtn = " ";
    private string acceptBtn = " ";
    private string labelQuality = " ";
    //CHANGE SCREENS
    private float baseWidth = 586;
    private float baseHeight = 768;
    /// <summary>
    /// Never assigned in this class, so it stays 0 and the panel's top edge sits at the top of the
    /// camera view.
    /// </summary>
    private float baseTop;
    private float newBaseLeft, newBaseTop;
    private float newBaseWidth, newBaseHeight;
    public Rect baseRect;
    private float labelBlackLeft = 29;
    private float labelBlackTop = 180;
    private float labelBlackWidth = 528;
    private float labelBlackHeight = 35;
    /// <summary>
    /// Six dark bars drawn behind the six option rows; their positions are rebuilt in
    /// UpdateOnScreenChanged.
    /// </summary>
    private Rect[] labelBlacksRect = new Rect[6];
    private float newlabelBlackLeft, newlabelBlackTop;
    private float newlabelBlackWidth, newlabelBlackHeight;
    private Rect labelBlackRect;

    private float titleLeft;
    private float newtitleLeft, newtitleTop;
    private float newtitleWidth, newtitleHeight;
    private Rect titleRect;

    private float resScreenLabelLeft = 40;
    private float resScreenLabelTop = 187;
    private float resScreenLabelWidth = 300;
    private float resScreenLabelHeight = 40;
    private float newResScreenLabelLeft, newResScreenLabelTop;
    private float newResScreenLabelWidth, newResScreenLabelHeight;
    private Rect resScreenLabelRect;

    private float modeScreen1LabelLeft = 40;
    private float modeScreen1LabelTop = 247;
    private float modeScreen1LabelWidth = 300;
    private float modeScreen1LabelHeight = 40;
    private float newModeScreen1LabelLeft, newModeScreen1LabelTop;
    private float newModeScreen1LabelWidth, newModeScreen1LabelHeight;
    private Rect modeScreen1LabelRect;

    private float modeScreen2LabelLeft = 350;
    private float modeScreen2LabelTop = 247;
    private float modeScreen2LabelWidth = 300;
    private float modeScreen2LabelHeight = 40;
    private float newModeScreen2LabelLeft, newModeScreen2LabelTop;
    private float newModeScreen2LabelWidth, newModeScreen2LabelHeight;
    private Rect modeScreen2LabelRect;

    private float qualityLabelLeft = 40;
    private float qualityLabelTop = 307;
    private float qualityLabelWidth = 300;
    private float qualityLabelHeight = 40;
    private float newQualityLabelLeft, newQualityLabelTop;
    private float newQualityLabelWidth, newQualityLabelHeight;
    private Rect qualityLabelRect;

    private float musicLabelLeft = 40;
    private float musicLabelTop = 367;
    private float musicLabelWidth = 300;
    private float musicLabelHeight = 40;
    private float newMusicLabelLeft, newMusicLabelTop;
    private float newMusicLabelWidth, newMusicLabelHeight;
    private Rect musicLabelRect;

    private float soundFxLabelLeft = 40;
    private float soundFxLabelTop = 427;
    private float soundFxLabelWidth = 300;
    private float soundFxLabelHeight = 40;
    private float newSoundFxLabelLeft, newSoundFxLabelTop;
    private float newSoundFxLabelWidth, newSoundFxLabelHeight;
    private Rect soundFxLabelRect;

    private float idiomaLabelLeft = 40;
    private float idiomaLabelTop = 487;
    private float idiomaLabelWidth = 300;
    private float idiomaLabelHeight = 40;
    private float newIdiomaLabelLeft, newIdiomaLabelTop;
    private float newIdiomaLabelWidth, newIdiomaLabelHeight;
    private Rect idiomaLabelRect;

    private float cancelLabelLeft = 29;
    private float cancelLabelTop = 590;
    private float cancelLabelWidth = 124;
    private float cancelLabelHeight = 40;
    private float newCancelLabelLeft, newCancelLabelTop;
    private float newCancelLabelWidth, newCancelLabelHeight;
    private Rect cancelLabelRect;

    private float applyLabelLeft = 231;
    private float applyLabelTop = 590;
    private float applyLabelWidth = 124;
    private float applyLabelHeight = 40;
    private float newApplyLabelLeft, newApplyLabelTop;
    private float newApplyLabelWidth, newApplyLabelHeight;
    private Rect applyLabelRect;

    private float acceptLabelLeft = 433;
    private float acceptLabelTop = 590;
    private float acceptLabelWidth = 124;
    private float acceptLabelHeight = 40;
    private float newAcceptLabelLeft, newAcceptLabelTop;
    private float newAcceptLabelWidth, newAcceptLabelHeight;
    private Rect acceptLabelRect;


    /// <summary>
    /// While true, all three bottom buttons ignore clicks.
    /// </summary>
    public bool onScreenOption;
    public bool resolutionLength;
    public bool onLangOption;
    public bool onQualityOption;

    private MainMenu mainMenu;

    /// <summary>
    /// Finds the MainMenu and AllFontsToGame components by GameObject name, so objects named
    /// "MenuBtnsGO" and "AllFonts" must be in the scene; without them the GetComponent calls fail
    /// on null.
    /// </summary>
    void Start()
    {
        mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
        mainCamera = Camera.main;

        allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;

        xmlTree = "selbevel_language/main_menu/options";

        labelStyle.wordWrap = true;
        labelStyle.clipping = TextClipping.Clip;
        labelStyle.normal.textColor = Color.white;
        labelStyle.alignment = TextAnchor.UpperLeft;

        // titleStyle and btnStyle are inspector-assigned; these lines override just the listed
        // properties and keep the rest.
        titleStyle.wordWrap = true;
        titleStyle.clipping = TextClipping.Overflow;
        titleStyle.alignment = TextAnchor.MiddleCenter;

        btnStyle.wordWrap = true;
        btnStyle.clipping = TextClipping.Clip;
        btnStyle.normal.textColor = Color.white;
        btnStyle.alignment = TextAnchor.MiddleCenter;

    }

    /// <summary>
    /// The order matters: reasonScr must be set before the layout is rebuilt, and screenHeight
    /// before ChangeFonts chooses a font bucket.
    /// </summary>
    void Update()
    {
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        screenHeight = mainCamera.pixelHeight;

        // Layout is recomputed every frame, whether or not the screen size changed.
        UpdateOnScreenChanged();
        CheckLanguage();
        ChangeFonts();
        ScapeOption();
    }

    /// <summary>
    /// Scales the panel by reasonScr and centres it horizontally: newBaseLeft is half the leftover
    /// camera width. Every other rectangle is offset from baseRect's top-left corner by its scaled
    /// reference position.
    /// </summary>
    private void UpdateOnScreenChanged()
    {
        newBaseTop = baseTop * reasonScr;
        newBaseWidth = baseWidth * reasonScr;
        newBaseHeight = baseHeight * reasonScr;
        // Example: a 1280-pixel-wide camera with a 732.5-pixel panel gives a left edge of (1280 -
        // 732.5) / 2 = 273.75.
        newBaseLeft = (mainCamera.pixelWidth - newBaseWidth) / 2;

        baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);

        //IN RELATION TO baseRect

        newlabelBlackLeft = baseRect.xMin + (labelBlackLeft * reasonScr);
        newlabelBlackTop = baseRect.yMin + (labelBlackTop * reasonScr);
        newlabelBlackWidth = labelBlackWidth * reasonScr;
        newlabelBlackHeight = labelBlackHeight * reasonScr;

        labelBlackRect = new Rect(newlabelBlackLeft, newlabelBlackTop, newlabelBlackWidth, newlabelBlackHeight);

        //IN RELATION TO baseRect
        for (int i = 0; i < labelBlacksRect.Length; i++)
        {
            labelBlacksRect[i].xMin = labelBlackRect.xMin;
            labelBlacksRect[i].xMax = labelBlackRect.xMax;
            // Bars are one bar height plus 25 reference units apart. At a factor of 1 the tops are
            // 180, 240, 300, 360, 420 and 480, each 7 units above the label rows at 187 to 487, so
            // each label sits inside its bar.
            labelBlacksRect[i].yMin = labelBlackRect.yMin + (((25 * reasonScr) + newlabelBlackHeight) * i);
            labelBlacksRect[i].yMax = labelBlacksRect[i].yMin + newlabelBlackHeight;
        }
        newtitleLeft = baseRect.xMin + (titleLeft * reasonScr);
        newtitleTop = baseRect.yMin + (titleTop * reasonScr);
        newtitleWidth = titleWidth * reasonScr;
        newtitleHeight = titleHeight * reasonScr;

        titleRect = new Rect(newtitleLeft, newtitleTop, newtitleWidth, newtitleHeight);
        //IN RELATION TO baseRect
        newResScreenLabelLeft = baseRect.xMin + (resScreenLabelLeft * reasonScr);
        newResScreenLabelTop = baseRect.yMin + (resScreenLabelTop * reasonScr);
        newResScreenLabelWidth = resScreenLabelWidth * reasonScr;
        newResScreenLabelHeight = resScreenLabelHeight * reasonScr;

        resScreenLabelRect = new Rect(newResScreenLabelLeft, newResScreenLabelTop, newResScreenLabelWidth, newResScreenLabelHeight);

        //IN RELATION TO baseRect
        newModeScreen1LabelLeft = baseRect.xMin + (modeScreen1LabelLeft * reasonScr);
        newModeScreen1LabelTop = baseRect.yMin + (modeScreen1LabelTop * reasonScr);
        newModeScreen1LabelWidth = modeScreen1LabelWidth * reasonScr;
        newModeScreen1LabelHeight = modeScreen1LabelHeight * reasonScr;

        modeScreen1LabelRect = new Rect(newModeScreen1LabelLeft, newModeScreen1LabelTop, newModeScreen1LabelWidth, newModeScreen1LabelHeight);

        //IN RELATION TO baseRect
        newModeScreen2LabelLeft = baseRect.xMin + (modeScreen2LabelLeft * reasonScr);
        newModeScreen2LabelTop = baseRect.yMin + (modeScreen2LabelTop * reasonScr);
        newModeScreen2LabelWidth = modeScreen2LabelWidth * reasonScr;
        newModeScreen2LabelHeight = modeScreen2LabelHeight * reasonScr;

        modeScreen2LabelRect = new Rect(newModeScreen2LabelLeft, newModeScreen2LabelTop, newModeScreen2LabelWidth, newModeScreen2LabelHeight);

        //IN RELATION TO baseRect
        newQualityLabelLeft = baseRect.xMin + (qualityLabelLeft * reasonScr);
        newQualityLabelTop = baseRect.yMin + (qualityLabelTop * reasonScr);
        newQualityLabelWidth = qualityLabelWidth * reasonScr;
        newQualityLabelHeight = qualityLabelHeight * reasonScr;

        qualityLabelRect = new Rect(newQualityLabelLeft, newQualityLabelTop, newQualityLabelWidth, newQualityLabelHeight);

        //IN RELATION TO baseRect
        newMusicLabelLeft = baseRect.xMin + (musicLabelLeft * reasonScr);
        newMusicLabelTop = baseRect.yMin + (musicLabelTop * reasonScr);
        newMusicLabelWidth = musicLabelWidth * reasonScr;
        newMusicLabelHeight = musicLabelHeight * reasonScr;

        musicLabelRect = new Rect(newMusicLabelLeft, newMusicLabelTop, newMusicLabelWidth, newMusicLabelHeight);

        //IN RELATION TO baseRect
        newSoundFxLabelLeft = baseRect.xMin + (soundFxLabelLeft * reasonScr);
        newSoundFxLabelTop = baseRect.yMin + (soundFxLabelTop * reasonScr);
        newSoundFxLabelWidth = soundFxLabelWidth * reasonScr;
        newSoundFxLabelHeight = soundFxLabelHeight * reasonScr;

        soundFxLabelRect = new Rect(newSoundFxLabelLeft, newSoundFxLabelTop, newSoundFxLabelWidth, newSoundFxLabelHeight);

        //IN RELATION TO baseRect
        newIdiomaLabelLeft = baseRect.xMin + (idiomaLabelLeft * reasonScr);
        newIdiomaLabelTop = baseRect.yMin + (idiomaLabelTop * reasonScr);
        newIdiomaLabelWidth = idiomaLabelWidth * reasonScr;
        newIdiomaLabelHeight = idiomaLabelHeight * reasonScr;

        idiomaLabelRect = new Rect(newIdiomaLabelLeft, newIdiomaLabelTop, newIdiomaLabelWidth, newIdiomaLabelHeight);

        //IN RELATION TO baseRect
        newCancelLabelLeft = baseRect.xMin + (cancelLabelLeft * reasonScr);
        newCancelLabelTop = baseRect.yMin + (cancelLabelTop * reasonScr);
        newCancelLabelWidth = cancelLabelWidth * reasonScr;
        newCancelLabelHeight = cancelLabelHeight * reasonScr;

        cancelLabelRect = new Rect(newCancelLabelLeft, newCancelLabelTop, newCancelLabelWidth, newCancelLabelHeight);

        //IN RELATION TO baseRect
        newApplyLabelLeft = baseRect.xMin + (applyLabelLeft * reasonScr);
        newApplyLabelTop = baseRect.yMin + (applyLabelTop * reasonScr);
        newApplyLabelWidth = applyLabelWidth * reasonScr;
        newApplyLabelHeight = applyLabelHeight * reasonScr;

        applyLabelRect = new Rect(newApplyLabelLeft, newApplyLabelTop, newApplyLabelWidth, newApplyLabelHeight);

        //IN RELATION TO baseRect
        newAcceptLabelLeft = baseRect.xMin + (acceptLabelLeft * reasonScr);
        newAcceptLabelTop = baseRect.yMin + (acceptLabelTop * reasonScr);
        newAcceptLabelWidth = acceptLabelWidth * reasonScr;
        newAcceptLabelHeight = acceptLabelHeight * reasonScr;

        acceptLabelRect = new Rect(newAcceptLabelLeft, newAcceptLabelTop, newAcceptLabelWidth, newAcceptLabelHeight);
    }

    /// <summary>
    /// Immediate-mode GUI: this runs several times per frame and a button returns true on the call
    /// where it is clicked. Drawing order sets stacking: background, title, bars, then labels and
    /// buttons on top.
    /// </summary>
    void OnGUI()
    {
        // Shared screen state owned by MainMenu; the panel draws and handles input only while
        // OPTIONS is active.
        if (mainMenu.MENUSCREEN != eMenu.OPTIONS)
            return;

        GUI.depth = 10;

        GUI.DrawTexture(baseRect, backgroundVertical, ScaleMode.StretchToFill);
        // All texts are upper-cased at draw time, so the stored localized strings keep their own
        // case.
        GUI.Label(titleRect, labelTitle.ToUpper(), titleStyle);

        for (int i = 0; i < labelBlacksRect.Length; i++)
        {
            GUI.DrawTexture(labelBlacksRect[i], blackBars, ScaleMode.StretchToFill);
        }

        GUI.Label(resScreenLabelRect, labelResScreen.ToUpper(), labelStyle);
        GUI.Label(modeScreen1LabelRect, labelModeScreen1.ToUpper(), labelStyle);
        GUI.Label(modeScreen2LabelRect, labelModeScreen2.ToUpper(), labelStyle);
        GUI.Label(qualityLabelRect, labelQuality.ToUpper(), labelStyle);
        GUI.Label(musicLabelRect, labelMusic.ToUpper(), labelStyle);
        GUI.Label(soundFxLabelRect, labelSoundFx.ToUpper(), labelStyle);
        GUI.Label(idiomaLabelRect, labelLanguage.ToUpper(), labelStyle);

        // Cancel only switches back to the main menu; changes made in the sibling option
        // components are neither saved nor applied.
        if (GUI.Button(cancelLabelRect, cancelBtn.ToUpper(), btnStyle))
        {
            if (!onScreenOption)
            {
                SoundsUtils.Play("Mouse_click01_snd");
                mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
            }
        }
        if (GUI.Button(applyLabelRect, applyBtn.ToUpper(), btnStyle))
        {
            if (!onScreenOption)
            {
                SoundsUtils.Play("Mouse_click01_snd");
                // The file is written before the settings are applied; both read the same sibling
                // components, so the saved and live values come from the same data.
                SaveOptions();
                ApplyChanges();
            }
        }
        // Accept does what Apply does and then leaves the panel.
        if (GUI.Button(acceptLabelRect, acceptBtn.ToUpper(), btnStyle))
        {
            if (!onScreenOption)
            {
                SoundsUtils.Play("Mouse_click01_snd");
                SaveOptions();
                ApplyChanges();
                mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
            }
        }
    }

    /// <summary>
    /// Runs from Update on every frame, so Escape sets the menu back to MAIN_MENU even when the
    /// options panel is not showing and even while onScreenOption is true.
    /// </summary>
    private void ScapeOption()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
    }

    /// <summary>
    /// Three steps across frames. On the first call the global language is copied. On the next
    /// call, if the copy is nonzero, the texts are loaded and langLoaded is set. After that the
    /// texts reload whenever the global language differs from the copy. If the global value stays
    /// 0, nothing is loaded and the labels remain " ".
    /// </summary>
    private void CheckLanguage()
    {
        if ((int)currentLanguage == 0)
            currentLanguage = SelbevelLanguages.currentLang;

        else if (((int)currentLanguage != 0) && (langLoaded == false))
        {
            ActualiceData();
            langLoaded = true;
        }
        // This can also run in the same call right after the first load; ActualiceData reads
        // SelbevelLanguages.lang_current, so reloading does not depend on currentLanguage being
        // updated first.
        if ((langLoaded == true) && (currentLanguage != SelbevelLanguages.currentLang))
        {
            ActualiceData();
            currentLanguage = SelbevelLanguages.currentLang;
        }
    }

    /// <summary>
    /// Reads every label from the current language XML under xmlTree. Positions in option[n] are
    /// 1-based XPath indices and follow the file's order, not the on-screen order: option[3] is
    /// resolution and option[10] is quality. A missing node makes SelectSingleNode return null, and
    /// the InnerText access then throws.
    /// </summary>
    private void ActualiceData()
    {
        infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
        labelTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelMusic = infoNode.SelectSingleNode("option[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelSoundFx = infoNode.SelectSingleNode("option[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelResScreen = infoNode.SelectSingleNode("option[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelModeScreen1 = infoNode.SelectSingleNode("option[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelModeScreen2 = infoNode.SelectSingleNode("option[5]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelLanguage = infoNode.SelectSingleNode("option[6]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        cancelBtn = infoNode.SelectSingleNode("option[7]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        applyBtn = infoNode.SelectSingleNode("option[8]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        acceptBtn = infoNode.SelectSingleNode("option[9]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
        labelQuality = infoNode.SelectSingleNode("option[10]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Only acts on frames where the camera height differs from the previous frame's. It maps the
    /// height to a bucket of body font sizes and gives the title the same bucket index plus
    /// increaseTitleFont.
    /// </summary>
    private void ChangeFonts()
    {
        if (mainCamera.pixelHeight == lastScreenSize)
            screenChanged = false;
        else
            screenChanged = true;

        lastScreenSize = mainCamera.pixelHeight;

        if (!screenChanged)
            return;

        // Example: a 720-pixel height falls in the 720–768 bucket, giving arial[5] for labels and
        // buttons and agency[23] for the title. Index 4 is never chosen, and the 864–900 and
        // 900–960 ranges both use index 8.
        if (screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
        {
            currentFont = allFontsToGame.arial[1];
            titleFont = allFontsToGame.agency[(1 + increaseTitleFont)];
        }
        else if (screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
        {
            currentFont = allFontsToGame.arial[2];
            titleFont = allFontsToGame.agency[(2 + increaseTitleFont)];
        }
        else if (screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
        {
            currentFont = allFontsToGame.arial[3];
            titleFont = allFontsToGame.agency[(3 + increaseTitleFont)];
        }
        else if (screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])
        {
            currentFont = allFontsToGame.arial[5];
            titleFont = allFontsToGame.agency[(5 + increaseTitleFont)];
        }
        else if (screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
        {
            currentFont = allFontsToGame.arial[6];
            titleFont = allFontsToGame.agency[(6 + increaseTitleFont)];
        }
        else if (screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
        {
            currentFont = allFontsToGame.arial[7];
            titleFont = allFontsToGame.agency[(7 + increaseTitleFont)];
        }
        else if (screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
        {
            currentFont = allFontsToGame.arial[8];
            titleFont = allFontsToGame.agency[(8 + increaseTitleFont)];
        }
        else if (screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
        {
            currentFont = allFontsToGame.arial[8];
            titleFont = allFontsToGame.agency[(8 + increaseTitleFont)];
        }
        else if (screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
        {
            currentFont = allFontsToGame.arial[9];
            titleFont = allFontsToGame.agency[(9 + increaseTitleFont)];
        }
        else if (screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
        {
            currentFont = allFontsToGame.arial[10];
            titleFont = allFontsToGame.agency[(10 + increaseTitleFont)];
        }
        // Assigned even when no branch matched, so all three styles always end up with the fonts
        // last chosen.
        labelStyle.font = currentFont;
        btnStyle.font = currentFont;
        titleStyle.font = titleFont;
    }

    /// <summary>
    /// Pushes the selections held by the sibling option components into the running game: static
    /// volume values, the stored language setting, the quality level, and the screen resolution
    /// with its full-screen mode. Each component is looked up on this GameObject and must be
    /// present.
    /// </summary>
    private void ApplyChanges()
    {
        MainVolumeOptions voscript = base.gameObject.GetComponent(typeof(MainVolumeOptions)) as MainVolumeOptions;
        VolumeControl.MUSIC_VOLUME = voscript.musicVolume;
        VolumeControl.SOUNDFX_VOLUME = voscript.soundFxVolume;

        MainModeScreenOptions msvscript = base.gameObject.GetComponent(typeof(MainModeScreenOptions))
                                          as MainModeScreenOptions;
        // Starts from the current mode, so if neither modeFullScreen nor modeWindowScreen is set,
        // the window mode stays as it is.
        bool applyFullScreen = Screen.fullScreen;
        if (msvscript.modeFullScreen)
        {
            applyFullScreen = true;
        }
        else if (msvscript.modeWindowScreen)
        {
            applyFullScreen = false;
        }

        MainLanguageOptions mlascript = base.gameObject.GetComponent(typeof(MainLanguageOptions))
                                        as MainLanguageOptions;
        LangSettings.SELBEVEL_LANGUAGE = mlascript.selbevel_languageToApply;

        MainQualityOptions mqvscript = base.gameObject.GetComponent(typeof(MainQualityOptions))
                                       as MainQualityOptions;
        QualitySettings.currentLevel = mqvscript.qualityToApply;

        MainScreenResolutions msscript = base.gameObject.GetComponent(typeof(MainScreenResolutions))
                                         as MainScreenResolutions;

        // The resolution and mode are applied in one call; CurrentRes then keeps a static copy of
        // the requested size for other code to read.
        Screen.SetResolution(msscript.resolutionToApply.width, msscript.resolutionToApply.height, applyFullScreen);
        CurrentRes.CURRENT_RES_WIDTH = msscript.resolutionToApply.width;
        CurrentRes.CURRENT_RES_HEIGHT = msscript.resolutionToApply.height;
    }

    /// <summary>
    /// Overwrites selected nodes of "options.kok", loaded and saved by relative path, so the path
    /// depends on the process working directory. Each of the seven nodes must already exist in the
    /// file, or the InnerText assignment on a null node throws. Other content in the file is kept
    /// as loaded.
    /// </summary>
    private void SaveOptions()
    {
        XmlDocument xmldoc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the file are not fetched
        // during Load.
        xmldoc.XmlResolver = null;
        xmldoc.Load("options.kok");

        XmlNode node_res_width = xmldoc.SelectSingleNode("options/resolution/width");
        XmlNode node_res_height = xmldoc.SelectSingleNode("options/resolution/height");
        XmlNode node_full_screen = xmldoc.SelectSingleNode("options/full_screen");
        XmlNode node_graphic_quality = xmldoc.SelectSingleNode("options/graphic_quality");
        XmlNode node_music_volume = xmldoc.SelectSingleNode("options/music_volume");
        XmlNode node_soundfx_volume = xmldoc.SelectSingleNode("options/soundfx_volume");
        XmlNode node_language = xmldoc.SelectSingleNode("options/language");

        MainScreenResolutions msrscript = base.gameObject.GetComponent(typeof(MainScreenResolutions))
                                          as MainScreenResolutions;

        node_res_width.InnerText = msrscript.resolutionToApply.width.ToString(CultureInfo.InvariantCulture);
        node_res_height.InnerText = msrscript.resolutionToApply.height.ToString(CultureInfo.InvariantCulture);

        MainModeScreenOptions msmscript = base.gameObject.GetComponent(typeof(MainModeScreenOptions))
                                          as MainModeScreenOptions;
        // When neither mode flag is set, the full_screen node keeps its old text, which matches
        // ApplyChanges keeping the current mode.
        if (msmscript.modeFullScreen)
        {
            node_full_screen.InnerText = "True";
        }
        else if (msmscript.modeWindowScreen)
        {
            node_full_screen.InnerText = "False";
        }

        MainQualityOptions mqosrscript = base.gameObject.GetComponent(typeof(MainQualityOptions))
                                         as MainQualityOptions;

        // QualitySettings.currentLevel takes a QualityLevel enum, so this writes the level's name
        // rather than a number.
        node_graphic_quality.InnerText = mqosrscript.qualityToApply.ToString();

        MainVolumeOptions mvoscript = base.gameObject.GetComponent(typeof(MainVolumeOptions))
                                      as MainVolumeOptions;

        // Invariant culture always writes a '.' decimal separator, whatever the system locale, so
        // the file reads the same everywhere.
        node_music_volume.InnerText = mvoscript.musicVolume.ToString(CultureInfo.InvariantCulture);
        node_soundfx_volume.InnerText = mvoscript.soundFxVolume.ToString(CultureInfo.InvariantCulture);

        MainLanguageOptions mlansrcript = base.gameObject.GetComponent(typeof(MainLanguageOptions))
                                          as MainLanguageOptions;

        node_language.InnerText = mlansrcript.selbevel_languageToApply.ToString();

        // Writes back to the same relative path, replacing the file that was loaded.
        xmldoc.Save("options.kok");
        xmldoc = null;
    }
}
