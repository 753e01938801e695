/*
 * Draws two horizontal sliders on the options menu for music and sound-effect volume and keeps
 * their values in the public fields. Both start from VolumeControl. Update places each slider
 * relative to mainOptions.baseRect, scaled by the camera height. OnGUI draws the sliders only on
 * the options screen, and skips them on a frame where the mouse is pressed over the open
 * resolution list.
 */
using UnityEngine;

public class MainVolumeOptions : MonoBehaviour {
	//GUISkin
	public GUISkin volumeSkin;
	
	//SliderTypes
	public float musicVolume;
	public float soundFxVolume;
	
	//IMPORTANTES DATOS PARA CONFIGURACION
	//GUISLIDERS CAMERA
	private Camera mainCamera;
	
	//GUISLIDERS RECT MUSIC VOLUME
	private float musicVolumeSliderLeft = 340;
	private float musicVolumeSliderTop = 367;
	private float musicVolumeSliderWidth = 200;
	private float musicVolumeSliderHeight = 20;
	private float newMusicVolumeSliderLeft;
	private float newMusicVolumeSliderTop;
	private float newMusicVolumeSliderWidth;
	private float newMusicVolumeSliderHeight;
	private Rect musicVolumeSliderRect;
	//--------------------------------------------
	//GUISLIDERS RECT SOUNDFX VOLUME
	private float soundFxVolumeSliderLeft = 340;
	private float soundFxVolumeSliderTop = 427;
	private float soundFxVolumeSliderWidth = 200;
	private float soundFxVolumeSliderHeight = 20;
	private float newSoundFxVolumeSliderLeft;
	private float newSoundFxVolumeSliderTop;
	private float newSoundFxVolumeSliderWidth;
	private float newSoundFxVolumeSliderHeight;
	private Rect soundFxVolumeSliderRect;
	//-------------------------------------------
	private MainOptions mainOptions;
	private float reasonScr;
	private MainMenu mainMenu;


	void Start() {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu))as MainMenu;//IMPORTANTE
		mainCamera = Camera.mainCamera;		
		// Both sliders open at the values VolumeControl holds when Start runs.
		musicVolume = VolumeControl.MUSIC_VOLUME;
		soundFxVolume = VolumeControl.SOUNDFX_VOLUME;
		
		mainOptions = gameObject.GetComponent(typeof(MainOptions))as MainOptions;
	}
	
	// Update is called once per frame
	void Update () {
		// Ratio of the camera's pixel height to the GUI base height. For example, a camera twice
		// the base height doubles every offset and size below.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
	}
	
	void UpdateOnScreenChanged(){
		//MUSIC VOLUME SLIDER RECT
		newMusicVolumeSliderLeft = mainOptions.baseRect.xMin + musicVolumeSliderLeft * reasonScr;
		newMusicVolumeSliderTop = mainOptions.baseRect.yMin + musicVolumeSliderTop * reasonScr;
		newMusicVolumeSliderWidth = musicVolumeSliderWidth * reasonScr;
		newMusicVolumeSliderHeight = musicVolumeSliderHeight * reasonScr;
		musicVolumeSliderRect = new Rect(newMusicVolumeSliderLeft, newMusicVolumeSliderTop, newMusicVolumeSliderWidth, newMusicVolumeSliderHeight);
		//------------------------------------------------
		//SOUNDFX VOLUME SLIDER RECT
		newSoundFxVolumeSliderLeft = mainOptions.baseRect.xMin + soundFxVolumeSliderLeft * reasonScr;
		newSoundFxVolumeSliderTop = mainOptions.baseRect.yMin + soundFxVolumeSliderTop * reasonScr;
		newSoundFxVolumeSliderWidth = soundFxVolumeSliderWidth * reasonScr;
		newSoundFxVolumeSliderHeight = soundFxVolumeSliderHeight * reasonScr;
		soundFxVolumeSliderRect = new Rect(newSoundFxVolumeSliderLeft, newSoundFxVolumeSliderTop, newSoundFxVolumeSliderWidth, newSoundFxVolumeSliderHeight);
		//------------------------------------------------
	}
	
	
	void OnGUI() {
		//IMPORTANTE-----------------------------------------------------
		if (mainMenu.MENUSCREEN != eMenu.OPTIONS) {
			return;
		}
		//--------------------------------------------------------------
		
		if (mainOptions.onScreenOption && Input.GetMouseButtonDown(0)) {
			return;
		}
		
		// Depth 0 is drawn beneath the two combo boxes at −5 and −6.
		GUI.depth = (0 - 0); //-0
		// The skin applies to every GUI call after this one in this OnGUI pass.
		GUI.skin = volumeSkin;
		
		//MUSIC VOLUME SLIDER
		musicVolume = GUI.HorizontalSlider(musicVolumeSliderRect, musicVolume, 0.0F, 1.0F);
		
		//SOUNDFX VOLUME SLIDER
		soundFxVolume = GUI.HorizontalSlider(soundFxVolumeSliderRect, soundFxVolume, 0.0F, 1.0F);
	}
}
