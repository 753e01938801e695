/*
 * Draws two toggles on the options screen, one for full screen and one for windowed, and keeps
 * them mutually exclusive. OnGUI writes the raw toggle states into the T fields, and CheckModes in
 * Update resolves them into the public modeFullScreen and modeWindowScreen flags. The toggles
 * start from Screen.fullScreen, while the public flags start false until the first CheckModes call
 * sets them. This class only records the choice.
 */
using UnityEngine;

public class MainModeScreenOptions : MonoBehaviour {
	public GUIStyle toggleStyle;
	public bool modeFullScreen = false;
	public bool modeWindowScreen = false;
	/// <summary>
	/// What the toggles currently show; the public flags without T hold the resolved mode.
	/// </summary>
	private bool modeFullScreenT = false;
	private bool modeWindowScreenT = false;
	private Camera mainCamera;
	private float mode1ToggleLeft = 300f;
	private float mode1ToggleTop = 247f;
	private float mode1ToggleWidth = 20f;
	private float mode1ToggleHeight = 20f;
	private float newMode1ToggleLeft;
	private float newMode1ToggleTop;
	private float newMode1ToggleWidth;
	private float newMode1ToggleHeight;
	private Rect mode1ToggleRect;
	private float mode2ToggleLeft = 520f;
	private float mode2ToggleTop = 247f;
	private float mode2ToggleWidth = 20f;
	private float mode2ToggleHeight = 20f;
	private float newMode2ToggleLeft;
	private float newMode2ToggleTop;
	private float newMode2ToggleWidth;
	private float newMode2ToggleHeight;
	private Rect mode2ToggleRect;	
	private MainOptions mainOptions;
	private MainMenu mainMenu;
	private float reasonScr;

	// Use this for initialization
	void Start () {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
		mainOptions = gameObject.GetComponent(typeof(MainOptions)) as MainOptions;
		if(Screen.fullScreen){
			modeFullScreenT = true;
			modeWindowScreenT = false;
		}else{
			modeFullScreenT = false;
			modeWindowScreenT = true;		
		}
	}
	
	// Update is called once per frame
	void Update () {
		reasonScr = mainCamera.pixelHeight /GUIBaseResolution.HEIGHT; 
        UpdateOnScreenChanged();
		CheckModes();
	}
	
	
	/// <summary>
	/// The left edges are offset from MainOptions.baseRect.xMin, but the tops are not offset
	/// vertically. At reasonScr 1 the full-screen toggle is at xMin + 300, y 247, and 20 by 20,
	/// with the windowed toggle 220 further right.
	/// </summary>
	void UpdateOnScreenChanged ()
	{
		newMode1ToggleLeft = mainOptions.baseRect.xMin + (mode1ToggleLeft * reasonScr);		
		newMode1ToggleTop = mode1ToggleTop * reasonScr;
		newMode1ToggleWidth = mode1ToggleWidth * reasonScr;
		newMode1ToggleHeight = mode1ToggleHeight * reasonScr;
		mode1ToggleRect = new Rect (newMode1ToggleLeft, newMode1ToggleTop, newMode1ToggleWidth, newMode1ToggleHeight);
		newMode2ToggleLeft = mainOptions.baseRect.xMin + (mode2ToggleLeft * reasonScr);		
		newMode2ToggleTop = mode2ToggleTop * reasonScr;
		newMode2ToggleWidth = mode2ToggleWidth * reasonScr;
		newMode2ToggleHeight = mode2ToggleHeight * reasonScr;
		mode2ToggleRect = new Rect (newMode2ToggleLeft, newMode2ToggleTop, newMode2ToggleWidth, newMode2ToggleHeight);
	}

	void OnGUI() {	
		if(mainMenu.MENUSCREEN != eMenu.OPTIONS)
			return;
		// While MainOptions reports onScreenOption and the left mouse button went down this frame,
		// the toggles are not drawn, so that click does not reach them.
		if(mainOptions.onScreenOption && Input.GetMouseButtonDown(0)){			
			return;
		}else{
			GUI.depth = 0;
			modeFullScreenT = GUI.Toggle(mode1ToggleRect, modeFullScreenT, string.Empty, toggleStyle);
			modeWindowScreenT = GUI.Toggle(mode2ToggleRect, modeWindowScreenT, string.Empty, toggleStyle);
		}
	}
	
	/// <summary>
	/// The two blocks run in order. Starting in full screen, the first block sets modeFullScreen
	/// and clears the windowed flags, while the second finds nothing to do. Clicking the windowed
	/// toggle makes modeWindowScreenT true, so the second block switches the flags and clears
	/// modeFullScreenT. Unticking the active toggle hits an else-if that ticks it again, so one
	/// mode always stays selected.
	/// </summary>
	void CheckModes ()
	{
		if(modeFullScreenT && modeFullScreen == false){
			modeFullScreen = true;
			modeWindowScreen = false;
			modeWindowScreenT = false;
		}else if(modeFullScreenT == false && modeFullScreen){
			modeFullScreen = true;
			modeFullScreenT = true;
			modeWindowScreen = false;
			modeWindowScreenT = false;
		}
		if(modeWindowScreenT && modeWindowScreen == false){
			modeWindowScreen = true;
			modeFullScreen = false;
			modeFullScreenT = false;
		}else if(modeWindowScreenT == false && modeWindowScreen){
			modeWindowScreen = true;
			modeWindowScreenT = true;
			modeFullScreen = false;
			modeFullScreenT = false;
		}
	}
}
