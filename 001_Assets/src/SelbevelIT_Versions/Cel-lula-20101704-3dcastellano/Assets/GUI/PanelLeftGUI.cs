using UnityEngine;


public partial class PanelLeftGUI : MonoBehaviour 
{
	
	public Texture panelImage;
	public Rect panelRect;
	/// <summary>
	/// Static so button scripts can place themselves against this panel; CleanBtn reads panelLeft
	/// and panelTop in its field initializers.
	/// </summary>
	public static float panelLeft= 25.0f;
	public static float panelTop = 588.0f;
	private float panelWidth = 462.0f;
	private float panelHeight = 155.0f;
	
	private float newpanelLeft;
	private float newpanelTop;
	private float newpanelWidth;
	private float newpanelHeight;
	
	private Camera mainCamera;
	
	private float reasonScr;
	
	void Start () 
	{
		mainCamera = Camera.mainCamera;
	}

	void Update () 
	{
		//Logica que calcula los factores de correción en función de la resolución original y la resolución actual.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		//To control if screen changes
		UpdateOnScreenChanged();
	}
	
	void OnGUI()
	{
		if (!GUIProperties.ON_SCREEN)
			return;
		
		// Depth 10 draws the panel behind the buttons, which use depth -1, since lower depth is
		// drawn on top.
		GUI.depth = 10;
		// Keeps the current tint and sets alpha to 0.5, so the panel texture is drawn half
		// transparent.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
		GUI.DrawTexture(panelRect, panelImage, ScaleMode.StretchToFill);
		
	}
	
}
