using UnityEngine;

/// <summary>
/// Only an Animation on the parent of the hit collider is rewound, so the hit collider must have a
/// parent transform.
/// </summary>
public class AnimationRewind : MonoBehaviour {
	
	private Ray mouseRay;//ray from the mouse coords
	private RaycastHit mouseHit;//where the ray hits the collider

	void Start () {
	}

	//This is done late
	void LateUpdate () {

		if(Input.GetKeyDown(KeyCode.F5)){
		//Create a ray from the Mouse click position
			mouseRay = Camera.mainCamera.ScreenPointToRay (Input.mousePosition);
		//Raycast (if it hits something, do something)
			if (Physics.Raycast (mouseRay, out mouseHit, 200F)) {
			 if (mouseHit.collider.transform.parent.animation){
				mouseHit.collider.transform.parent.animation.Rewind();
			 } 	
			}
		}
	}
}
