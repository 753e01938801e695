/*
 * Draws a translucent icon over this object in screen space while it is on the ATPGroup layer and
 * within 90 units of the main camera. Update projects the position into GUI coordinates and stores
 * the icon's top-left corner and its allowed maximum. OnGUI runs after Update in the same frame
 * and reads those fields. When the point is off screen or behind the camera, the icon is pinned to
 * a screen edge instead, if the two public flags allow it.
 */
using UnityEngine;

public class ATPGroupUbication : MonoBehaviour {
	
	public Texture2D gizmoSelect;
	Vector3 screenPosition;
	/// <summary>
	/// Icons are drawn at half the texture's pixel size, so a 64x64 texture gives a 32x32 icon.
	/// </summary>
	float sizeAspect = 0.5f;
	float distance;
	/// <summary>
	/// Beyond this distance Update stops refreshing the positions and OnGUI draws nothing.
	/// </summary>
	float cameraLimit = 90f;
	float screenPosX, screenPosY;
	float maxX, maxY;
	public bool outfrontCameraGizmos = true;
	public bool backCameraGizmos = true;
	public float alpha = 0.8f;
	/// <summary>
	/// Holds the layer index returned by NameToLayer, not a bit mask, which is why it is compared
	/// directly with gameObject.layer.
	/// </summary>
	LayerMask atpLayerMask;
	Camera selbevelCamera;
	
	// Use this for initialization
	void Start () {
		atpLayerMask = LayerMask.NameToLayer("ATPGroup");
		selbevelCamera = Camera.mainCamera;
	}
	
	// Update is called once per frame
	void Update () {
		distance = Vector3.Distance(transform.position,selbevelCamera.transform.position);
		if (distance > cameraLimit) {return;}
		screenPosition = selbevelCamera.WorldToScreenPoint (transform.position);
		// WorldToScreenPoint measures y from the bottom while GUI rects measure from the top, so y
		// is flipped here.
		screenPosition.y = selbevelCamera.pixelHeight-screenPosition.y;
		// These are the largest top-left x and y that keep the scaled icon fully on screen. With
		// an 800x600 view and a 64x64 texture they are 768 and 568.
		maxX = selbevelCamera.pixelWidth - sizeAspect*gizmoSelect.width;
		maxY = selbevelCamera.pixelHeight - sizeAspect*gizmoSelect.height;
		// The icon is centred horizontally on the point and raised so its bottom edge sits half an
		// icon height above it. A GUI point at (400, 500) with a 32-pixel icon gives a corner at
		// (384, 452).
		screenPosX = screenPosition.x-sizeAspect*gizmoSelect.width/2;
		screenPosY = screenPosition.y-sizeAspect*gizmoSelect.height*1.5f;
	}
	
	void OnGUI(){
		if (distance > cameraLimit) {return;}
		if(gameObject.layer == atpLayerMask){
			if(screenPosition.z >= 0){
				// When the point is horizontally on screen, the icon is drawn at the point if y
				// also fits, or pinned to the top or bottom edge otherwise.
				if(screenPosX >= 0 && screenPosX <= maxX){
					if(screenPosY >= 0 && screenPosY <= maxY && distance <= cameraLimit){
						// Keeps the current GUI tint and only replaces its alpha.
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						// With depth 100 these icons draw beneath GUI that uses a lower depth,
						// such as CellAlarm's overlay at 50.
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(screenPosX,screenPosY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
					if(outfrontCameraGizmos){
						if(screenPosY > maxY ){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(screenPosX,maxY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(screenPosX,0,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
					}
				}
				// When the point is off the left or right edge, x is pinned to 0 or maxX and y is
				// clamped to 0..maxY, so a diagonal miss lands the icon in a screen corner.
				if(outfrontCameraGizmos){
					if(screenPosX < 0){
						if(screenPosY >= 0 && screenPosY <= maxY){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(0,screenPosY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
						if(screenPosY > maxY ){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(0,maxY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(0,0,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
					}
					if(screenPosX > maxX ){
						if(screenPosY >= 0 && screenPosY <= maxY){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(maxX,screenPosY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
						if(screenPosY > maxY ){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(maxX,maxY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
							GUI.depth = 100;
							Rect gizmoNucleus	= new Rect(maxX,0,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
							GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
						}
					}
				}
			}
			// For a point behind the camera the projected x falls on the side opposite the object.
			// A point projected right of maxX/2 therefore pins the icon to the left edge, and any
			// other point pins it to the right edge.
			if(screenPosition.z < 0 && backCameraGizmos){
				if(screenPosX > maxX/2){
					if(screenPosY >= 0 && screenPosY <= maxY){
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(0,screenPosY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
					if(screenPosY > maxY ){
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(0,maxY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
					if(screenPosY < 0){
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(0,0,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
				}
				if(screenPosX <= maxX/2){
					if(screenPosY >= 0 && screenPosY <= maxY){
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(maxX,screenPosY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
					if(screenPosY > maxY ){
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(maxX,maxY,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
					if(screenPosY < 0){
						GUI.color  = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
						GUI.depth = 100;
						Rect gizmoNucleus	= new Rect(maxX,0,sizeAspect*gizmoSelect.width,sizeAspect*gizmoSelect.height);
						GUI.DrawTexture(gizmoNucleus,gizmoSelect,ScaleMode.StretchToFill);
					}
				}
			}
		}
	}
}
