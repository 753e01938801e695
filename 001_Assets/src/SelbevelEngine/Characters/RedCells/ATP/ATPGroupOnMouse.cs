/*
 * Draws a hover texture centred on this object's screen point, using the size and position that
 * the ATPGroupSelection on the same GameObject computes each frame; that component must exist at
 * Start.
 */
using UnityEngine;

public class ATPGroupOnMouse : MonoBehaviour {	
	
	public bool atpGroupOnMouse;

	public Texture2D gizmoOnMouse;	
	
	private float sizeGizmoAspect;
	
	private ATPGroupSelection atpGroupSelection;	 
	
	private Vector3 screenPosition;
	
	void Start () {
		atpGroupSelection = gameObject.GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;		
	}

	void Update () {
		sizeGizmoAspect = atpGroupSelection.sizeGizmoAspect;
		screenPosition = atpGroupSelection.screenPosition; 
	}

	void OnGUI () {
		// z > 0 skips objects behind the camera, and a zero time scale hides the gizmo.
		if (atpGroupOnMouse && screenPosition.z > 0 && Time.timeScale != 0) {            
	        GUI.depth = 102;	                        
	        Rect rect = new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect);
	        GUI.DrawTexture(rect, gizmoOnMouse, ScaleMode.ScaleToFit);
		}
	}
}
