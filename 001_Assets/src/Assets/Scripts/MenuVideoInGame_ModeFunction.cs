/*
 * Draws the two display-mode checkboxes of the in-game video screen and makes them act as a radio
 * pair. OnGUI stores clicks in modeFullScreenT and modeWindowScreenT. On the next Update,
 * CheckModes settles those clicks into modeFullScreen and modeWindowScreen, which MenuVideoInGame
 * reads on Apply or Accept. Start and RefreshOptions seed the toggles from Screen.fullScreen.
 */
using UnityEngine;

public partial class MenuVideoInGame_ModeFunction:MonoBehaviour {

	public GUIStyle toggleStyle;
	
	public bool modeFullScreen;
	public bool modeWindowScreen;
	
	/// <summary>
	/// The T fields hold the raw toggle states from OnGUI; the public flags hold the settled
	/// choice.
	/// </summary>
	private bool modeFullScreenT;
	private bool modeWindowScreenT;
	
	private Camera mainCamera;
	private float reasonScr;

	// Mode 1 Toggle
	private float mode1ToggleLeft = 300;
	private float mode1ToggleTop = 189;
	private float mode1ToggleWidth = 20;
	private float mode1ToggleHeight = 20;

	// Mode 2 Toggle
	private float mode2ToggleLeft = 465;
	private float mode2ToggleTop = 189;
	private float mode2ToggleWidth = 20;
	private float mode2ToggleHeight = 20;
	
	private float newMode1ToggleLeft;
	
	private float newMode1ToggleTop;
	private float newMode1ToggleWidth;
	private float newMode1ToggleHeight;
	
	private Rect mode1ToggleRect;
	
	private float newMode2ToggleLeft;
	private float newMode2ToggleTop;
	private float newMode2ToggleWidth;
	private float newMode2ToggleHeight;
	
	private Rect mode2ToggleRect;
	
	private MenuInGame menuInGame;
	
	private Rect baseRect;

	/// <summary>
	/// Both settled flags start false, so the first CheckModes sets the one that matches the seeded
	/// toggle.
	/// </summary>
	void Start(){
		mainCamera = Camera.mainCamera;
		
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		if (Screen.fullScreen){
			modeFullScreenT = true;
			modeWindowScreenT = false;
		}else{
			modeFullScreenT = false;
			modeWindowScreenT = true;
		}
	}
	
	void Update(){
		if (! menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Video) return;
			
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		baseRect = menuInGame.baseRect;

		UpdateOnScreenChanged();
		
		CheckModes();
	}
	
	void OnGUI(){
		if (! menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Video) return;
		
		GUI.depth = - 202;
		
		modeFullScreenT = GUI.Toggle(mode1ToggleRect, modeFullScreenT, "", toggleStyle);
		
		modeWindowScreenT = GUI.Toggle(mode2ToggleRect, modeWindowScreenT, "", toggleStyle);
	}
	
	/// <summary>
	/// Each branch that sets one flag clears the other, and unticking the active box ticks it
	/// again. Example: while full screen is active, a click on the window box makes both T values
	/// true; the first block does nothing, and the second sets window mode and clears both
	/// full-screen fields.
	/// </summary>
	void CheckModes(){
		if (modeFullScreenT && ! modeFullScreen){
			modeFullScreen = true;
			
			modeWindowScreen = false;
			modeWindowScreenT = false;
		}else if (! modeFullScreenT && modeFullScreen){
			modeFullScreen = true;
			modeFullScreenT = true;
			
			modeWindowScreen = false;
			modeWindowScreenT = false;
		}
		
		
		if (modeWindowScreenT && ! modeWindowScreen){
			modeWindowScreen = true;
			
			modeFullScreen = false;
			modeFullScreenT = false;
		}else if (! modeWindowScreenT && modeWindowScreen){
			modeWindowScreen = true;
			modeWindowScreenT = true;
			
			modeFullScreen = false;
			modeFullScreenT = false;
		}
	}
	
	/// <summary>
	/// Only the toggles are reseeded here; the settled flags catch up on the next CheckModes.
	/// </summary>
	public void RefreshOptions(){
		if (Screen.fullScreen){
			modeFullScreenT = true;
			modeWindowScreenT = false;
		}else{
			modeFullScreenT = false;
			modeWindowScreenT = true;
		}
	}
	
}
