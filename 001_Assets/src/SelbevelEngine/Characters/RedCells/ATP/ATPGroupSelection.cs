/*
 * Projects this ATP group onto the screen each frame and sizes its gizmo by camera distance,
 * drawing a selection texture while atpGroupSelected is set. When displayAimationGizmo is set and
 * the Selection component reports selected nanobots, a blink starts, and the hover gizmo component
 * stays disabled until the blink ends.
 */
using UnityEngine;
using System.Collections;

public class ATPGroupSelection : MonoBehaviour {
	
	public float sizeGizmoAspect = 120;
	
	public float cameraGizmoLimit = 35;
	
	public float sizeGizmoLimit = 37;
	
	public bool atpGroupSelected;
	
	public Texture2D gizmoSelect;
	
	private float currentRadius;
	
	private bool onGizmoLimit;
	
	private bool onColliderLimit;
	
	private Camera selbevelCamera;
	
	public Vector3 screenPosition;
	
	private float distance;
	
	private Selection selection;
	
	public bool displayAimationGizmo;
	
	private bool activeFunction;
	
	void Start () {
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		selbevelCamera = Camera.mainCamera;
	}

	void Update () {
		distance = Vector3.Distance(transform.position, selbevelCamera.transform.position);

		screenPosition = selbevelCamera.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint measures y from the bottom and GUI measures it from the top, so y is
		// flipped.
		screenPosition.y = (float)selbevelCamera.pixelHeight - screenPosition.y;
		
		if (screenPosition.z > 0) {
			if (distance > cameraGizmoLimit) {
				if (!onGizmoLimit) {
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}			
			} else {
				onGizmoLimit = false;
				// Size scales inversely with distance: at 17.5 units it is 35*37/17.5 = 74 pixels,
				// and beyond 35 units it stays at 37.
				sizeGizmoAspect = (cameraGizmoLimit*sizeGizmoLimit/distance);
			}
		}
		if (selection.nanobotsSelected > 0 && displayAimationGizmo) {
			StartCoroutine(ActiveFunction());
			displayAimationGizmo = false;
		}
	}

	void OnGUI () {
		if (atpGroupSelected && screenPosition.z > 0 && Time.timeScale != 0) {            
	        // Lower GUI depth draws on top, so this texture sits above the hover gizmo at depth
	        // 102.
	        GUI.depth = 101;	                        
	        Rect rect = new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect);
	        GUI.DrawTexture(rect, gizmoSelect, ScaleMode.ScaleToFit);
		}
		if (activeFunction) {
			GUI.depth = 101;		
			Rect rect = new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect);
	        GUI.DrawTexture(rect, gizmoSelect, ScaleMode.ScaleToFit);
		}
	}
	
	IEnumerator ActiveFunction() {
		ATPGroupOnMouse group = gameObject.GetComponent(typeof(ATPGroupOnMouse)) as ATPGroupOnMouse;
		group.enabled = false;
		int numberRepeats = 5;
		// Five toggles half a second apart give on, off, on, off, on; the flag is then cleared and
		// the hover component re-enabled.
		for (int cont = 0; cont < numberRepeats; ++cont) {
			if (!activeFunction) {
				activeFunction = true;
			} else if (activeFunction) {
				activeFunction = false;
			}
			yield return new WaitForSeconds(0.5f);			
		}
		activeFunction = false;
		group.enabled = true;
	}
}
