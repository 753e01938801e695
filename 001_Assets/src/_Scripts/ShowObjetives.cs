/*
 * Each frame, casts a ray from the mouse up to 200 units; when the hit object carries a
 * NodeObjetiveId, its id is shown in guiText at the mouse position, otherwise the text is emptied.
 */
using UnityEngine;

public class ShowObjetives : MonoBehaviour {
	Ray mouseRay;
	RaycastHit mouseHit;
	string selected;
	NodeObjetiveId nodeObjetiveId;
	Vector2 mousePosition;

	void Start () {
	
	}
	
	void Update () {
	
		mouseRay= Camera.mainCamera.ScreenPointToRay( Input.mousePosition );
		
		if ( Physics.Raycast (mouseRay, out mouseHit, 200) ){
			nodeObjetiveId = mouseHit.collider.gameObject.GetComponent(typeof(NodeObjetiveId)) as NodeObjetiveId;
			if( nodeObjetiveId!=null ){
				selected = "    Id : " +nodeObjetiveId.nodeId;
			}else{
				selected = "";
			}
		}else{
			selected="";
		}
		
		guiText.pixelOffset = Input.mousePosition;
		guiText.text = selected;
		
	}
}
