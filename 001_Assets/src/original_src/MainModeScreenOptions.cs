/*
 * Keeps the full-screen and windowed toggles working as a pair, with one mode chosen at a time.
 * Start sets the toggles from Screen.fullScreen, OnGUI lets the player click them on the options
 * screen, and Update turns the clicks into the public modeFullScreen and modeWindowScreen flags
 * that MainOptions reads when saving and applying.
 */
using UnityEngine;

public partial class MainModeScreenOptions : MonoBehaviour
{
	public GUIStyle toggleStyle;
	
	public bool modeFullScreen, modeWindowScreen;
	/// <summary>
	/// These hold the raw toggle values from OnGUI. CheckModes compares them with the public flags
	/// each frame to detect a click.
	/// </summary>
	private bool modeFullScreenT, modeWindowScreenT;
	
	private Camera mainCamera;

	private float mode1ToggleLeft = 300;
	private float mode1ToggleTop = 247;
	private float mode1ToggleWidth = 20;
	private float mode1ToggleHeight = 20;
	private float newMode1ToggleLeft;
	private float newMode1ToggleTop;
	private float newMode1ToggleWidth;
	private float newMode1ToggleHeight;
	private Rect mode1ToggleRect = new Rect();

	private float mode2ToggleLeft = 520;
	private float mode2ToggleTop = 247;
	private float mode2ToggleWidth = 20;
	private float mode2ToggleHeight = 20;
	private float newMode2ToggleLeft;
	private float newMode2ToggleTop;
	private float newMode2ToggleWidth;
	private float newMode2ToggleHeight;
	private Rect mode2ToggleRect = new Rect();

	private MainOptions mainOptions;
	private MainMenu mainMenu;
	private float reasonScr;

	void Start ()
	{
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
		mainOptions = gameObject.GetComponent(typeof(MainOptions)) as MainOptions;
		
		if (Screen.fullScreen)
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
	
	void Update()
	{
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		UpdateOnScreenChanged();
		
		CheckModes();
	}
	
	void OnGUI()
	{
		if (mainMenu.MENUSCREEN != eMenu.OPTIONS)
			return;
		
		// Skipping the draw on a mouse press while onScreenOption is set keeps that click from
		// reaching the toggles.
		if (mainOptions.onScreenOption == true && Input.GetMouseButtonDown(0))
			return;
		
		// Depth 0 draws the toggles above the panel that MainOptions draws at depth 10.
		GUI.depth = 0;
		
		modeFullScreenT = GUI.Toggle( mode1ToggleRect, modeFullScreenT, "", toggleStyle);
		modeWindowScreenT = GUI.Toggle( mode2ToggleRect, modeWindowScreenT, "", toggleStyle);
	}
	
	/// <summary>
	/// Picking the unchosen mode moves the choice to it and clears the other. Unticking the chosen
	/// mode is undone, so the only way to change the choice is to pick the other mode. Example:
	/// full screen is chosen and gets unticked, so the second branch sets modeFullScreenT back to
	/// true.
	/// </summary>
	private void CheckModes()
	{
		if (modeFullScreenT == true && modeFullScreen == false)
		{
			modeFullScreen = true;
			modeWindowScreen = false;
			modeWindowScreenT = false;
		}
		else
		if (modeFullScreenT == false && modeFullScreen == true)
		{
			modeFullScreen = true;
			modeFullScreenT = true;
			modeWindowScreen = false;
			modeWindowScreenT = false;
		}
		
		if (modeWindowScreenT == true && modeWindowScreen == false)
		{
			modeWindowScreen = true;
			modeFullScreen = false;
			modeFullScreenT = false;
		}
		else
		if (modeWindowScreenT == false && modeWindowScreen == true)
		{
			modeWindowScreen = true;
			modeWindowScreenT = true;
			modeFullScreen = false;
			modeFullScreenT = false;
		}
	}
}
