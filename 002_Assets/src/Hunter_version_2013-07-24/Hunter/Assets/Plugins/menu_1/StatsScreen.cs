/*
 * Shows a full-screen background and loads the main_menu_3D scene when Space or Escape is pressed;
 * StatsLevelInfo holds two static point totals.
 */
using UnityEngine;

public class StatsLevelInfo
{
	public static int totalPoints;
	public static int totalLevelPoints;
}

public class StatsScreen : MonoBehaviour {
	//referencias
	private Camera mainCamera;
	
	public Texture background;

	void Start () 
	{
		mainCamera = Camera.mainCamera;
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("main_menu_3D");
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(-1,-1,mainCamera.pixelWidth+2,mainCamera.pixelHeight+2), background, ScaleMode.StretchToFill);
	}
}
