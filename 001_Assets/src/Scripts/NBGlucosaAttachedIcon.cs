/*
 * Draws a glucosa icon above this object while its NBToCollectGlucosa reports withGlucosa and the
 * object sits on the "Nanobots" layer. Update stores the projected screen position, and OnGUI
 * reads it to draw the texture centred horizontally and raised above the object.
 */
using UnityEngine;

public class NBGlucosaAttachedIcon : MonoBehaviour {

	public Texture glucosaIcon; 
	private float sizeAspect = 0.3f;
	private float alpha = 0.8f;
	private NBToCollectGlucosa nbToCollectGlucosa;
	private Rect positionAndSize;
	private Vector3 screenPos;
	private float screenPosX;
	private float screenPosY;
	private Camera mainCamera;
	
	void Start () {
		mainCamera = Camera.mainCamera;
		nbToCollectGlucosa = gameObject.GetComponent(typeof(NBToCollectGlucosa)) as NBToCollectGlucosa;
	}
	
	void Update () {
		screenPos = mainCamera.WorldToScreenPoint(transform.position);
		screenPosX = screenPos.x - glucosaIcon.width * sizeAspect/2;
		screenPosY = mainCamera.pixelHeight - screenPos.y - glucosaIcon.height * sizeAspect * 1.5f;
	}
	
	void OnGUI () {
		if(nbToCollectGlucosa.withGlucosa && gameObject.layer == LayerMask.NameToLayer("Nanobots")){
			// z is the distance in front of the camera; a negative value means the object is
			// behind it, so nothing is drawn.
			if (screenPos.z >= 0){
				GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.depth = 100;
				positionAndSize.Set(screenPosX , screenPosY, glucosaIcon.width * sizeAspect, glucosaIcon.height * sizeAspect);
				GUI.DrawTexture(positionAndSize, glucosaIcon);
			}
		}
	}
}
