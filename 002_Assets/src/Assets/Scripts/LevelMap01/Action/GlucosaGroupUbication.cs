/*
 * Draws an indicator icon for an object tagged glucosaGroupTag. Update projects the object's
 * position into GUI pixels. It also works out where a half-size icon would sit and how far that
 * icon can go before leaving the screen. OnGUI draws the icon just above the object when it is on
 * screen and within 50 units. Otherwise OnGUI pins the icon to the nearest screen edge or corner,
 * with the sides swapped when the object is behind the camera.
 */
using UnityEngine;

/// <summary>
/// Gizmo flecha indicador de la ubicacion del grupo de azucar fuera de la camara en pantalla
/// </summary>
public class GlucosaGroupUbication : MonoBehaviour {
	
	/// <summary>
	/// Textura del gizmo indicador.
	/// </summary>
	public Texture2D gizmoSelect;
	
	/// <summary>
	/// Gizmo en fuera de los márgenes de la cámara
	/// </summary>
	public bool outfrontCameraGizmos = true;
	
	/// <summary>
	/// Gizmo en el limite posterior de la camara
	/// </summary>
	public bool backCameraGizmos = true;
	
	/// <summary>
	/// Opacidad.
	/// </summary>
	public float alpha = 0.8f;
	
	/// <summary>
	/// Posicion del gizmo en la pantalla
	/// </summary>
	private Vector3 screenPosition;
	
	/// <summary>
	/// Tamaño del gizmo
	/// </summary>
	private float sizeAspect = 0.5f;
	
	/// <summary>
	/// Limite de tamaño con relacion a la camara
	/// </summary>
	private float cameraLimit = 50;

	/// <summary>
	/// Distancia a la camara
	/// </summary>
	private float distance;
	
	/// <summary>
	/// Variables de loops.
	/// </summary>
	private float screenPosX, screenPosY;
	/// <summary>
	/// These are the largest top-left corner values that still keep the scaled icon wholly on
	/// screen.
	/// </summary>
	private float maxX, maxY;
	
	/// <summary>
	/// Camara encargada del renderizado 3D
	/// </summary>
	private Camera selbevelCamera;

	private void Start () {
		selbevelCamera = Camera.mainCamera;
	}
	
	private void Update () {
		distance 			= 	Vector3.Distance (transform.position, selbevelCamera.transform.position);
		screenPosition 		= 	selbevelCamera.WorldToScreenPoint(transform.position);
		// Screen space measures y upward from the bottom and GUI space measures it from the top,
		// so y is flipped.
		screenPosition.y 	= 	selbevelCamera.pixelHeight - screenPosition.y;
		
		// With a 64x64 texture on an 800x600 camera, the icon is drawn at 32x32, so maxX is 768
		// and maxY is 568.
		maxX				=	selbevelCamera.pixelWidth  - sizeAspect * gizmoSelect.width;
		maxY				=	selbevelCamera.pixelHeight - sizeAspect * gizmoSelect.height;
		
		// The icon is centred on the object horizontally. Vertically its top sits 0.75 texture
		// heights above the point, so its 0.5-height body ends a quarter height above it. With
		// that texture, a point at (400, 300) gives (384, 252).
		screenPosX 			=	screenPosition.x - sizeAspect * gizmoSelect.width / 2;
		screenPosY 			= 	screenPosition.y - sizeAspect * gizmoSelect.height * 1.5f;
	}
	
	private void OnGUI(){
		if (this.gameObject.tag == "glucosaGroupTag"){
			// A depth of exactly zero counts as in front.
			if (screenPosition.z >= 0){
				if (screenPosX >= 0 && screenPosX <= maxX){
					// Only this in-view draw is limited by distance; the edge-pinned draws below
					// ignore cameraLimit.
					if (screenPosY >= 0 && screenPosY <= maxY && distance <= cameraLimit){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(screenPosX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					// When the object is horizontally in view but above or below the screen, the
					// icon keeps its x and is pinned to the bottom edge (maxY) or the top edge
					// (0).
					if (outfrontCameraGizmos){
						if (screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(screenPosX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						if (screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(screenPosX, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
					}
				}
				
				// When the object is off to the left or right, x is pinned to 0 or maxX. y is kept
				// if it is in range, or pinned to the matching top or bottom corner.
				if (outfrontCameraGizmos){
					if (screenPosX < 0){
						if (screenPosY >= 0 && screenPosY <= maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(0, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						if (screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(0, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						if (screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(0, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
					}
					
					if (screenPosX > maxX){
						if (screenPosY >= 0 && screenPosY <= maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(maxX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						if (screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(maxX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
						if (screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(new Rect(maxX, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
						}
					}
				}
			}
			// Behind the camera the sides are swapped compared with the front case. A point past
			// maxX / 2 is pinned to the left edge and any other point to the right edge, while y
			// is pinned as before.
			if (screenPosition.z < 0 && backCameraGizmos){
				if (screenPosX > maxX / 2){
					if (screenPosY >= 0 && screenPosY <= maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					if (screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					if (screenPosY < 0){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
				if (screenPosX <= maxX / 2){
					if (screenPosY >= 0 && screenPosY <= maxY){	
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, screenPosY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					if (screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, maxY, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
					if (screenPosY < 0){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, 0, sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
			}
		}
	}
}
