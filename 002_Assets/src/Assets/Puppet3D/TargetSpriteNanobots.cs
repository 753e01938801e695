/*
 * Draws a texture marker over this object's on-screen position using immediate-mode GUI while
 * onScreen is true, then destroys the object one second after it first becomes visible. Update
 * projects the object into GUI coordinates each frame and caches the position, bounds and camera
 * distance in fields. OnGUI only reads those cached values, and canShowOnGUI keeps it from drawing
 * until Update has run once with onScreen set. That same first Update starts the one-second
 * destroy coroutine.
 */
using UnityEngine;
using System.Collections;

public class TargetSpriteNanobots : MonoBehaviour
{
	public bool onScreen = false;
	public Texture2D gizmoSelect;
	/// <summary>
	/// The marker is sizeAspect*sizeAspectX pixels wide and sizeAspect*sizeAspectY pixels high, so
	/// the defaults give a 40x40 rectangle.
	/// </summary>
	public float sizeAspect = 40.0f;
	public float sizeAspectX = 1.0f;
	public float sizeAspectY = 1.0f;
	private bool outfrontCameraGizmos = false;
	private bool backCameraGizmos = false;
	/// <summary>
	/// This is a world-space distance from the camera. Beyond it, the marker for a fully on-screen
	/// point is not drawn.
	/// </summary>
	public float cameraLimit = 20.0f;
	private Vector3 screenPosition;
	private float distance;
	/// <summary>
	/// Replaces only the alpha of GUI.color before each draw, and keeps its RGB.
	/// </summary>
	public float alpha = 0.8f;
	private float screenPosX;
	private float screenPosY;
    private float maxX;
    private float maxY;

	public GameObject[] nanobotsRelateds;
	void Start ()
	{
		mainCamera = Camera.mainCamera;
	}
	void Update ()
	{
		if (!onScreen) {
			return;
		}

		distance = Vector3.Distance (transform.position, mainCamera.transform.position);
		screenPosition = mainCamera.WorldToScreenPoint (transform.position);
		// WorldToScreenPoint measures y up from the bottom, while GUI measures it down from the
		// top. For example, a pixel height of 600 and a screen y of 100 give a GUI y of 500.
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		// These are the largest left and top edges that keep the whole rectangle inside the view.
		// For a width of 800 and a size of 40, maxX is 760.
		maxX = mainCamera.pixelWidth - sizeAspect * sizeAspectX;
		maxY = mainCamera.pixelHeight - sizeAspect * sizeAspectY;
		// Shifts by half the size so the rectangle is centred on the projected point: an x of 400
		// gives a left edge of 380.
		screenPosX = screenPosition.x - (sizeAspect * sizeAspectX) / 2.0f;
		screenPosY = screenPosition.y - (sizeAspect * sizeAspectY) / 2.0f;
		// Setting the flag right after starting the coroutine means it is started only once,
		// however many frames follow.
		if (!canShowOnGUI) {
			StartCoroutine (SetTemporalExistence ());
			canShowOnGUI = true;
		}

	}
	private bool canShowOnGUI = false;
	private Camera mainCamera;

	void OnGUI ()
	{
		if (!onScreen) {
			return;
		}
		if (!canShowOnGUI) {
			return;
		}
		// z is the depth in front of the camera. A negative value means the point is behind it and
		// its projected x and y are mirrored.
		if (screenPosition.z >= 0) {
			if (screenPosX >= 0 && screenPosX <= maxX) {
				// Draws at the true position only when the whole rectangle fits on screen and the
				// camera is within cameraLimit.
				if (screenPosY >= 0 && screenPosY <=maxY && distance <= cameraLimit) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (screenPosX, screenPosY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}
				// When this flag is set, a point above or below the view is pinned to the top or
				// bottom edge at the same x.
				if (outfrontCameraGizmos) {
					if (screenPosY > maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (screenPosX, maxY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
					if (screenPosY < 0) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (screenPosX, 0, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
				}
			}
			// When this flag is set, a point left or right of the view is pinned to that side
			// edge, or to a corner when y is also out of range.
			if (outfrontCameraGizmos) {
				if (screenPosX < 0) {
					if (screenPosY >= 0 && screenPosY <= maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (0, screenPosY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
					if (screenPosY > maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (0, maxY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
					if (screenPosY < 0) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (0, 0, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
				}
				if (screenPosX > maxX) {
					if (screenPosY >= 0 && screenPosY <= maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (maxX, screenPosY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
					if (screenPosY > maxY) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (maxX, maxY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
					if (screenPosY < 0) {
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture (new Rect (maxX, 0, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
					}
				}
			}
		}
		// Because the projection mirrors points behind the camera, a point in the right half is
		// pinned to the left edge and one in the left half to the right edge.
		if (screenPosition.z < 0 && backCameraGizmos) {
			if (screenPosX > maxX / 2) {
				if (screenPosY >= 0 && screenPosY <= maxY) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (0, screenPosY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}
				if (screenPosY > maxY) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (0, maxY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}

				if (screenPosY < 0) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (0, 0, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}
			}
			if (screenPosX <= maxX / 2) {
				if (screenPosY >= 0 && screenPosY <= maxY) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (maxX, screenPosY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}
				if (screenPosY > maxY) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (maxX, maxY, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}

				if (screenPosY < 0) {
					GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.depth = 100;
					GUI.DrawTexture (new Rect (maxX, 0, sizeAspect * sizeAspectX, sizeAspect * sizeAspectY), gizmoSelect);
				}
			}
		}
	}
	private IEnumerator CheckExistenceForNB ()
	{
		int nullNumbers = 0;
		while (true) {
			for (int i = 0; i < nanobotsRelateds.Length; i ++) {
				if (nanobotsRelateds[i] == null) {
					nullNumbers++;			
				} else {
				NBProperties nbProperties = nanobotsRelateds [i].GetComponent (typeof(NBProperties)) as NBProperties;
				if (nbProperties.targetRelated != gameObject) {
					nanobotsRelateds [i] = null;
				}
			}
				
			}		
			if (nullNumbers == nanobotsRelateds.Length) {
				Destroy (gameObject);
			} 
		nullNumbers = 0;			
			yield return new WaitForSeconds (0.1f);
		}
	}
	private float distanceToExist=4.5f;
	private IEnumerator CheckExistenceForDistance ()
	{
		bool canExist = true;
		while (canExist) {
			for (int i = 0; i < nanobotsRelateds.Length; i ++) {
			if (nanobotsRelateds[i] == null) {				
					canExist = false;
				} else {
				if (Vector3.Distance (gameObject.transform.position, nanobotsRelateds [i].transform.position) >= distanceToExist) {
						canExist = true;
						break;
					} else {
						canExist = false;			
					}
				}
			}
			if(!canExist){
				Destroy (gameObject);
			}
			yield return new WaitForSeconds (0.1f);
		}


	}
	/// <summary>
	/// Started once from Update, so the object lives about one second after first being shown.
	/// </summary>
	private IEnumerator SetTemporalExistence(){
		yield return new WaitForSeconds (1);
		Destroy (gameObject);
	}
}
