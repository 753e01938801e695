/*
 * Owns the full-screen and windowed check boxes on the video page and keeps them behaving as a
 * pair of radio buttons. OnGUI writes clicks into the fields ending in T. CheckModes, called from
 * Update, then commits them to the public modeFullScreen and modeWindowScreen flags, which
 * MenuVideoInGame reads when saving and applying. Start and RefreshOptions set the toggles from
 * Screen.fullScreen, and the committed flags follow on the next CheckModes.
 */
using UnityEngine;

public class MenuVideoInGame_ModeFunction : MonoBehaviour
{
	public GUIStyle toggleStyle;
	
	public bool modeFullScreen;
	public bool modeWindowScreen;
	
	/// <summary>
	/// These are the toggle states as drawn. They can differ from the committed flags until
	/// CheckModes runs in Update.
	/// </summary>
	private bool modeFullScreenT;
	private bool modeWindowScreenT;
	
	private Camera 		mainCamera;
	private float 		reasonScr;
	
	/// <summary>
	/// Base-resolution layout, scaled by reasonScr and offset from baseRect's corner in
	/// UpdateOnScreenChanged.
	/// </summary>
	private float 		mode1ToggleLeft = 300.0f;
	private float 		mode1ToggleTop = 189.0f;
	private float 		mode1ToggleWidth = 20.0f;
	private float 		mode1ToggleHeight = 20.0f;
	
	private float 		newMode1ToggleLeft;
	private float 		newMode1ToggleTop;
	private float 		newMode1ToggleWidth;
	private float 		newMode1ToggleHeight;
	private Rect 		mode1ToggleRect = new Rect();
	
	private float 		mode2ToggleLeft = 465.0f;
	private float 		mode2ToggleTop = 189.0f;
	private float 		mode2ToggleWidth = 20.0f;
	private float 		mode2ToggleHeight = 20.0f;
	
	private float 		newMode2ToggleLeft;
	private float 		newMode2ToggleTop;
	private float 		newMode2ToggleWidth;
	private float 		newMode2ToggleHeight;
	private Rect 		mode2ToggleRect = new Rect();
	
	private MenuInGame menuInGame;
	
	private Rect		baseRect;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		
		if(Screen.fullScreen)
		{
			modeFullScreenT = true;
			modeWindowScreenT = false;
		}
		else
		{
			modeFullScreenT = false;
			modeWindowScreenT = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!menuInGame.pauseGame.onPause || (menuInGame.currentMenuInGame != eMenuInGameScreen.Video))
			return;
		
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		baseRect = menuInGame.baseRect;
		
		UpdateOnScreenChanged();
		
		CheckModes();
	}
	
	void OnGUI()
	{
		if(!menuInGame.pauseGame.onPause || (menuInGame.currentMenuInGame != eMenuInGameScreen.Video))
			return;
		
		// At -202 these boxes draw over MenuVideoInGame's labels at -201.
		GUI.depth = -202;
		
		modeFullScreenT = GUI.Toggle(mode1ToggleRect, modeFullScreenT, string.Empty, toggleStyle);
		modeWindowScreenT = GUI.Toggle(mode2ToggleRect, modeWindowScreenT, string.Empty, toggleStyle);
	}
	
	private void UpdateOnScreenChanged()
	{
		newMode1ToggleLeft = baseRect.xMin + mode1ToggleLeft*reasonScr;
		newMode1ToggleTop = baseRect.yMin + mode1ToggleTop*reasonScr;
		newMode1ToggleWidth = mode1ToggleWidth*reasonScr;
		newMode1ToggleHeight = mode1ToggleHeight*reasonScr;
		mode1ToggleRect = new Rect(newMode1ToggleLeft, newMode1ToggleTop, newMode1ToggleWidth, newMode1ToggleHeight);
		
		newMode2ToggleLeft = baseRect.xMin + mode2ToggleLeft*reasonScr;
		newMode2ToggleTop = baseRect.yMin + mode2ToggleTop*reasonScr;
		newMode2ToggleWidth = mode2ToggleWidth*reasonScr;
		newMode2ToggleHeight = mode2ToggleHeight*reasonScr;
		mode2ToggleRect = new Rect(newMode2ToggleLeft, newMode2ToggleTop, newMode2ToggleWidth, newMode2ToggleHeight);
	}
	
	/// <summary>
	/// Keeps exactly one mode committed. Checking an unchecked box commits that mode and unchecks
	/// the other one. Unchecking the active box re-checks it, so the only way to leave a mode is to
	/// pick the other. Example: with full screen active, a click on window skips the first block;
	/// the second block sets modeWindowScreen and clears both modeFullScreen and modeFullScreenT.
	/// </summary>
	private void CheckModes()
	{
		if(modeFullScreenT && !modeFullScreen)
		{
			modeFullScreen = true;
			modeWindowScreen = false;
			
			modeWindowScreenT = false;
		}
		else if(!modeFullScreenT && modeFullScreen)
		{
			modeFullScreen = true;
			modeFullScreenT = true;
			
			modeWindowScreen = false;
			
			modeWindowScreenT = false;
		}
		
		if(modeWindowScreenT && !modeWindowScreen)
		{
			modeWindowScreen = true;
			modeFullScreen = false;
			
			modeFullScreenT = false;
		}
		else if(!modeWindowScreenT && modeWindowScreen)
		{
			modeWindowScreen = true;
			modeWindowScreenT = true;
			
			modeFullScreen = false;
			
			modeFullScreenT = false;
		}
	}
	
	/// <summary>
	/// Resets only the drawn toggles to the live mode, which drops any unapplied switch. The
	/// committed flags catch up in the next CheckModes.
	/// </summary>
	public void RefreshOptions()
	{
		if(Screen.fullScreen)
		{
			modeFullScreenT = true;
			modeWindowScreenT = false;
		}
		else
		{
			modeFullScreenT = false;
			modeWindowScreenT = true;
		}
	}
}
