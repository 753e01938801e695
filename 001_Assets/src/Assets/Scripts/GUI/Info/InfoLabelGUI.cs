/*
 * Draws a semi-transparent textured box scaled to the camera's pixel height, with a word-wrapped
 * white label style laid over it. Each frame, Update derives a scale factor from the camera
 * height. UpdateOnScreenChanged multiplies the fixed base layout and padding by that factor.
 * ChangeFonts then picks an Arial size from allFontsToGame, but only when the camera height
 * differs from the previous frame. OnGUI draws with the scaled rectangle and skips drawing while
 * GUIProperties.ON_SCREEN is false.
 */
using UnityEngine;

///<summary> 
///Shows a TextBox around characters and taunts. 
///</summary> 

public class InfoLabelGUI : MonoBehaviour {
	GUIStyle labelStyle = new GUIStyle();

	//background
	public Texture image;

	//size; (0, 0) top left.
	float width = 305f,
		  height = 130f;

	/// <summary>
	/// Base position in unscaled units, offset from the left panel's origin. Being static, it is
	/// shared by every instance and read from PanelLeftGUI once, when the class is initialized.
	/// </summary>
	public static float left = PanelLeftGUI.panelLeft + 158f,
							 top = PanelLeftGUI.panelTop + 30f;
	/// <summary>
	/// Scaled rectangle, recomputed each frame in UpdateOnScreenChanged and read by OnGUI.
	/// </summary>
	public float newLeft, newTop, newWidth, newHeight;

	//font control
	public Font currentFont;
	AllFontsToGame allFontsToGame; //Get script Ref
	bool screenChanged;
	/// <summary>
	/// Camera height seen on the previous ChangeFonts call. It starts at 0, so the first call
	/// counts as a change for any nonzero height and sets a font.
	/// </summary>
	float lastScreenSize;
	float screenHeight;
	
	//camera controll
	Camera mainCamera;
	float reasonScr;
	
	//Start //////////////////////////////////////////////////////////////////////////////////////
	private void Start()
	{
		//Get camera --------------------------------------------------------------------------
		mainCamera = Camera.mainCamera;
		//-------------------------------------------------------------------------------------

		//Conect to the existing allFontsToGame object --------------------------------------------------------------------------
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		//-------------------------------------------------------------------------------------

	    labelStyle.border.bottom = 5;
	    labelStyle.border.top = 5;
	    labelStyle.border.left = 5;
	    labelStyle.border.right = 5;
	    labelStyle.wordWrap = true;
	    labelStyle.clipping = TextClipping.Clip;
	    labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
	}

	//Update /////////////////////////////////////////////////////////////////////////////////////
	private void Update()
	{
		// Must run before UpdateOnScreenChanged, which scales by reasonScr and, through
		// ChangeFonts, reads screenHeight.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;

		//Fonts size are pre-set by rules:
		//Height: 1024, width 1280. Font size = 14
		//Update author or text vars when the screen size changes
		UpdateOnScreenChanged();
	}

	void UpdateOnScreenChanged()
	{
		// Example: with a scale of 0.75, the 305 by 130 box becomes 228.75 by 97.5, and padding 15
		// becomes 11.25, rounded to 11.
		newLeft = left * reasonScr;
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		newHeight = height * reasonScr;

		labelStyle.padding.bottom = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));
		labelStyle.padding.top = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));
		labelStyle.padding.left = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));
		labelStyle.padding.right = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));

		ChangeFonts();
	}

	//OnGUI //////////////////////////////////////////////////////////////////////////////////////
	void OnGUI () 
	{
		if(!GUIProperties.ON_SCREEN)
		{
			return;
		}

		GUI.depth = 0;

		// The background is drawn at 70% opacity, then alpha is restored to 1 so the label and
		// later draws in this call are opaque.
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 0.7f); 

		Rect textBox = new Rect (newLeft, newTop, newWidth, newHeight);
		GUI.DrawTexture(textBox, image, ScaleMode.StretchToFill);

		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1); 
		
		Rect labelToTutorialRect = new Rect (newLeft, newTop, newWidth, newHeight);
		GUI.Label (labelToTutorialRect, "", labelStyle);
	}

	//Change fonts ///////////////////////////////////////////////////////////////////////////////
	void ChangeFonts()
	{
		//Check if any screen size is changed during game 
		//(Could be determined by the user, it's available on PC and MAC but no in MOBILE)
		if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}
		else
		{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;

		if (screenChanged)
		{	
			// Height bands map to Arial indices; 864 to 960 both use index 8. If no band matches,
			// such as below 480, or the band's font is already set, currentFont keeps its previous
			// value and is assigned again unchanged.
			if( (screenHeight >= 480 && screenHeight < 576) && (labelStyle.font != allFontsToGame.arial[1]) )
			{
				currentFont = allFontsToGame.arial[1];
			}
			else if ( (screenHeight >= 576 && screenHeight < 600) && (labelStyle.font != allFontsToGame.arial[2]))
			{
				currentFont = allFontsToGame.arial[2];
			}
			else if ( (screenHeight >= 600 && screenHeight < 720) && (labelStyle.font != allFontsToGame.arial[3]))
			{
				currentFont = allFontsToGame.arial[3];
			}
			else if ( (screenHeight >= 720 && screenHeight < 768) && (labelStyle.font != allFontsToGame.arial[5]))
			{
				currentFont = allFontsToGame.arial[5];
			}
			else if ( (screenHeight >= 768 && screenHeight < 800) && (labelStyle.font != allFontsToGame.arial[6]))
			{
				currentFont = allFontsToGame.arial[6];
			}
			else if ( (screenHeight >= 800 && screenHeight < 864) && (labelStyle.font != allFontsToGame.arial[7]) )
			{
				currentFont = allFontsToGame.arial[7];
			}
			else if ( (screenHeight >= 864 && screenHeight < 900) && (labelStyle.font != allFontsToGame.arial[8]) )
			{
				currentFont = allFontsToGame.arial[8];
			}
			else if ( (screenHeight >= 900 && screenHeight < 960) && (labelStyle.font != allFontsToGame.arial[8]) )
			{
				currentFont = allFontsToGame.arial[8];
			}
			else if ( (screenHeight >= 960 && screenHeight < 1024) && (labelStyle.font != allFontsToGame.arial[9]) )
			{
				currentFont = allFontsToGame.arial[9];
			}
			else if ( (screenHeight >= 1024) && (labelStyle.font != allFontsToGame.arial[10]) )
			{
				currentFont = allFontsToGame.arial[10];
			}

			labelStyle.font = currentFont;
		}
	}
}
