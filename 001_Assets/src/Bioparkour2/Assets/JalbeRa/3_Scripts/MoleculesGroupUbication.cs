/*
 * Draws a marker above an object whose tag equals tagRelated, and keeps that marker on screen when
 * the object is off screen or behind the camera. Update computes the camera distance and the
 * flipped-y screen position, then derives the marker's top-left corner (screenPosX, screenPosY)
 * and the largest corner values (maxX, maxY) that still keep the whole marker inside the view.
 * OnGUI compares the corner with those bounds. An object in view and within cameraLimit gets the
 * marker at its own spot. Otherwise the marker is pinned to the nearest screen edge or corner when
 * outfrontCameraGizmos is set. Objects behind the camera get an edge marker when backCameraGizmos
 * is set.
 */
using UnityEngine;

/*
 * Show the position of the molecules
 */

public class MoleculesGroupUbication : MonoBehaviour
{

	public Texture2D gizmoSelect;
	public string tagRelated;

	public bool outfrontCameraGizmos = true;
	public bool backCameraGizmos = true;
	public float alpha = 0.8f;

	private Vector3 screenPosition;
	private float distance;
	/// <summary>
	/// Scales the texture for every draw, so a 64×64 gizmoSelect becomes a 32×32 marker.
	/// </summary>
	private float sizeAspect = 0.5f;
	/// <summary>
	/// Used only by the in-view draw; edge and corner markers ignore distance.
	/// </summary>
	private float cameraLimit = 30;
	
	private float screenPosX;
	private float screenPosY;

	private float maxX;
	private float maxY;

	private  Camera selbevelCamera;
	

	
	void Start()
	{
		selbevelCamera = Camera.mainCamera;
	}

	void Update()
	{
		distance = Vector3.Distance(transform.position, selbevelCamera.transform.position);
		screenPosition = selbevelCamera.WorldToScreenPoint(transform.position);
		screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;
		
		// A marker whose corner equals maxX or maxY exactly touches the right or bottom edge. For
		// example, a 1920-pixel-wide view with a 32-pixel marker gives maxX = 1888.
		maxX = selbevelCamera.pixelWidth - sizeAspect * gizmoSelect.width;//resta para cuadrar la textura en la esquina inferior
		maxY = selbevelCamera.pixelHeight - sizeAspect * gizmoSelect.height;
		
		// Centres the marker horizontally on the object's projected point.
		screenPosX = screenPosition.x - (sizeAspect * gizmoSelect.width)/2;
		// Sets the marker's top edge two marker heights above the point, so its bottom edge sits
		// one height above it. A point at y 500 with a 32-pixel marker gives screenPosY 436.
		screenPosY = screenPosition.y - sizeAspect * gizmoSelect.height * 2;//donde aparece la imagen
		
	
	}
	
	void OnGUI()
	{
		// Changing the object's tag away from tagRelated hides every marker, while Update keeps
		// computing positions.
		if(gameObject.tag == tagRelated)
		{
		// A z of zero counts as in front here, while z below zero goes to the behind-camera block
		// further down.
		if (screenPosition.z >= 0)//frente camara
		{
			//centro
			if (screenPosX >= 0 && screenPosX <= maxX)//se activa
			{
				// With x already inside 0..maxX, the marker is drawn at its true spot only if y
				// also fits and the object is within cameraLimit. If y fits but the object is too
				// far away, nothing is drawn.
				if (screenPosY>=0 && screenPosY<=maxY && distance <= cameraLimit)
				{
					// Each draw keeps the current colour's RGB and replaces only its alpha with
					// the alpha field.
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (screenPosX, 	                              
					                                   screenPosY,
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
				
				// With x inside the view but y off the top or bottom, the marker keeps its x and
				// is clamped to y = 0 or y = maxY.
				if (outfrontCameraGizmos)
				{
					if (screenPosY>maxY)
					{
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (screenPosX, 
						                                   maxY, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if (screenPosY < 0)
					{
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (screenPosX, 
						                                   0, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
				}
			}
			if (outfrontCameraGizmos)
			{
				// When x is left of the view, the marker is pinned at x = 0. Its y is kept if it
				// fits, or else clamped to 0 or maxY, which gives a corner.
				if (screenPosX < 0)
				{			
					if (screenPosY>=0 && screenPosY<=maxY)
					{
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (0, 
						                                   screenPosY, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if (screenPosY>maxY)
					{
					
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (0, 
						                                   maxY, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if (screenPosY < 0)
					{
					
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (0, 
						                                   0, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
				}
				
				
				// The same pinning as the left case, but at x = maxX on the right edge.
				if (screenPosX > maxX)
				{			
					if (screenPosY>=0 && screenPosY<=maxY)
					{
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (maxX, 
						                                   screenPosY, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if (screenPosY>maxY)
					{
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (maxX, 
						                                   maxY, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if (screenPosY < 0)
					{
						Color orgGUIColor = GUI.color;
						Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
						GUI.color = newGUIColor;
						GUI.depth = 100;
						Rect selectTextureRect = new Rect (maxX, 
						                                   0, 
						                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
						GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
					}
				}
			}	
		}
		// A point behind a perspective camera projects mirrored across the screen centre, so an x
		// in the right half means the object lies to the left. The marker therefore goes to the
		// opposite side edge, and the y clamping works as in the front cases.
		if (screenPosition.z < 0 && backCameraGizmos)//atras camara
		{
			
			// A right-half x pins the marker to the left edge at x = 0.
			if (screenPosX > maxX/2)
			{
				if (screenPosY>=0 && screenPosY<=maxY)
				{
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (0, 
					                                   screenPosY, 
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
				
				if (screenPosY>maxY)
				{
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (0, 
					                                   maxY, 
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
				
				if (screenPosY < 0)
				{
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (0, 
					                                   0, 
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
			}
			// A left-half x, or one exactly at maxX/2, pins the marker to the right edge at x =
			// maxX.
			if (screenPosX <= maxX/2)
			{			
				if (screenPosY>=0 && screenPosY<=maxY)
				{
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (maxX, 
					                                   screenPosY, 
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
				
				if (screenPosY>maxY)
				{
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (maxX, 
					                                   maxY,
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
				
				if (screenPosY < 0)
				{
					Color orgGUIColor = GUI.color;
					Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, alpha);
					GUI.color = newGUIColor;
					GUI.depth = 100;
					Rect selectTextureRect = new Rect (maxX, 
					                                   0, 
					                                   sizeAspect * gizmoSelect.width, sizeAspect * gizmoSelect.height);
					GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
				}
			}	
		}
		}
	}
}
