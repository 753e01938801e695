/*
 * Draws a hover marker texture centred on an organelle, reusing the screen position and scaled
 * size that OrganelleSelection on the same GameObject computes each frame. It draws only while
 * organelleOnMouse is set, the point is in front of the camera and the game is not paused.
 */
using UnityEngine;

public class OrganelleOnMouse : MonoBehaviour {

	public bool organelleOnMouse;
	public Texture2D	gizmoOnMouse;
	private float widthImg;
	private float heightImg;
	 
	private OrganelleSelection organelleSelection;
	private Vector3 screenPosition;
	// Use this for initialization
	void Start () {
		
		organelleSelection = gameObject.GetComponent (typeof(OrganelleSelection))as OrganelleSelection;
	}
	
	// Update is called once per frame
	void Update () {
		widthImg = organelleSelection.widthImg;
		heightImg = organelleSelection.heightImg;
		screenPosition = organelleSelection.screenPosition;
	}
	
	void OnGUI() {
		if (organelleOnMouse)
		if (screenPosition.z > 0)
		if (Time.timeScale != 0)
		{
			GUI.depth = 102;
			
			Rect rect = new Rect(screenPosition.x - widthImg/2, screenPosition.y - heightImg/2, widthImg, heightImg);
			
			GUI.DrawTexture(rect, gizmoOnMouse, ScaleMode.StretchToFill);
		}
	}
	
}
