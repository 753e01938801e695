/*
 * Draws a hover gizmo centred where the sibling ATPGroupSelection places the object on screen,
 * copying that position and size every Update, and only while atpGroupOnMouse is set, the point is
 * ahead of the camera and time is not paused.
 */
using UnityEngine;

public class ATPGroupOnMouse : MonoBehaviour {

	public bool atpGroupOnMouse = false;
	public Texture2D gizmoOnMouse;
	
	float sizeGizmoAspect;
	ATPGroupSelection atpGroupSelection;
	
	Vector3 screenPosition;
	
	// Use this for initialization
	void Start () 
	{
		atpGroupSelection = (ATPGroupSelection)gameObject.GetComponent(typeof(ATPGroupSelection));
	}
	
	// Update is called once per frame
	void Update () 
	{
		sizeGizmoAspect = atpGroupSelection.sizeGizmoAspect;
		screenPosition = atpGroupSelection.screenPosition;
	}
	
	void OnGUI()
	{
		if(atpGroupOnMouse && screenPosition.z > 0 && Time.timeScale != 0)
		{
			GUI.depth = 102;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect),
				gizmoOnMouse);
			
		}
	}
}
