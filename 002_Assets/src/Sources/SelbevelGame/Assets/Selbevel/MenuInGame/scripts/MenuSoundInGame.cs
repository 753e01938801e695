/*
 * Draws the pause menu's sound screen with Unity's immediate-mode GUI: two sliders for music and
 * effects volume, plus Back, Apply and Accept buttons. Update and OnGUI act only while the game is
 * paused on the Sound screen of the MenuInGame component on the same GameObject, which supplies
 * the shared styles and the base rectangle. On the first visible frame after opening, the sliders
 * are reloaded from the VolumeControl object's current volumes. Apply and Accept write both values
 * to options.kok and push them to that object. Text comes from the current language XML and is
 * reloaded when the global language changes.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class MenuSoundInGame : MonoBehaviour
{
    /// <summary>
    /// Skin used for the sliders; labels and buttons keep their explicit styles.
    /// </summary>
    public GUISkin selbevelSkin;

    private GUIStyle labelTitleStyle = new GUIStyle();
    private GUIStyle labelStyle = new GUIStyle();
    private GUIStyle btnStyle = new GUIStyle();

    /// <summary>
    /// Single-space placeholders until ActualiceData reads the translated text.
    /// </summary>
    private string labelMenu = " ";
    private string labelMusic = " ";
    private string labelSoundFx = " ";
    private string btnBack = " ";
    private string btnApply = " ";
    private string btnAccept = " ";

    private MenuInGame menuInGame;
    private Camera mainCamera;
    private float reasonScr;
    /// <summary>
    /// Base-resolution layout; each slider's top sits two units below its label's top.
    /// </summary>
    private float lblMenuTop = 70f;
    private float lblMenuWidth = 600f;
    private float lblMenuHeight = 50f;

    private float lblMusicLeft = 150f;
    private float lblMusicTop = 140f;
    private float lblMusicWidth = 200f;
    private float lblMusicHeight = 50f;

    private float lblSoundFxLeft = 150f;
    private float lblSoundFxTop = 190f;
    private float lblSoundFxWidth = 200f;
    private float lblSoundFxHeight = 50f;

    private float musicVolumeSliderLeft = 335f;
    private float musicVolumeSliderTop = 142f;
    private float musicVolumeSliderWidth = 160f;
    private float musicVolumeSliderHeight = 20f;

    private float soundFxVolumeSliderLeft = 335f;
    private float soundFxVolumeSliderTop = 192f;
    private float soundFxVolumeSliderWidth = 160f;
    private float soundFxVolumeSliderHeight = 20f;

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

    private SelbevelLanguage currentLanguage;
    private bool langLoaded = false;
    private XmlNode infoNode;
    private string xmlTree;
    private Rect baseRect;

    /// <summary>
    /// Slider values in the 0 to 1 range; they stay pending until Apply or Accept.
    /// </summary>
    private float musicVolume;
    private float soundFxVolume;
    
    //nuevos parametros
    private float lblMenuLeft;
    private float newLblMenuLeft;
    private float newLblMenuTop;
    private float newLblMenuWidth;
    private float newLblMenuHeight;
    private Rect lblMenuRect;

    private float newLblMusicLeft;
    private float newLblMusicTop;
    private float newLblMusicWidth;
    private float newLblMusicHeight;
    private Rect lblMusicRect;

    private float newLblSoundFxLeft;
    private float newLblSoundFxTop;
    private float newLblSoundFxWidth;
    private float newLblSoundFxHeight;
    private Rect lblSoundFxRect;

    private float newMusicVolumeSliderLeft;
    private float newMusicVolumeSliderTop;
    private float newMusicVolumeSliderWidth;
    private float newMusicVolumeSliderHeight;
    private Rect musicVolumeSliderRect;

    private float newSoundFxVolumeSliderLeft;
    private float newSoundFxVolumeSliderTop;
    private float newSoundFxVolumeSliderWidth;
    private float newSoundFxVolumeSliderHeight;
    private Rect soundFxVolumeSliderRect;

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
    /// Cleared on Back, Apply and Accept, so reopening the screen reloads the volumes from
    /// VolumeControl and drops unsaved slider moves.
    /// </summary>
    private bool refreshOptions = false;


    /// <summary>
    /// Styles come from the MenuInGame on the same GameObject. The initial slider values come from
    /// VolumeControl's static fields; RefreshOptions replaces them on first display.
    /// </summary>
    void Start()
    {
        mainCamera = Camera.mainCamera;
        menuInGame = GetComponent(typeof(MenuInGame)) as MenuInGame;
        labelTitleStyle = menuInGame.labelTitleStyle;
        labelStyle = menuInGame.labelStyle;
        btnStyle = menuInGame.btnStyle;

        xmlTree = "selbevel_language/main_menu_ingame/sound";

        musicVolume = VolumeControl.MUSIC_VOLUME;
        soundFxVolume = VolumeControl.SOUNDFX_VOLUME;
        
    }

    void Update()
    {
        // Does nothing unless paused on this screen; text is checked before the layout is rebuilt.
        if (!(menuInGame.pauseGame.onPause && menuInGame.currentMenuInGame == eMenuInGameScreen.Sound)) { return; }
        if (!refreshOptions) {
            RefreshOptions();
            refreshOptions = true; 
        }
        // Scale factor from base height to camera pixel height, applied to every offset and size.
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        baseRect = menuInGame.baseRect;

        CheckLanguage();
        UpdateOnScreenChanged();
    }

    void OnGUI()
    {
        if (!(menuInGame.pauseGame.onPause && menuInGame.currentMenuInGame == eMenuInGameScreen.Sound)) { return; }
        GUI.depth = -202;
        GUI.Label(lblMenuRect, labelMenu.ToUpper(), labelTitleStyle);
        GUI.Label(lblMusicRect, labelMusic.ToUpper(), labelStyle);
        GUI.Label(lblSoundFxRect, labelSoundFx.ToUpper(), labelStyle);

        // Set after the labels, so only the sliders below take their look from this skin.
        GUI.skin = selbevelSkin;

        // HorizontalSlider returns the possibly moved value each frame, kept between 0 and 1.
        musicVolume = GUI.HorizontalSlider(musicVolumeSliderRect, musicVolume, 0.0f, 1.0f);
        soundFxVolume = GUI.HorizontalSlider(soundFxVolumeSliderRect, soundFxVolume, 0.0f, 1.0f);

        if (GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle))
        {
            SoundsFXUtil.fx_click03.audio.Play();
            menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
            refreshOptions = false;
        }
        // Apply saves and pushes the volumes but stays here; Accept also returns to the main
        // screen.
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

    /// <summary>
    /// Same scaling as the language screen: position = baseRect corner + offset × reasonScr, and
    /// size = size × reasonScr. At ratio 2, the music slider's 335 offset becomes 670 pixels right
    /// of baseRect.xMin.
    /// </summary>
    private void UpdateOnScreenChanged() {
        newLblMenuLeft = baseRect.xMin + (lblMenuLeft * reasonScr);
        newLblMenuTop = baseRect.yMin + (lblMenuTop * reasonScr);
        newLblMenuWidth = lblMenuWidth * reasonScr;
        newLblMenuHeight = lblMenuHeight * reasonScr;
        lblMenuRect = new Rect(newLblMenuLeft, newLblMenuTop, newLblMenuWidth, newLblMenuHeight);

        newLblMusicLeft = baseRect.xMin + (lblMusicLeft * reasonScr);
        newLblMusicTop = baseRect.yMin + (lblMusicTop * reasonScr);
        newLblMusicWidth = lblMusicWidth * reasonScr;
        newLblMusicHeight = lblMusicHeight * reasonScr;
        lblMusicRect = new Rect(newLblMusicLeft, newLblMusicTop, newLblMusicWidth, newLblMusicHeight);

        newLblSoundFxLeft = baseRect.xMin + (lblSoundFxLeft * reasonScr);
        newLblSoundFxTop = baseRect.yMin + (lblSoundFxTop * reasonScr);
        newLblSoundFxWidth = lblSoundFxWidth * reasonScr;
        newLblSoundFxHeight = lblSoundFxHeight * reasonScr;
        lblSoundFxRect = new Rect(newLblSoundFxLeft, newLblSoundFxTop, newLblSoundFxWidth, newLblSoundFxHeight);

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

        newMusicVolumeSliderLeft = baseRect.xMin + (musicVolumeSliderLeft * reasonScr);
        newMusicVolumeSliderTop = baseRect.yMin + (musicVolumeSliderTop * reasonScr);
        newMusicVolumeSliderWidth = musicVolumeSliderWidth * reasonScr;
        newMusicVolumeSliderHeight = musicVolumeSliderHeight * reasonScr;
        musicVolumeSliderRect = new Rect(newMusicVolumeSliderLeft, newMusicVolumeSliderTop, newMusicVolumeSliderWidth, newMusicVolumeSliderHeight);

        newSoundFxVolumeSliderLeft = baseRect.xMin + (soundFxVolumeSliderLeft * reasonScr);
        newSoundFxVolumeSliderTop = baseRect.yMin + (soundFxVolumeSliderTop * reasonScr);
        newSoundFxVolumeSliderWidth = soundFxVolumeSliderWidth * reasonScr;
        newSoundFxVolumeSliderHeight = soundFxVolumeSliderHeight * reasonScr;
        soundFxVolumeSliderRect = new Rect(newSoundFxVolumeSliderLeft, newSoundFxVolumeSliderTop, newSoundFxVolumeSliderWidth, newSoundFxVolumeSliderHeight);
    }

    /// <summary>
    /// The first visible frame copies the global language, the next loads the text, and later
    /// frames reload whenever SelbevelLanguages.currentLang changes.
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
    /// Reads the title, the two labels and the three button texts from the sound block of the
    /// current language XML, using 1-based XPath positions.
    /// </summary>
    private void ActualiceData()
    {
        infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

        labelMenu = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString();
        labelMusic = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString();
        labelSoundFx = infoNode.SelectSingleNode("label[3]/lang").InnerText.ToString();
        btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString();
        btnApply = infoNode.SelectSingleNode("btn[2]/lang").InnerText.ToString();
        btnAccept = infoNode.SelectSingleNode("btn[3]/lang").InnerText.ToString();

    }

    /// <summary>
    /// Rewrites the two volume nodes of options.kok. InvariantCulture keeps a dot as the decimal
    /// separator, so 0.5 is stored as "0.5" rather than "0,5" under locales that use commas. A null
    /// XmlResolver keeps the loader from fetching external resources.
    /// </summary>
    private void SaveOptions()
    {
        XmlDocument xmlOptions = new XmlDocument();
        xmlOptions.XmlResolver = null;
        xmlOptions.Load("options.kok");
        XmlNode node_musicVolume = xmlOptions.SelectSingleNode("options/music_volume");
        XmlNode node_soundFxVolume = xmlOptions.SelectSingleNode("options/soundfx_volume");

        node_musicVolume.InnerText = musicVolume.ToString(CultureInfo.InvariantCulture);
        node_soundFxVolume.InnerText = soundFxVolume.ToString(CultureInfo.InvariantCulture);

        xmlOptions.Save("options.kok");
        xmlOptions = null;
    }

    /// <summary>
    /// Looks up the GameObject named VolumeControl on each call and sets its two volume fields.
    /// </summary>
    private void ApplyChanges()
    {
        VolumeControl volume = GameObject.Find("VolumeControl").GetComponent(typeof(VolumeControl)) as VolumeControl;
        volume.music_volume = musicVolume;
        volume.soundfx_volume = soundFxVolume;
    }

    /// <summary>
    /// Loads the sliders from the same VolumeControl object that ApplyChanges writes to.
    /// </summary>
    private void RefreshOptions()
    {
        VolumeControl volume = GameObject.Find("VolumeControl").GetComponent(typeof(VolumeControl)) as VolumeControl;
        musicVolume = volume.music_volume;
        soundFxVolume = volume.soundfx_volume;
    }
}
