/*
 * Runs the in-game sound options screen while the game is paused and MenuInGame shows the Sound
 * screen. On the first visible Update of each visit it loads the volume from the VolumeControl
 * object. Each Update then refreshes the scale ratio and base rect, reloads the localized texts
 * when needed and calls UpdateOnScreenChanged. OnGUI edits only the local soundFxVolume. Apply and
 * Accept write that value to options.kok and then to VolumeControl, and Back discards it.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;

public partial class MenuSoundInGame:MonoBehaviour {

	/// <summary>
	/// Assigned to GUI.skin just before the slider, so the slider is drawn with this skin.
	/// </summary>
	public GUISkin selbevelSkin;
	
	private MenuInGame menuInGame;
	
	private Camera mainCamera;
	private float reasonScr;
	
	private GUIStyle labelTitleStyle = new GUIStyle();
	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle btnStyle = new GUIStyle();
	
	private SelbevelLanguage currentLanguage;
	
	/// <summary>
	/// Set after the first text load; from then on CheckLanguage reloads only when the global
	/// language differs from currentLanguage.
	/// </summary>
	private bool langLoaded = false;
	
	private XmlNode infoNode;
	
	private string xmlTree;
	
	/// <summary>
	/// Texts start as a single space and are drawn that way until ActualiceData first fills them,
	/// at least one frame after the screen opens.
	/// </summary>
	private string labelMenu = " ";
	private string labelSoundFx = " ";
	private string btnBack = " ";
	private string btnApply = " ";
	private string btnAccept = " ";
	
	private Rect baseRect;

	// Labels
	private float lblMenuTop = 70;
	private float lblMenuWidth = 600;
	private float lblMenuHeight = 50;

	private float lblSoundFxLeft = 150;
	private float lblSoundFxTop = 190;
	private float lblSoundFxWidth = 200;
	private float lblSoundFxHeight = 50;
	
	/// <summary>
	/// Working slider value in the range 0 to 1; it reaches VolumeControl and options.kok only
	/// through Apply or Accept.
	/// </summary>
	private float soundFxVolume;
	private float soundFxVolumeSliderLeft = 335;
	private float soundFxVolumeSliderTop = 192;
	private float soundFxVolumeSliderWidth = 160;
	private float soundFxVolumeSliderHeight = 20;

	// Buttons
	private float backBtnLeft = 150;
	private float backBtnTop = 330;
	private float backBtnWidth = 90;
	private float backBtnHeight = 25;

	private float applyBtnLeft = 275;
	private float applyBtnTop = 330;
	private float applyBtnWidth = 90;
	private float applyBtnHeight = 25;

	private float acceptBtnLeft = 400;
	private float acceptBtnTop = 330;
	private float acceptBtnWidth = 90;
	private float acceptBtnHeight = 25;
	
	private float lblMenuLeft;
	private float newLblMenuLeft;
	
	private float newLblMenuTop;
	private float newLblMenuWidth;
	private float newLblMenuHeight;
	
	private Rect lblMenuRect;
	
	private float newLblSoundFxLeft;
	private float newLblSoundFxTop;
	private float newLblSoundFxWidth;
	private float newLblSoundFxHeight;
	
	private Rect lblSoundFxRect;
	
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
	/// While false, the next visible Update reloads the slider from VolumeControl; each button in
	/// OnGUI sets it back to false.
	/// </summary>
	private bool refreshOptions;
	
	void Start(){
		mainCamera = Camera.mainCamera;
		
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		labelTitleStyle = menuInGame.labelTitleStyle;
		labelStyle = menuInGame.labelStyle;
		btnStyle = menuInGame.btnStyle;
		
		xmlTree = "selbevel_language/main_menu_ingame/sound";
		
		// RefreshOptions replaces this static value with the VolumeControl instance value on the
		// first Update in which the screen is visible.
		soundFxVolume = VolumeControl.SOUNDFX_VOLUME;
	}
	
	void Update(){
		if (! menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Sound) return;
		
		if (! refreshOptions){
			RefreshOptions();
			refreshOptions = true;
		}
		
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		baseRect = menuInGame.baseRect;

		CheckLanguage();
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI(){
		if (! menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Sound) return;
		
		// Lower depth values are drawn on top of higher ones.
		GUI.depth = - 202;
		
		GUI.Label(lblMenuRect, labelMenu.ToUpper(), labelTitleStyle);

		GUI.Label(lblSoundFxRect, labelSoundFx.ToUpper(), labelStyle);
		
		GUI.skin = selbevelSkin;
		soundFxVolume = GUI.HorizontalSlider(soundFxVolumeSliderRect, soundFxVolume, 0.0f, 1.0f);

		// Back Button
		if (GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle)){
			SoundsFXUtil.fx_click03.audio.Play();
			
			menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
			// Clearing the flag makes the next visit reload the stored volume, so an unsaved
			// slider edit is dropped.
			refreshOptions = false;
		}
		
		// Apply Button
		if (GUI.Button(applyBtnRect, btnApply.ToUpper(), btnStyle)){
			SoundsFXUtil.fx_click03.audio.Play();
			
			SaveOptions();
			ApplyChanges();
			
			// The next Update reads back the value ApplyChanges just gave VolumeControl, so the
			// slider stays where the user left it.
			refreshOptions = false;
		}
		
		// Accept Button
		if (GUI.Button(acceptBtnRect, btnAccept.ToUpper(), btnStyle)){
			SoundsFXUtil.fx_click03.audio.Play();
			
			SaveOptions();
			ApplyChanges();
			
			menuInGame.currentMenuInGame = eMenuInGameScreen.Main;
			refreshOptions = false;
		}
		
	}
	
	void CheckLanguage(){
		// The first call only records the language, the next call loads the texts, and later calls
		// reload them whenever SelbevelLanguages.currentLang has changed.
		if (currentLanguage == SelbevelLanguage.nulo){
			
			currentLanguage = SelbevelLanguages.currentLang;
			
		}else if (currentLanguage != SelbevelLanguage.nulo && ! langLoaded){
			ActualiceData();
			langLoaded = true;
		}
		
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData(){
		// XPath positions are 1-based, so label[3] is the third label element. A missing node
		// makes SelectSingleNode return null, and the InnerText access then throws.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelMenu = infoNode.SelectSingleNode ("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		labelSoundFx = infoNode.SelectSingleNode ("label[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		btnBack = infoNode.SelectSingleNode ("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnApply = infoNode.SelectSingleNode ("btn[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnAccept = infoNode.SelectSingleNode ("btn[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	void SaveOptions(){
		XmlDocument xmlDoc = new XmlDocument(); // create an empty xml document
		xmlDoc.XmlResolver = null;
		// Only the soundfx_volume node is changed, and that node must already exist, before the
		// whole document is written back.
		xmlDoc.Load ("options.kok");
		
		XmlNode soundfx_volumeNode = xmlDoc.SelectSingleNode("options/soundfx_volume");
		
		// The invariant culture keeps a dot as the decimal separator, so 0.75 is stored as "0.75"
		// and not as "0,75".
		soundfx_volumeNode.InnerText = soundFxVolume.ToString(CultureInfo.InvariantCulture);
		
		xmlDoc.Save("options.kok");
		
		xmlDoc = null;
	}
	
	void ApplyChanges(){
		VolumeControl volumeControl = GameObject.Find("VolumeControl").GetComponent(typeof(VolumeControl)) as VolumeControl;
			
		volumeControl.soundfx_volume = soundFxVolume;
	}
	
	void RefreshOptions(){
		VolumeControl volumeControl = GameObject.Find("VolumeControl").GetComponent(typeof(VolumeControl)) as VolumeControl;
		
		soundFxVolume = volumeControl.soundfx_volume;
	}
	
}
