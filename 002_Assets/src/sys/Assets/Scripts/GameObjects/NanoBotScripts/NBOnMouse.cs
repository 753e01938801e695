/*
 * Draws the hover texture centred on the nanobot while nanoBotOnMouse is set, using the size and
 * GUI-space position that NBSelection computes each frame; nothing is drawn behind the camera or
 * while time is paused.
 */
using UnityEngine;

public class NBOnMouse : MonoBehaviour {
	public bool nanoBotOnMouse;
	public Texture2D gizmoOnMouse;
	
	float sizeGizmoAspect;
	Vector3 screenPosition;
	NBSelection nbSelection;
	
	void Start (){
		nbSelection = gameObject.GetComponent(typeof(NBSelection)) as NBSelection;
	}
	
	void Update (){
		sizeGizmoAspect = nbSelection.sizeGizmoAspect;
		screenPosition = nbSelection.screenPosition;
	}
	
	void OnGUI(){
		if (nanoBotOnMouse && screenPosition.z > 0 && Time.timeScale != 0){
			// Higher depth than the selection gizmo's 101, so the selection texture draws on top.
			GUI.depth = 102	;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect), gizmoOnMouse, ScaleMode.StretchToFill);
		}
	}
}
