using UnityEngine;

/// <summary>
/// Shows the id of the objective marker under the mouse in a GUIText that follows the cursor.
/// </summary>
public class ShowObjetives : MonoBehaviour {

	
	private Ray mouseRay;
	private RaycastHit mouseHit;

	// The text that will show on gui.
	private string selected;
	private NodeObjetiveId nodeObjetiveId;
	
	// Position that the text will be displayed.
	private Vector2 mousePosition;
	
	// Use this for initialization
	void Start () {
		
	}
		
	// Update is called once per frame
	void Update () {
		
		mouseRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(mouseRay, out mouseHit, 200)){
			nodeObjetiveId = mouseHit.collider.gameObject.GetComponent(typeof(NodeObjetiveId)) as NodeObjetiveId;
			if(nodeObjetiveId != null){
				selected = "    Id : " + nodeObjetiveId.nodeId;
			}
			else{
				selected = string.Empty;
			}
		}
		else{
			selected = string.Empty;
		}
		
		// The offset is the mouse position in screen pixels. The text is empty when nothing, or
		// something without NodeObjetiveId, is under the cursor.
		guiText.pixelOffset = Input.mousePosition;
		guiText.text = selected;
	}
}
