/*
 * Draws a selection gizmo over the object, scaled by its distance to the main camera. Update
 * projects the position into GUI coordinates and sizes the gizmo, and ATPGroupOnMouse reads both
 * public values. When displayAimationGizmo is set while the "MouseControl" Selection has nanobots
 * selected, a coroutine blinks the gizmo. While it blinks, the hover gizmo component is disabled.
 * OnGUI draws when atpGroupSelected is set or during a blink.
 */
using UnityEngine;
using System.Collections;

public class ATPGroupSelection : MonoBehaviour {
	
	
	public bool atpGroupSelected;
	public Texture2D gizmoSelect;
	public float sizeGizmoAspect = 120;
	public float cameraGizmoLimit = 35;
	public float sizeGizmoLimit = 37;
	float currentRadius;
	
	bool onGizmoLimit = false;
	bool onColliderLimit = false;
	public Vector3 screenPosition;
	float distance;
	
	Selection selection;
	
	bool activeFunction = false;
	public bool displayAimationGizmo;
	
	Camera selbevelCamera;
	
	
	void Start () 
	{
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		selbevelCamera = Camera.mainCamera;
	}
	
	void Update () 
	{		
		distance = Vector3.Distance(transform.position, selbevelCamera.transform.position);
		screenPosition = selbevelCamera.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint measures y from the bottom of the screen and GUI rects measure from
		// the top, so y is flipped.
		screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;
			
		if(screenPosition.z > 0)
		{
			if(distance > cameraGizmoLimit)
			{
				if(!onGizmoLimit) 
				{
					sizeGizmoAspect = sizeGizmoLimit;		
					onGizmoLimit = true;
				}
			}
			else
			{
				onGizmoLimit = false;
				// Size is inversely proportional to distance and equals sizeGizmoLimit at
				// cameraGizmoLimit; with the defaults, a distance of 17.5 gives 35 * 37 / 17.5 =
				// 74 pixels. The inspector value of 120 is replaced here.
				sizeGizmoAspect = (cameraGizmoLimit * sizeGizmoLimit) / distance;
	
			}
		}
		

		if(selection.nanobotsSelected > 0 && displayAimationGizmo)
		{
			StartCoroutine(ActiveFunction());
			displayAimationGizmo = false;
		}
	}
	
	void OnGUI()
	{
		if(atpGroupSelected && screenPosition.z > 0 && Time.timeScale != 0)
		{
			GUI.depth = 101;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect),
				gizmoSelect);
			
		}
		if(activeFunction)
		{
			GUI.depth = 101;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect),
				gizmoSelect);
		}
		
	}
	
	IEnumerator ActiveFunction()
	{
		ATPGroupOnMouse atpGroupOnMouse = (ATPGroupOnMouse)gameObject.GetComponent(typeof(ATPGroupOnMouse));
		atpGroupOnMouse.enabled = false;
		int repeticiones = 5;
		
		// Five toggles at 0.5 s each give on, off, on, off, on over 2.5 s. The flag is then forced
		// off, and the hover component is re-enabled.
		for(int i = 0; i < repeticiones; i++)
		{	
			if(!activeFunction) activeFunction = true;
			else if(activeFunction) activeFunction = false;
			
			yield return new WaitForSeconds(0.5f);	
		}
		activeFunction = false;	
		atpGroupOnMouse.enabled = true;
	}
}
