/*
 * Draws a semi-transparent marker at half the texture's pixel size for this object, but only while
 * the object's tag equals tagRelated. Update turns the world position into GUI coordinates. It
 * also computes the marker's top-left corner and the largest corner that still keeps the marker
 * fully on screen. OnGUI draws the marker at its own spot when it fits, or pins it to the nearest
 * screen edge or corner. outfrontCameraGizmos controls pinning for objects in front of the camera,
 * and backCameraGizmos controls it for objects behind.
 */
using UnityEngine;

public class MoleculesGroupUbication : MonoBehaviour
{
	public Texture2D gizmoSelect;
	/// <summary>
	/// The marker is drawn at this fraction of the texture's width and height.
	/// </summary>
	private float sizeAspect = 0.5f;
	/// <summary>
	/// Distance in world units; only the unclamped on-screen draw checks it.
	/// </summary>
	private float cameraLimit = 30;
	public string tagRelated;
	public bool outfrontCameraGizmos = true;
	public bool backCameraGizmos = true;
	private Vector3 screenPosition;
	public float alpha = 0.8f;
	private float distance;
	private float screenPosX;
	private float screenPosY;
	private float maxX;
	private float maxY;
	private Camera selbevelCamera;
	void Start ()
	{
		selbevelCamera = Camera.mainCamera;
	}

	
	void Update ()
	{
		distance = Vector3.Distance (transform.position, selbevelCamera.transform.position);
		screenPosition = selbevelCamera.WorldToScreenPoint (transform.position);
		screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;
		
		// This is the largest top-left x that keeps the marker inside the screen. For example, a
		// 1024 px wide view and a 64 px texture give 1024 - 32 = 992.
		maxX = selbevelCamera.pixelWidth - sizeAspect * gizmoSelect.width;
		maxY = selbevelCamera.pixelHeight - sizeAspect * gizmoSelect.height;
		
		// The marker is centred horizontally on the projected point.
		screenPosX = screenPosition.x - sizeAspect * gizmoSelect.width / 2;
		// The offset is one full texture height, which is two marker heights. With a 64 px texture
		// the top sits 64 px above the point, so the marker's bottom is 32 px above it.
		screenPosY = screenPosition.y - sizeAspect * gizmoSelect.height * 2;
	}

	void OnGUI ()
	{
		if (gameObject.tag == tagRelated) {
			// In front of the camera, including z of exactly zero.
			if (screenPosition.z >= 0) {
				if (screenPosX >= 0 && screenPosX <= maxX) {
					// The marker is drawn at its true position only when fully on screen and
					// within cameraLimit. The pinned draws below ignore distance.
					if (screenPosY >= 0 && screenPosY <= maxY && distance <= cameraLimit) {
						// The current GUI colour is kept and only its alpha is replaced.
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (screenPosX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
					// With x in range, only y is clamped: to maxY below the screen or to 0 above
					// it.
					if (outfrontCameraGizmos) {
						if (screenPosY > maxY) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (screenPosX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
						if (screenPosY < 0) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (screenPosX, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
					}
				}
				// With x off screen, x is pinned to 0 or maxX. A y that is also out of range puts
				// the marker in a corner.
				if (outfrontCameraGizmos) {
					if (screenPosX < 0) {
						if (screenPosY >= 0 && screenPosY <= maxY) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (0, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
						if (screenPosY > maxY) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (0, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
						if (screenPosY < 0) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (0, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
					}
					if (screenPosX > maxX) {
							
						if (screenPosY >= 0 && screenPosY <= maxY) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (maxX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
						if (screenPosY > maxY) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (maxX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
						if (screenPosY < 0) {
							GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture (new Rect (maxX, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
						}
					}
				}
			}
			// For an object behind the camera the sides are swapped. A projected x beyond maxX / 2
			// pins to the left edge and anything else pins to the right edge, with y clamped as
			// before.
			if (screenPosition.z < 0 && backCameraGizmos) {
				if (screenPosX > maxX / 2) {
					if (screenPosY >= 0 && screenPosY <= maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (0, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
					if (screenPosY > maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (0, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
					if (screenPosY < 0) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (0, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
				}
				if (screenPosX <= maxX / 2) {
					if (screenPosY >= 0 && screenPosY <= maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (maxX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
					if (screenPosY > maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (maxX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
					if (screenPosY < 0) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (maxX, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.ScaleToFit);
					}
				}
			}
		}
	}
}
