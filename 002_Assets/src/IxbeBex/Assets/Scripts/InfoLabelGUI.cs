/*
 * Draws a semi-transparent info box beside the left panel, scaled to the camera height. Update
 * derives a scale factor from the camera pixel height, rescales the box and its padding every
 * frame, and swaps the label font only when the height changes. OnGUI draws with these cached
 * values.
 */
using UnityEngine;

public class InfoLabelGUI : MonoBehaviour
{
	/// <summary>
	/// Static initializers run once, so later changes to PanelLeftGUI's values are not picked up
	/// unless these fields are reassigned.
	/// </summary>
	public static float left = PanelLeftGUI.panelLeft + 158;
	public static float top = PanelLeftGUI.panelTop + 30;

	public Texture image;
	
	public float newLeft;
	public float newTop;
	public float newWidth;
	public float newHeight;

    GUIStyle labelStyle = new GUIStyle();

	float width = 305;
	float height = 130;
	
	Camera mainCamera;
	
	float reasonScr;
	
	private AllFontsToGame allFontsToGame;
	public Font currentFont;
	
    private bool screenChanged;
    private float lastScreenSize;
    private float screenHeight;

	void Start () 
	{
		mainCamera = Camera.mainCamera;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		labelStyle.border.bottom = 5;
		labelStyle.border.top = 5;
		labelStyle.border.left = 5;
		labelStyle.border.right = 5;
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
	}
	
	void Update ()
	{
		// Scale factor against the base resolution: a camera twice the base height gives 2, so the
		// 305 by 130 box becomes 610 by 260.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		
		UpdateOnScreenChanged();
	}
	
	void UpdateOnScreenChanged()
	{
		newLeft = left * reasonScr;
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		newHeight = height * reasonScr;

        // At a scale of 1.2 the padding is 15 × 1.2 = 18 pixels on each side.
        labelStyle.padding.bottom = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));
        labelStyle.padding.top = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));
        labelStyle.padding.left = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));
        labelStyle.padding.right = System.Convert.ToInt32(Mathf.Round(15 * reasonScr));

        ChangeFonts();
	}

	void OnGUI()
	{
		if(!GUIProperties.ON_SCREEN)
			return;
		
		GUI.depth = 0;

        // Fades the texture to 70% opacity, then restores full alpha so later GUI calls are not
        // faded.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
        GUI.DrawTexture(new Rect(newLeft, newTop, newWidth, newHeight), image, ScaleMode.StretchToFill);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);

		GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight), string.Empty, labelStyle);
	}

    void ChangeFonts()
    {    	
        // On the first frame lastScreenSize is 0, so any nonzero height counts as a change and a
        // font gets chosen.
        if (mainCamera.pixelHeight == lastScreenSize)
            screenChanged = false;
        else
            screenChanged = true;

        lastScreenSize = mainCamera.pixelHeight;

        if (!screenChanged)
            return;

        // Font by height band: for example, 1080 pixels picks arial[10]. Heights from 864 to 959
        // share arial[8], and 720 to 767 use arial[5]. Below 480 no band matches and currentFont
        // keeps its previous value.
        if (screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
        {
            currentFont = allFontsToGame.arial[1];
        }
        else if (screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
        {
            currentFont = allFontsToGame.arial[2];
        }
        else if (screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
        {
            currentFont = allFontsToGame.arial[3];
        }
        else if (screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])
        {
            currentFont = allFontsToGame.arial[5];
        }
        else if (screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
        {
            currentFont = allFontsToGame.arial[6];
        }
        else if (screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
        {
            currentFont = allFontsToGame.arial[7];
        }
        else if (screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
        {
            currentFont = allFontsToGame.arial[8];
        }
        else if (screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
        {
            currentFont = allFontsToGame.arial[8];
        }
        else if (screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
        {
            currentFont = allFontsToGame.arial[9];
        }
        else if (screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
        {
            currentFont = allFontsToGame.arial[10];
        }
    	
    	labelStyle.font = currentFont;
    }
}
