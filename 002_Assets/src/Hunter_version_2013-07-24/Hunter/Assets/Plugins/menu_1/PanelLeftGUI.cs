/*
 * Draws the left HUD panel texture at half opacity, scaled each frame by camera height over the
 * base height. Its public static panelLeft and panelTop are the base-unit origin that other GUI
 * scripts add their offsets to.
 */
using UnityEngine;

public class PanelLeftGUI : MonoBehaviour {
	
	private float newpanelLeft, newpanelTop;
	private float newpanelWidth, newpanelHeight;
	private float panelWidth = 462;
	private float panelHeight = 155;
	public static float panelLeft = 25;
	public static float panelTop = 588;
	private Camera mainCamera;
	private float reasonScr;

	public Texture panelImage;
	public Rect panelRect;
	
	void Start () 
	{
		mainCamera = Camera.mainCamera;
	}
	
	void Update () 
	{
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		UpdateOnScreenChanged();
	}
	
	void UpdateOnScreenChanged()
	{
		newpanelLeft = panelLeft * reasonScr;
		newpanelTop = panelTop * reasonScr;
		newpanelWidth = panelWidth * reasonScr;
		newpanelHeight = panelHeight * reasonScr;
		panelRect = new Rect(newpanelLeft, newpanelTop, newpanelWidth, newpanelHeight);
	}
	
	void OnGUI()
	{
		if (!GUIProperties.ON_SCREEN) return;
		// Depth 10 puts the panel behind the buttons and labels drawn at 0 or lower.
		GUI.depth = 10;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
		GUI.DrawTexture(panelRect, panelImage, ScaleMode.StretchToFill);
	}
}
