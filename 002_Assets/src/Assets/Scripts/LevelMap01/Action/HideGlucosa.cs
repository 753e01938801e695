/*
 * Hides the renderers of this object and its children while a Navigation-layer collider lies
 * between the object and the main camera. The renderers are shown again once the line is clear,
 * checked in a coroutine started from Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Oculta particulas si llegan a posicionarse detras de una pared
/// </summary>
public class HideGlucosa : MonoBehaviour{

	/// <summary>
	/// Variables.
	/// </summary>
	private LayerMask layerMask;
	private Camera selbevelCamera;
	private bool rendererEnabled;

	private void Start () {
		layerMask = 1 << LayerMask.NameToLayer("Navigation");
		selbevelCamera = Camera.mainCamera;
		StartCoroutine(CheckFrontOfCamera());
	}
	
	/// <summary>
	/// Chequea la posicion en cada frame
	/// </summary>
	IEnumerator CheckFrontOfCamera (){
		while (true){
			float distanceToCamera = Vector3.Distance (transform.position, selbevelCamera.transform.position);
			if (!rendererEnabled){
				// The ray runs from the object toward the camera and stops at the camera's
				// distance, so only walls in between count. Renderers are switched only when the
				// result differs from rendererEnabled, which starts false.
				if (!Physics.Raycast(transform.position, (selbevelCamera.transform.position - transform.position).normalized, distanceToCamera, layerMask)){
					GameObjectsUtils.ActivateGORendersIncludeChildrens(this.gameObject, true);
					rendererEnabled = true;
				}
			}
			else if (rendererEnabled){
				if (Physics.Raycast(transform.position, (selbevelCamera.transform.position - transform.position).normalized, distanceToCamera, layerMask)){
					GameObjectsUtils.ActivateGORendersIncludeChildrens(this.gameObject, false);
					rendererEnabled = false;
				}
			}
			yield return 15;
		}
	}
}
