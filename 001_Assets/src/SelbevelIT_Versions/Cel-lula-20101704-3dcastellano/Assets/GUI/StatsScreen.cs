using UnityEngine;


/// <summary>
/// Static fields survive LoadLevel, so these totals carry across scenes; nothing in this file
/// writes them.
/// </summary>
public class StatsLevelInfo
{
	public static int totalPoints;
	public static int totalLevelPoints;
}

public class StatsScreen : MonoBehaviour 
{
	public Texture background;
	private Camera mainCamera;

	
	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.mainCamera;
	}

	// Update is called once per frame
	void Update ()
	{
		//Espacio o Esc
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("main_menu_3D");
	}
	
	void OnGUI()
	{
		
		// Extends one pixel past every edge so the stretched texture leaves no border. At 1280x720
		// the rect is (-1, -1, 1282, 722).
		Rect backgroundRect = new Rect(-1, -1, mainCamera.pixelWidth + 2, mainCamera.pixelHeight + 2);
		GUI.DrawTexture(backgroundRect, background, ScaleMode.StretchToFill);
	}
	
}
