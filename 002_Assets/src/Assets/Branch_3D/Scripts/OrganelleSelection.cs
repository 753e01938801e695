/*
 * Projects this organelle's agujero_collider child into GUI coordinates every frame and scales the
 * selection gizmo by camera distance, publishing screenPosition, widthImg and heightImg for
 * OrganelleOnMouse. OnGUI draws the gizmo while organelleSelected is set. ActiveFunction makes the
 * gizmo blink when nanobots are selected and displayAimationGizmo has been set.
 */
using UnityEngine;
using System.Collections;

public class OrganelleSelection : MonoBehaviour {
	
	public bool             organelleSelected;
	public Texture2D 		gizmoSelect;
	
	public float widthImg;
	public float heightImg;
	
	float 					currentRadius;
	float 					sizeGizmoAspect = 0.3F;
	
	float 					cameraGizmoLimit = 200;
	float					sizeGizmoLimit = 0.14F;
	bool 					onGizmoLimit;
	bool 					onColliderLimit;
	
	GameObject 				damagedZone;
	public Vector3 			screenPosition;
	float distance;
	
	Selection selection;
	
	public bool displayAimationGizmo;
	bool activeFunction;
	
	Camera mainCamera;
	
	void Start () {
		damagedZone = gameObject.transform.FindChild("agujero_collider").gameObject;
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		
		mainCamera = Camera.mainCamera;
	}
	
	void Update () {
		//controles de distancia
		distance = Vector3.Distance(damagedZone.transform.position, mainCamera.transform.position);
		
		screenPosition = mainCamera.WorldToScreenPoint( damagedZone.transform.position );
		// Screen y grows upward while GUI y grows downward, so y is flipped.
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		// z > 0 means the point is in front of the camera; behind it, the size keeps its previous
		// value.
		if (screenPosition.z > 0) {
			if(distance > cameraGizmoLimit) {
				if(!onGizmoLimit) {
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			}
			else {
				onGizmoLimit = false;
				// The scale is inversely proportional to distance and equals sizeGizmoLimit at
				// cameraGizmoLimit. At 100 units it is 200 * 0.14 / 100 = 0.28, and beyond 200 it
				// stays at 0.14.
				sizeGizmoAspect = cameraGizmoLimit * sizeGizmoLimit / distance;
			}
		}
		//fin controles de distancia
		
		if (selection.nanobotsSelected > 0 && displayAimationGizmo) {
			// displayAimationGizmo is a one-shot trigger, cleared here so that only one blink
			// starts.
			StartCoroutine(ActiveFunction());
			displayAimationGizmo = false;
		}
		
		widthImg = gizmoSelect.width * sizeGizmoAspect;
		heightImg = gizmoSelect.height * sizeGizmoAspect;
	
	}
	
	void OnGUI() {
		if(organelleSelected && screenPosition.z > 0 && Time.timeScale != 0) {
			GUI.depth = 101;
			GUI.DrawTexture(new Rect(screenPosition.x - widthImg/2,screenPosition.y - heightImg/2,widthImg,heightImg), gizmoSelect);
		}
		
		if(activeFunction) {
			GUI.depth = 101;
			GUI.DrawTexture(new Rect(screenPosition.x - widthImg/2,screenPosition.y - heightImg/2,widthImg,heightImg), gizmoSelect);
		}
	}
	
	/// <summary>
	/// Hides the hover gizmo and toggles activeFunction five times at 0.5 s steps (on, off, on,
	/// off, on), then turns it off and re-enables hover drawing.
	/// </summary>
	IEnumerator ActiveFunction() {
		OrganelleOnMouse organelleOnMouse = gameObject.GetComponent(typeof(OrganelleOnMouse)) as OrganelleOnMouse;
		organelleOnMouse.enabled = false;
		int repeticiones = 5;
		
		for(int i = 0; i < repeticiones; i++) {
			if(!activeFunction) {
				activeFunction = true;
			}
			else if (activeFunction) {
				activeFunction = false;
			}
			yield return new WaitForSeconds(0.5F);
		}
		activeFunction = false;
		organelleOnMouse.enabled = true;
	}
}
