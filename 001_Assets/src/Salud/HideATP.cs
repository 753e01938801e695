/*
 * Every 0.15 seconds, casts a ray from the object toward the main camera against the Navigation
 * layer. While something blocks the ray, the object's renderers, children included, are hidden,
 * and they are shown again once the ray is clear.
 */
using UnityEngine;
using System.Collections;

public class HideATP : MonoBehaviour {
	
	LayerMask layerMask;
	Camera selbevelCamera;
	bool rendererEnabled;
	
	// Use this for initialization
	void Start () {
		// Unlike the field in ATPGroupUbication, this is a bit mask, which is what Physics.Raycast
		// expects.
		layerMask = (1 << LayerMask.NameToLayer("Navigation"));
		selbevelCamera = Camera.mainCamera;
		StartCoroutine(CheckFrontOfCamera());
	}
	
	IEnumerator CheckFrontOfCamera(){
		while(true){
			float distance = Vector3.Distance(transform.position,selbevelCamera.transform.position);

			if(!rendererEnabled){
				if (!Physics.Raycast (transform.position, (selbevelCamera.transform.position - transform.position).normalized, distance,layerMask)){
					GameObjectsUtils.ActivateGORendersIncludeChildrens (gameObject,true);
					rendererEnabled = true;
				}
			}
			if(rendererEnabled){
				if (Physics.Raycast (transform.position, (selbevelCamera.transform.position - transform.position).normalized, distance,layerMask)){
					GameObjectsUtils.ActivateGORendersIncludeChildrens (gameObject,false);
					rendererEnabled = false;
				}	
			}
			
			yield return new WaitForSeconds (.15f);
		}
	}
}
