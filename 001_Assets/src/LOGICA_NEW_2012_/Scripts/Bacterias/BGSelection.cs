/*
 * Draws a selection texture over this object on screen while bgSelected is set, and can flash the
 * same texture as a short blink. Update projects the object's position into GUI coordinates and
 * works out the texture size from the distance to the main camera. OnGUI then draws from those
 * stored fields. When nanobots are selected and displayAimationGizmo has been raised, Update
 * starts one blink coroutine and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class BGSelection : MonoBehaviour {
	
	public bool bgSelected ;
	
	public Texture2D gizmoSelect;
	public float sizeGizmoAspect = 120f; //depende de la distancia!! formula
	public float cameraGizmoLimit = 130f;
	public float sizeGizmoLimit = 37f;
	private float currentRadius;
	private bool onGizmoLimit;
	private bool onColliderLimit;
	
	public Vector3 screenPosition;
	private float distance;
	
	
	private Selection selection;
	
	//nanobot selected
	public bool displayAimationGizmo;
	
	public bool activeFunction;
	
	private Camera selbevelCamera;
	
	void Start(){
	
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection))as Selection;		
		selbevelCamera = Camera.mainCamera;
	}
	
	void Update(){
		
		try{
			if(transform == null)
				this.enabled = false;
			
			distance = Vector3.Distance(transform.position, selbevelCamera.transform.position);		
			screenPosition = selbevelCamera.WorldToScreenPoint(transform.position);
			// WorldToScreenPoint measures y up from the bottom of the screen, but GUI measures it
			// down from the top, so y is flipped against the pixel height.
			screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;
			
			// z is positive only in front of the camera; behind it, the size keeps whatever value
			// it last had.
			if (screenPosition.z > 0) { 
				if (distance > cameraGizmoLimit) { // limitar cuando quede muy lejos
					// The flag means the clamped size is written once, when the object first
					// crosses the limit, not every frame.
					if (!onGizmoLimit) {
						sizeGizmoAspect = sizeGizmoLimit;
						onGizmoLimit = true;
					}
				} 
				else {
					onGizmoLimit = false;
					// The size is inverse to distance and equals sizeGizmoLimit right at the
					// limit, so there is no jump: with the defaults, distance 65 gives 130*37/65 =
					// 74 pixels, and distance 130 gives 37.
					sizeGizmoAspect = (cameraGizmoLimit * sizeGizmoLimit) / distance; 
				}
			}	
			
			if(selection.nanobotsSelected > 0 && displayAimationGizmo) {
				StartCoroutine(ActiveFunction());
				// Cleared at once so that each request starts only one blink.
				displayAimationGizmo = false;
			}
		}catch{this.enabled = false;}
		

	}
	
	void OnGUI() {
		
		if(!gizmoSelect)
			return ;
		
		//mouse
		if(bgSelected && screenPosition.z > 0 && Time.timeScale != 0) { //solo si pausa esta quitada!!
			
			GUI.depth = 101;
			// The rect is centered on the projected point.
			var drawPosition = new Rect(screenPosition.x - sizeGizmoAspect/2 ,screenPosition.y - sizeGizmoAspect /2 , sizeGizmoAspect ,sizeGizmoAspect);
			GUI.DrawTexture(drawPosition,gizmoSelect);
			}
		
		// Unlike the selection draw above, the blink ignores pause and the z check.
		if(activeFunction) {
			GUI.depth = 101;
			
			var drawPosition1 = new Rect(screenPosition.x - sizeGizmoAspect/2 ,screenPosition.y - sizeGizmoAspect /2 , sizeGizmoAspect ,sizeGizmoAspect);
			GUI.DrawTexture(drawPosition1,gizmoSelect);
		}
	}
	
	
	IEnumerator ActiveFunction() {
		BGOnMouse bGOnMouse = gameObject.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
		bGOnMouse.enabled = false;

		// Five toggles 0.5 s apart, starting from false, give on, off, on, off, on over 2.5 s.
		// BGOnMouse stays disabled for the whole blink.
		int times = 5;
		for (int i = 0; i < times; i++) {
			if(!activeFunction) {
				activeFunction = true;
			}
			else if (activeFunction) {
				activeFunction = false;
			}
			yield return new WaitForSeconds(0.5f);
		}
		activeFunction = false;
		bGOnMouse.enabled = true;
	}
	
	
}
