/*
 * Draws the hover gizmo centred on the screen point, at the size that OrganelleSelection computes
 * each frame; Update copies those values here. Drawing happens only while organelleOnMouse is set,
 * the point is in front of the camera and the game is not paused.
 */
using UnityEngine;

public class OrganelleOnMouse : MonoBehaviour {
	
	public bool             organelleOnMouse = false;
	public Texture2D        gizmoOnMouse; 
	
	float widthImg;
	float heightImg;
	
	OrganelleSelection organelleSelection;
	Vector3 screenPosition;
	
	void Start () {
		organelleSelection = gameObject.GetComponent(typeof(OrganelleSelection)) as OrganelleSelection;
	}

	void Update () {
		
		widthImg = organelleSelection.widthImg;
		heightImg = organelleSelection.heightImg;
		screenPosition = organelleSelection.screenPosition;
	}
	
	void OnGUI() {	
		if(organelleOnMouse && screenPosition.z > 0  &&  Time.timeScale != 0) {
			GUI.depth = 102;
			GUI.DrawTexture(new Rect(screenPosition.x - widthImg/2,screenPosition.y - heightImg/2,widthImg,heightImg), gizmoOnMouse);
		}
	}
}
