/*
 * Draws a marker icon for objects on the BadGuys layer so the player can find them on screen or
 * off it. Update projects the object's position, builds the icon rectangle, and works out maxX and
 * maxY, the largest top-left coordinates that keep the whole icon on screen. OnGUI compares the
 * icon position with 0 and those bounds. A nearby object in view gets its icon over it, and one in
 * front of the camera but off-screen is pinned to the nearest edge or corner. An object behind the
 * camera is pinned to the side opposite its projected x.
 */
using UnityEngine;

public class BGUbication : MonoBehaviour {
    public Texture2D gizmoSelect;

	/// <summary>
	/// The icon is 17% of the texture's pixel size; e.g. a 200 by 200 texture gives a 34 by 34
	/// icon.
	/// </summary>
	private float sizeAspect = 0.17f;
	/// <summary>
	/// Only the icon drawn over the object is limited to 30 units; the edge markers ignore
	/// distance.
	/// </summary>
	private float cameraLimit = 30.0f;
	public float alpha = 0.8f;
	
	private Vector3 screenPosition;
	private float distance;
	private float screenPosX;
	private float screenPosY;
	private float maxX;
	private float maxY;

	/// <summary>
	/// Turns on edge markers for objects in front of the camera whose icon falls off-screen.
	/// </summary>
	public bool outfrontCameraGizmos = true;
    /// <summary>
    /// Turns on edge markers for objects behind the camera.
    /// </summary>
    public bool backCameraGizmos = true;

    public Rect gizmoRect;

	private Camera selbevelCamera;

    // Use this for initialization
	void Start()
    {
        selbevelCamera = Camera.mainCamera;
	}

	// Update is called once per frame
	void Update()
    {
			distance = Vector3.Distance(this.transform.position,selbevelCamera.transform.position);
			screenPosition = selbevelCamera.WorldToScreenPoint(this.transform.position);
			screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;

			// E.g. an 800-pixel-wide view and a 34-pixel icon give maxX = 766, so an icon drawn at
			// 766 ends exactly at the right edge.
			maxX = selbevelCamera.pixelWidth - sizeAspect * gizmoSelect.width;
			maxY = selbevelCamera.pixelHeight - sizeAspect * gizmoSelect.height;
			// The icon is centred on the projected x; its top edge sits two icon heights above the
			// projected point, leaving a one-height gap below the icon.
			screenPosX = screenPosition.x - sizeAspect * gizmoSelect.width/2;
			screenPosY = screenPosition.y - sizeAspect * gizmoSelect.height * 2;
			
			gizmoRect = new Rect(screenPosX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
	}
	
	void OnGUI(){
	    
		// Global switch: nothing is drawn while it is false.
		if(!GUIProperties.ON_SCREEN){
            return;
		}
		
		
        //Solo para bacterias
		if(this.gameObject.layer == LayerMask.NameToLayer("BadGuys"))
        {			
			// Enfrente de la camara
			if(screenPosition.z >= 0.0f){

				// Horizontally on screen: the icon goes over the object when it is also vertically
				// inside and near enough, and is pinned to the top or bottom edge otherwise.
				if(screenPosX >= 0.0f && screenPosX <= maxX){
					
					// An object in view but farther than 30 units gets no icon at all, because the
					// edge branches only fire when the icon position is off-screen.
					if(screenPosY >= 0.0f && screenPosY <= maxY && distance <= cameraLimit){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
						GUI.DrawTexture(gizmoRect, gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(outfrontCameraGizmos){
						
						// Below the screen: x is kept and y is pinned to the bottom edge.
						if(screenPosY > maxY){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(screenPosX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						
						// Above the screen: x is kept and y is pinned to the top edge.
						if(screenPosY < 0.0f){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(screenPosX, 0.0f, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						
					}
				}
				
				// Horizontally off-screen: x is pinned to 0 or maxX, and y is kept or clamped to 0
				// or maxY, which puts the icon in a corner when both axes are out.
				if(outfrontCameraGizmos){
					if(screenPosX < 0.0f){

						if(screenPosY >= 0.0f && screenPosY <= maxY){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(0.0f, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}

						if(screenPosY > maxY){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(0.0f, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}

						if(screenPosY < 0.0f){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(0.0f, 0.0f, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						
					}
					
					// The same three vertical cases as the left-edge block, mirrored to the right
					// edge.
					if(screenPosX > maxX){

						if(screenPosY >= 0.0f && screenPosY <= maxY){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(maxX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}

						if(screenPosY > maxY){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(maxX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}

						if(screenPosY < 0.0f){
                            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                            GUI.depth = 100;
							GUI.DrawTexture(new Rect(maxX, 0.0f, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						
					}
					
				}
				
			}
			// Fin enfrente de la camara

			// Detreas de la camara 
			if(screenPosition.z < 0.0f && backCameraGizmos){

				// Behind the camera, sides are swapped: an icon on the right half of the screen
				// goes to the left edge, and y is clamped as for objects in front.
				if(screenPosX > maxX/2){

					if(screenPosY >= 0.0f && screenPosY <= maxY){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}

					if(screenPosY > maxY){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}

					if(screenPosY < 0.0f){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, 0.0f, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					
				}
				
				// The <= pairs with the > above, so every x lands on exactly one side and the
				// midpoint maxX/2 goes to the right edge.
				if(screenPosX <= maxX/2 ){
                   
					if(screenPosY >= 0.0f && screenPosY <= maxY){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
                        // Drawn at the right edge with the same y clamping as the left-side block.
                        GUI.DrawTexture(new Rect(maxX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}

					if(screenPosY > maxY){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}

					if(screenPosY < 0.0f){
                        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
                        GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, 0.0f, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					
				}
				
			}
			// Fin detreas de la camara
		}
	}
   
}
