using UnityEngine;

public class NBSelection : MonoBehaviour {

	public bool nanoBotSelected;
	public Texture2D gizmoSelect;
	public float sizeGizmoAspect = 50;
	public float cameraGizmoLimit = 35;
	public float sizeGizmoLimit = 20;
	private bool onGizmoLimit;
	private bool onColliderLimit;
	public Vector3 screenPosition;
	
	private float distance;
	private Camera mainCamera;
	
	
	// Use this for initialization
	void Start () {
		
		//Get The main camera
		mainCamera = Camera.main;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	distance = Vector3.Distance(this.transform.position,mainCamera.transform.position);
	screenPosition = mainCamera.WorldToScreenPoint(this.transform.position);
	// WorldToScreenPoint measures y from the bottom; GUI rects measure from the top, so flip it.
	screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		//Only continues if is in front of camera
		if(screenPosition.z > 0)
		{
			//Manage the gizmo aspect size
			if(distance > cameraGizmoLimit)
			{
			// The fixed size is assigned once, on crossing the limit.
			if(!onGizmoLimit)
			{
				sizeGizmoAspect = sizeGizmoLimit;
				onGizmoLimit = true;
			}
			
			}else
			{
				onGizmoLimit = false;
				// Size is inversely proportional to distance. At 35 it is 20, matching the far
				// limit; at 17.5 it is 40; at 7 it is 100.
				sizeGizmoAspect = (cameraGizmoLimit * sizeGizmoLimit) / distance;
				
			}
		}
		
	}
	
	void OnGUI(){
		if(nanoBotSelected && screenPosition.z > 0 && Time.timeScale != 0)
		{
		//Desenhar botoes  gui
		GUI.depth = 101;
		
		Rect position = new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect);
				
		GUI.DrawTexture(position,gizmoSelect);
	
		}
	}
}
