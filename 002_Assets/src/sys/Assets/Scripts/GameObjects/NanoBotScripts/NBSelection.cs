/*
 * Each frame converts the nanobot's position to GUI screen coordinates and sizes the gizmo by
 * camera distance; OnGUI draws the selection texture while nanoBotSelected is set. NBOnMouse reads
 * screenPosition and sizeGizmoAspect from here.
 */
using UnityEngine;

public class NBSelection : MonoBehaviour {
	public bool nanoBotSelected;
	public Texture2D gizmoSelect;
	
	public float sizeGizmoAspect = 50.0f;
	
	public float cameraGizmoLimit = 35.0f;
	public float sizeGizmoLimit = 20.0f;
	
	bool onGizmoLimit;
	bool onColliderLimit;
	
	public Vector3 screenPosition;
	
	float distance;
	
	Camera mainCamera;
	
	void Start () {
		mainCamera = Camera.mainCamera;
	}
	
	void Update () {
		distance = Vector3.Distance(transform.position, mainCamera.transform.position);
		
		screenPosition = mainCamera.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint measures y from the bottom, GUI from the top, so y is flipped.
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		// z > 0 means in front of the camera; otherwise the size keeps its last value.
		if(screenPosition.z > 0){
			if(distance > cameraGizmoLimit){
				if(!onGizmoLimit){
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			}else{
				onGizmoLimit = false;
				// Size falls with distance and equals sizeGizmoLimit at the limit: at 35 units it
				// is 35×20/35 = 20, and at 17.5 it is 40.
				sizeGizmoAspect = (cameraGizmoLimit * sizeGizmoLimit)/distance;
			}
		}
	}
	
	void OnGUI(){
		if (nanoBotSelected && screenPosition.z > 0 && Time.timeScale != 0){
			GUI.depth = 101	;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect, ScaleMode.StretchToFill);
		}
	}
}
