/*
 * Draws a selection texture centred on this object's screen position, sized by the object's
 * distance from the main camera. Update recomputes the distance and screen position every frame,
 * and OnGUI reads them. The texture shows steadily while moleculesGroupSelected is true, or as a
 * short blink. The blink starts when displayAimationGizmo is set and the Selection component on
 * "MouseControl" reports selected nanobots.
 */
using UnityEngine;
using System.Collections;

public class MoleculesGroupSelection : MonoBehaviour
{
	public bool moleculesGroupSelected = false;
	public Texture2D gizmoSelect;
	private float currentRadius;
	private bool onGizmoLimit = false;
	private bool onColliderLimit = false;
	public float sizeGizmoAspect = 120;
	public float cameraGizmoLimit = 35;
	public float sizeGizmoLimit = 37;
	public Vector3 screenPosition;
	private float distance;
	private Selection selection;
	public bool displayAimationGizmo;
	private bool activeFunction;
	private Camera selbevelCamera;

	void Start ()
	{
		
		selection = GameObject.Find ("MouseControl").GetComponent (typeof(Selection)) as Selection;
		selbevelCamera = Camera.mainCamera;
	}

	void Update ()
	{
		distance = Vector3.Distance (transform.position, selbevelCamera.transform.position);
		screenPosition = selbevelCamera.WorldToScreenPoint (transform.position);
		// WorldToScreenPoint measures y from the bottom of the screen, but GUI rects measure it
		// from the top, so y is flipped.
		screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;

		// A z of zero or less means the object is not in front of the camera, so the size is left
		// unchanged.
		if (screenPosition.z > 0) {
			// Past cameraGizmoLimit the size is fixed at sizeGizmoLimit. Closer in, it grows as 35
			// * 37 / distance, so at distance 17.5 it is 74 px. At exactly 35 both branches give
			// 37, so there is no jump.
			if (distance > cameraGizmoLimit) {
				if (!onGizmoLimit) {
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			} else {
				onGizmoLimit = false;
				sizeGizmoAspect = cameraGizmoLimit * sizeGizmoLimit / distance;
			}
		}
		

		if (selection.nanobotsSelected > 0 && displayAimationGizmo) {
			StartCoroutine (ActiveFunction ());
			// The request is cleared so each request starts only one blink coroutine.
			displayAimationGizmo = false;
		}

	}

	void OnGUI ()
	{
		if (moleculesGroupSelected && screenPosition.z > 0 && Time.timeScale != 0) {
			GUI.depth = 101;
			GUI.DrawTexture (new Rect (screenPosition.x - sizeGizmoAspect / 2, screenPosition.y - sizeGizmoAspect / 2, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect, ScaleMode.ScaleToFit);
		}
		if (activeFunction) {
			GUI.depth = 101;
			GUI.DrawTexture (new Rect (screenPosition.x - sizeGizmoAspect / 2, screenPosition.y - sizeGizmoAspect / 2, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect, ScaleMode.ScaleToFit);
		}
	}

	IEnumerator ActiveFunction ()
	{
		MoleculesGroupOnMouse moleculesGroupOnMouse = gameObject.GetComponent (typeof(MoleculesGroupOnMouse)) as MoleculesGroupOnMouse;
		// MoleculesGroupOnMouse stays disabled for the whole blink and is re-enabled at the end.
		moleculesGroupOnMouse.enabled = false;

		int repeticiones = 5;
		int i = 0;
		while (i < repeticiones) {
			if (activeFunction == false) {
				activeFunction = true;
			} else if (activeFunction == true) {
				activeFunction = false;
			}
			yield return new WaitForSeconds (0.5f);
			++i;
		}
		activeFunction = false;
		moleculesGroupOnMouse.enabled = true;
	}

}
