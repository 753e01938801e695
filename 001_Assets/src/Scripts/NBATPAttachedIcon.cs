/*
 * Draws an ATP icon above this object while its NBToCollectATP reports withATP and the object is
 * on the "Nanobots" layer. Update projects the world position to the screen each frame, and OnGUI
 * draws at that spot at 0.3 scale and 0.8 alpha.
 */
using UnityEngine;

public class NBATPAttachedIcon : MonoBehaviour {

	public Texture icon; 
	private float sizeAspect = 0.3f;
	private float alpha = 0.8f;
	private NBToCollectATP nbToCollectATP;
	private Rect positionAndSize;
	private Vector3 screenPos;
	private float screenPosX;
	private float screenPosY;
	private Camera mainCamera;

	void Start () {
		mainCamera = Camera.mainCamera;
		nbToCollectATP = gameObject.GetComponent(typeof(NBToCollectATP)) as NBToCollectATP;
	}

	void Update () {
		screenPos = mainCamera.WorldToScreenPoint(transform.position);
		screenPosX = screenPos.x - icon.width * sizeAspect/2;
		// GUI y grows downward while screen y grows upward, so the value is flipped against
		// pixelHeight; subtracting 1.5 scaled heights lifts the icon above the point (a 100 px
		// texture is drawn 30 px tall and 45 px up).
		screenPosY = mainCamera.pixelHeight - screenPos.y - icon.height * sizeAspect * 1.5f;
	}
	
	void OnGUI () {
		if(nbToCollectATP.withATP && gameObject.layer == LayerMask.NameToLayer("Nanobots")){
			if (screenPos.z >= 0){
				GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.depth = 100;
				positionAndSize.Set(screenPosX , screenPosY, icon.width * sizeAspect, icon.height * sizeAspect);
				GUI.DrawTexture(positionAndSize, icon);
			}
		}
	}
}
