/*
 * Hides the object's renderers, including children, while a "Navigation" collider lies between it
 * and the main camera. It shows them again when the view is clear. A coroutine casts a ray from
 * the object toward the camera, stopping at the camera's distance. rendererEnabled records the
 * last state so each change is applied once.
 */
using UnityEngine;
using System.Collections;

public class HideATP : MonoBehaviour {

	LayerMask layerMask;
	Camera selbevelCamera;
	
	bool rendererEnabled = false;
	
	//Metodo encargado de esconder la atpGroup cuando es ocupada por la mirada de la camara
	void Start () 
	{
		// Raycast needs a bitmask, so the layer index is shifted into its bit.
		layerMask = (LayerMask)(1 << LayerMask.NameToLayer("Navigation"));
		selbevelCamera = Camera.mainCamera;
		StartCoroutine(CheckFrontOfCamera());	
	}
	
	IEnumerator CheckFrontOfCamera()
	{
		while(true)
		{
			float distanceToCamera = Vector3.Distance(transform.position, selbevelCamera.transform.position);
			
			
			if(!rendererEnabled)
			{
				if(!Physics.Raycast(transform.position, 
					(selbevelCamera.transform.position - transform.position).normalized, 
					distanceToCamera, 
					layerMask))
				{
					GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
					rendererEnabled = true;
				}
			}
			if(rendererEnabled)
			{
				if(Physics.Raycast(transform.position, 
					(selbevelCamera.transform.position - transform.position).normalized, 
					distanceToCamera, 
					layerMask))
				{
					GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
					rendererEnabled = false;
				}
			}
			
			// Unity treats a yielded integer as a one-frame wait, so the check runs every frame.
			yield return 15;
		}
	}
}
