/*
 * Tracks the screen position of the child agujero_collider and a gizmo size that shrinks with
 * camera distance, and draws a selection gizmo there while organelleSelected is set. When nanobots
 * become selected while displayAimationGizmo is set, a coroutine blinks the gizmo and keeps
 * OrganelleOnMouse disabled until the blink ends. OrganelleOnMouse copies screenPosition, widthImg
 * and heightImg from here each frame.
 */
using UnityEngine;
using System.Collections;

public class OrganelleSelection : MonoBehaviour {

	public bool organelleSelected;
	public Texture2D gizmoSelect;
	public float widthImg;
	public float heightImg;
	private float currentRadius;
	private bool onGizmoLimit;
	private bool onColliderLimit;
	private GameObject damagedZone;
	public Vector3 screenPosition;
	private float distance;
	private float sizeGizmoAspect = 0.3F;
	private float cameraGizmoLimit = 200F;
	private float sizeGizmoLimit = 0.14F;
	private Selection selection;
	public bool displayAimationGizmo;
	private bool activeFunction;
	private Camera mainCamera;

	// Use this for initialization
	void Start () {
		damagedZone = gameObject.transform.FindChild("agujero_collider").gameObject;
		selection = GameObject.Find ("MouseControl").GetComponent (typeof(Selection))as Selection;
		mainCamera = Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		distance = Vector3.Distance(damagedZone.transform.position, mainCamera.transform.position);
		// posición del gizmo en pantalla
		screenPosition = mainCamera.WorldToScreenPoint(damagedZone.transform.position);
		// WorldToScreenPoint measures y from the bottom of the screen while GUI rects measure it
		// from the top, so y is flipped.
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;

		// A z above zero means the point is in front of the camera; behind it the size keeps its
		// last value. Within 200 units the scale is 28 / distance, e.g. 100 units gives 0.28;
		// beyond 200 it stays at 0.14, matching the formula at exactly 200.
		if (screenPosition.z > 0) {
			if (distance > cameraGizmoLimit){
				if (!onGizmoLimit){
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			} else {
				onGizmoLimit = false;
				sizeGizmoAspect = cameraGizmoLimit * sizeGizmoLimit / distance;
			}
		}
		if(selection.nanobotsSelected > 0 && displayAimationGizmo){
			StartCoroutine(ActiveFunction());
			displayAimationGizmo = false;
		}
		widthImg = gizmoSelect.width * sizeGizmoAspect;
		heightImg = gizmoSelect.height * sizeGizmoAspect;
	}

	void OnGUI () 
	{
		
		if(organelleSelected){
		if (screenPosition.z > 0F)
		if(Time.timeScale !=0)
		{
			
			// Lower GUI.depth draws on top, so this gizmo covers the hover marker drawn at depth
			// 102.
			GUI.depth = 101;
			Rect rect = new Rect(screenPosition.x - widthImg/2, screenPosition.y - heightImg/2, widthImg, heightImg);

			GUI.DrawTexture(rect, gizmoSelect, ScaleMode.StretchToFill);
			}
		}

		if (activeFunction){
			GUI.depth = 101;
			Rect rect = new Rect(screenPosition.x - widthImg/2, screenPosition.y - heightImg/2, widthImg, heightImg);
			
			GUI.DrawTexture(rect, gizmoSelect, ScaleMode.StretchToFill);
			
		}
	}
	
	IEnumerator ActiveFunction(){
		OrganelleOnMouse selectableGO = gameObject.GetComponent (typeof(OrganelleOnMouse))as OrganelleOnMouse;
		selectableGO.enabled = false;
		// Five toggles half a second apart show the gizmo, hide it, show, hide, show; it is then
		// cleared after 2.5 seconds.
		for (int i= 0; i<5; i++){
			if(!activeFunction){
				activeFunction = true;
			} else if (activeFunction){
				activeFunction = false;
			}
			yield return new WaitForSeconds(0.5f);
		}
		activeFunction = false;
		selectableGO.enabled = true;
	}
}
