/*
 * Draws a hover icon centred on the object while glucosaGroupOnMouse is true, the point is in
 * front of the camera and time is not paused. It reuses the size and screen position that
 * GlucosaGroupSelection on the same object computes each frame, and its depth of 102 puts it under
 * the selection icon.
 */
using UnityEngine;

public class GlucosaGroupOnMouse : MonoBehaviour {
	
	public bool glucosaGroupOnMouse;
	public Texture2D gizmoOnMouse;
	float sizeGizmoAspect;
	GlucosaGroupSelection glucosaGroupSelection;
	Vector3 screenPosition;
	
	// Use this for initialization
	void Start () {
		glucosaGroupSelection = gameObject.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
	}
	
	// Update is called once per frame
	void Update () {
		sizeGizmoAspect = glucosaGroupSelection.sizeGizmoAspect;
		screenPosition = glucosaGroupSelection.screenPosition;
	}
	
	void OnGUI(){
		if(glucosaGroupOnMouse && screenPosition.z > 0 && Time.timeScale!=0){
			GUI.depth = 102;
			Rect gizmoGlucosaGroup = new Rect(screenPosition.x-sizeGizmoAspect/2,screenPosition.y-sizeGizmoAspect/2,sizeGizmoAspect,sizeGizmoAspect);
			GUI.DrawTexture(gizmoGlucosaGroup,gizmoOnMouse,ScaleMode.StretchToFill);			
		}
	}
}
