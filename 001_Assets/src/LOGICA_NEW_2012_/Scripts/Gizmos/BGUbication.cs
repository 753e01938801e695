/*
 * Marks objects on the BadGuys layer with a texture on the GUI. When such an object is off screen
 * or behind the camera, the texture is instead pinned to the nearest screen edge or corner. OnGUI
 * picks the case from screenPosition.z, from screenPosX and screenPosY measured against the bounds
 * maxX and maxY, and from two switches: outfrontCameraGizmos for edge markers in front of the
 * camera and backCameraGizmos for those behind it. Nothing is drawn while GUIProperties.ON_SCREEN
 * is false.
 */
using UnityEngine;

public class BGUbication : MonoBehaviour {

	public Texture2D gizmoSelect;
	private Vector3 screenPosition;
	private float distance;
	private float screenPosX;
	private float screenPosY;
	private float maxX;
	private float maxY;
	public Rect gizmoRect;

	private Camera selbevelCamera;
	
	/// <summary>
	/// This is the fraction of the texture's pixel size used for edge markers, so a 100 by 100
	/// texture gives a 17 by 17 marker.
	/// </summary>
	private float sizeAspect = 0.17f;	
	/// <summary>
	/// An on-screen marker is drawn only within this distance; edge markers have no such limit.
	/// </summary>
	private float cameraLimit = 30f;
	public bool outfrontCameraGizmos = true;
	public bool backCameraGizmos = true;
	/// <summary>
	/// Only the alpha of GUI.color is replaced before each draw, so the current tint is kept.
	/// </summary>
	public float alpha = 0.8f;
	
	void Start(){
		selbevelCamera = Camera.mainCamera;
	}
	
	void OnGUI() {
		
		if(!GUIProperties.ON_SCREEN)
			return;
		
		if(gameObject.layer == LayerMask.NameToLayer("BadGuys")){
			
		//front camera!! 	
		if(screenPosition.z >= 0) { 
			
			if(screenPosX >= 0 && screenPosX <= maxX) {
				
				// When the object is in view, the marker is drawn at gizmoRect, not at the
				// projected point.
				if(screenPosY >=0 && screenPosY <= maxY && distance <= cameraLimit) {
				GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
				// Unity draws lower GUI.depth on top, so 100 here lies above the 101 used by
				// BGSelection.
				GUI.depth = 100;
				GUI.DrawTexture(gizmoRect,gizmoSelect);	
				}
				
				if(outfrontCameraGizmos) {
					// If x is within range but y is past the bottom (GUI y grows downward) or
					// above the top, the marker is pinned to that edge at its own x.
					if(screenPosY > maxY){
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					// The rect's top-left corner sits on the clamp point, so a marker placed at
					// maxX or maxY reaches its own size beyond that line.
					var drawPosition = new Rect(screenPosX, maxY,  sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition,gizmoSelect);
				
					}
				
					if(screenPosY < 0) {
						GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
						GUI.depth = 100;
						var drawPosition1 = new Rect(screenPosX, 0, sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(drawPosition1,gizmoSelect);
					}
				}
			}
				
				
				
			if(outfrontCameraGizmos) {
				
			// For an object left of the screen, y is clamped into 0..maxY, which places the marker
			// on the left edge or in its top or bottom corner.
			if(screenPosX < 0){
			
				if(screenPosY >= 0 && screenPosY <= maxY) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha);
					GUI.depth = 100;
					var drawPosition2 = new Rect(0 , screenPosY,  sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition2,gizmoSelect);
				}
				
				if(screenPosY > maxY) {
						GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha);
						GUI.depth = 100;
						var drawPosition3 = new Rect(0 ,maxY , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(drawPosition3,gizmoSelect);
					}
						
						if(screenPosY < 0) {
						GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha);
						GUI.depth = 100;
						var drawPosition4 = new Rect(0 ,0 , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(drawPosition4,gizmoSelect);
					}
			}
				
				
				
			// The same as the left case, but on the right edge at x = maxX.
			if(screenPosX > maxX) {
				
					if(screenPosY >= 0 && screenPosY <= maxY) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha);
					GUI.depth = 100;
						var drawPosition5 = new Rect(maxX  ,screenPosY  , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(drawPosition5,gizmoSelect);
					}
					
					if(screenPosY > maxY) {
						GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha);
						GUI.depth = 100;
						var drawPosition6 = new Rect(maxX, maxY , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(drawPosition6,gizmoSelect);
						}
						
					if(screenPosY < 0) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha);
						GUI.depth = 100;
						var drawPosition7 = new Rect(maxX, 0, sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(drawPosition7,gizmoSelect);
					}
				}
			}
		}
			
		//back camera
		if(screenPosition.z < 0 && backCameraGizmos){
			
			// Behind the camera the sides are swapped: a point in the right half (past maxX/2) is
			// pinned to the left edge, and one in the left half to the right edge, with y clamped
			// as in front. For example, with maxX 800, x 600 is drawn at x 0.
			if(screenPosX > maxX/2){
				if(screenPosY >=0 && screenPosY <= maxY){
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					var drawPosition = new Rect(0 ,screenPosY, sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition,gizmoSelect);
				}	
				if(screenPosY > maxY) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					var drawPosition1 = new Rect(0, maxY , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition1,gizmoSelect);
				}
				if(screenPosY < 0) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					var drawPosition2 = new Rect(0 , 0 , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition2,gizmoSelect);
				}
			}
			
			// The <= here against the > above sends x exactly equal to maxX/2 to the right edge.
			if(screenPosX <= maxX/2){
				if(screenPosY >=0 && screenPosY <= maxY){
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					var drawPosition3 = new Rect(maxX ,screenPosY , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition3,gizmoSelect);
				}
				if(screenPosY > maxY) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					var drawPosition4 = new Rect(maxX , maxY , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition4,gizmoSelect);
				}
				if(screenPosY < 0) {
					GUI.color = new Color(GUI.color.r,GUI.color.g ,GUI.color.b,alpha); 
					GUI.depth = 100;
					var drawPosition5 = new Rect(maxX , 0 , sizeAspect * gizmoSelect.width,sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(drawPosition5,gizmoSelect);
				}
			}
		  }
		}
	}
}
