/*
 * Computes this object's GUI-space position and a distance-scaled icon size each frame, and draws
 * a selection icon while glucosaGroupSelected is true. When the Selection component on the
 * MouseControl object reports selected nanobots, it plays a short blinking icon once per
 * displayAimationGizmo request. GlucosaGroupOnMouse reads screenPosition and sizeGizmoAspect from
 * here.
 */
using UnityEngine;
using System.Collections;

public class GlucosaGroupSelection : MonoBehaviour {
	
	public bool glucosaGroupSelected;
	public Texture2D gizmoSelect;
	float currentRadius;
	bool onGizmoLimit;
	bool onColliderLimit;
	public Vector3 screenPosition;
	float distance;
	Selection selection;
	public bool displayAimationGizmo;
	bool activeFunction;
	Camera selbevelCamera;
	public float sizeGizmoAspect = 100;
	public float cameraGizmoLimit = 35;
	public float sizeGizmoLimit = 32;
	
	// Use this for initialization
	void Start () {
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		selbevelCamera = Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		
		distance = Vector3.Distance(transform.position,selbevelCamera.transform.position);
		screenPosition = selbevelCamera.WorldToScreenPoint (transform.position);
		screenPosition.y = selbevelCamera.pixelHeight-screenPosition.y;
		
		if(screenPosition.z >0 ){
			// Past cameraGizmoLimit the size stays at sizeGizmoLimit. Closer in, it grows as
			// cameraGizmoLimit*sizeGizmoLimit/distance, so 35*32/17.5 gives 64, and the size meets
			// 32 at distance 35.
			if(distance > cameraGizmoLimit)
			{
				if(!onGizmoLimit){
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			}
			else{
				onGizmoLimit = false;
				sizeGizmoAspect = cameraGizmoLimit*sizeGizmoLimit/distance;
			}
		}
			
		if(selection.nanobotsSelected > 0){
			// Clearing the flag right after starting the coroutine starts only one blink per
			// request.
			if(displayAimationGizmo){
				StartCoroutine(ActiveFunction());	
				displayAimationGizmo = false;
			}
		}
	}
	
	void OnGUI(){
		if(glucosaGroupSelected && screenPosition.z > 0 && Time.timeScale!=0){
			GUI.depth = 101;
			Rect gizmoGlucosaGroup = new Rect(screenPosition.x-sizeGizmoAspect/2,screenPosition.y-sizeGizmoAspect/2,sizeGizmoAspect,sizeGizmoAspect);
			GUI.DrawTexture(gizmoGlucosaGroup,gizmoSelect,ScaleMode.StretchToFill);			
		}
		if(activeFunction){
			GUI.depth = 101;
			Rect selectionRect = new Rect(screenPosition.x-sizeGizmoAspect/2,screenPosition.y-sizeGizmoAspect/2,sizeGizmoAspect,sizeGizmoAspect);
			GUI.DrawTexture(selectionRect,gizmoSelect,ScaleMode.StretchToFill);
		}
	}
	
	IEnumerator ActiveFunction(){
		GlucosaGroupOnMouse glucosaGroupOnMouse = gameObject.GetComponent(typeof(GlucosaGroupOnMouse)) as GlucosaGroupOnMouse;
		glucosaGroupOnMouse.enabled = false;
		// Toggles the flag five times at half-second steps (on, off, on, off, on) and then forces
		// it off. This shows the icon three times over 2.5 seconds while the hover icon is
		// disabled.
		for(int i=0;i<5;i++){
			if(!activeFunction){activeFunction = true;}
			else if(activeFunction){activeFunction = false;}
			yield return new WaitForSeconds(.5f);
		}
		activeFunction = false;
		glucosaGroupOnMouse.enabled = true;
	}
}
