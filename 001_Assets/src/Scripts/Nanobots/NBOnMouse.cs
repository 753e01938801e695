/*
 * Draws the hover texture centred on the nanobot's screen position while nanoBotOnMouse is set,
 * copying each frame the size and y-flipped screen position that NBSelection computes.
 */
using UnityEngine;

public class NBOnMouse : MonoBehaviour {

	public bool nanoBotOnMouse;
	public Texture2D gizmoOnMouse;
	private float sizeGizmoAspect;
	private NBSelection nbSelection;
	private Vector3 screenPosition;
	
	// Use this for initialization
	void Start () {
		
		nbSelection = gameObject.GetComponent(typeof(NBSelection)) as NBSelection;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		sizeGizmoAspect = nbSelection.sizeGizmoAspect;
		screenPosition = nbSelection.screenPosition;
		
	}
	
	void OnGUI(){
		// Hidden for bots behind the camera (z <= 0) and while time is stopped.
		if(nanoBotOnMouse && screenPosition.z > 0 && Time.timeScale != 0)
		{
		//Desenhar botoes  gui
		GUI.depth = 102;
		
		Rect position = new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect);
				
		GUI.DrawTexture(position,gizmoOnMouse);
	
		}
	}

}
