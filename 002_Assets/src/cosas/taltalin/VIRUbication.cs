/*
 * Marks objects tagged badGuyTag with an on-screen icon when they are far from the main camera.
 * Update projects the object into GUI coordinates. It calls
 * GameObjectsUtils.ActivateGORendersIncludeChildrens with false at 40 units or more and with true
 * below that. On the first tagged frame it starts a coroutine, and OnGUI draws nothing until then.
 * The coroutine sets the icon's alpha from a Navigation-layer raycast, so all three share screen
 * position, distance and alpha through fields.
 */
using UnityEngine;
using System.Collections;

public class VIRUbication : MonoBehaviour
{
		public Texture2D gizmoSelect;
		/// <summary>
		/// Icon edge length in pixels. It is also the margin taken off for maxX and maxY, and half
		/// of it centres the icon.
		/// </summary>
		private float	 sizeAspect = 30f;
		/// <summary>
		/// Distance in world units at and beyond which the renderers are switched off and the icon
		/// may be drawn.
		/// </summary>
		private float	 cameraLimit = 40;
		private bool	 frontCameraGizmos = true;
		private bool	 backCameraGizmos;
		private bool	 outOfCamera;
		/// <summary>
		/// Icon opacity, written by the coroutine: 0.8 with a clear line to the camera, 0.3 when
		/// blocked.
		/// </summary>
		private float 	 alpha = 0.8f;
		private Vector3  screenPosition;
		private float	 distance;
		private float	 screenPosX;
		private float	 screenPosY;
		private float	 maxX;
		private float	 maxY;
	
		/// <summary>
		/// Set once the coroutine has started; it stays false for untagged objects, so OnGUI draws
		/// nothing for them.
		/// </summary>
		public bool		 initializedVars;
		private LayerMask layerMask;
		private Camera selbevelCamera;
		public Rect gizmoRect;
		public GameObject rendererGORelated;
		public bool onCameraLimitToRendering;

		void Start ()
		{
				// Mask holding only the Navigation layer, so the occlusion raycast ignores every
				// other layer.
				layerMask = (LayerMask)(1 << LayerMask.NameToLayer("Navigation"));
				selbevelCamera = Camera.mainCamera;
		}

		void Update ()
		{				
				distance = Vector3.Distance(transform.position, selbevelCamera.transform.position);
				screenPosition = selbevelCamera.WorldToScreenPoint (transform.position); 
				// WorldToScreenPoint counts y from the bottom and GUI from the top; on a
				// 768-pixel-high view, 700 becomes 68.
				screenPosition.y = selbevelCamera.pixelHeight-screenPosition.y;
				// Largest top-left corner that still fits a 30-pixel icon, for example 994 by 738
				// on a 1024x768 view.
				maxX = selbevelCamera.pixelWidth - sizeAspect;
				maxY = selbevelCamera.pixelHeight - sizeAspect;
				// Shifting by half the icon centres the rect on the object: a centre at (512,384)
				// gives (497,369).
				screenPosX = screenPosition.x - sizeAspect/2;
				screenPosY = screenPosition.y - sizeAspect/2;
				// The flag keeps the coroutine from being started again on later frames.
				if(!initializedVars && gameObject.tag == "badGuyTag")
				{
						StartCoroutine(CheckFrontOfCameraIe());
						initializedVars = true;
				}

				gizmoRect = new Rect(screenPosX, screenPosY, sizeAspect, sizeAspect);
				//LLAMADA A ACTIVAR O DESACTIVAR EL RENDERING DEL VIRUS
				if(distance >= cameraLimit)
				{
						// Switching is skipped when rendererGORelated's renderer already matches
						// the wanted state; onCameraLimitToRendering records the last direction.
						if(rendererGORelated.renderer.enabled)
						{
								onCameraLimitToRendering = false;
								GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject,false);
						}
				}
				else
				{
						if(!rendererGORelated.renderer.enabled)
						{
								onCameraLimitToRendering = true;
								GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject,true);
						}
				}							
		}

		void OnGUI()
		{						
				//CHECKS IF THE VIRUS IS IN FRONT OF THE CAMERA
				if(!initializedVars)
				{
						return;
				}
				if(gameObject.tag == "badGuyTag")
				{
						// A non-negative z means the object is in front of the camera.
						if(screenPosition.z >= 0 && frontCameraGizmos )
						{
								// The 32-pixel slack lets an icon lying partly past the left or
								// right edge still be drawn.
								if(screenPosX >= -32f && screenPosX <= maxX + 32f)
								{
										// Requiring distance >= cameraLimit draws the icon only in
										// the range where Update switches the renderers off, so
										// the icon stands in for the model.
										if(screenPosY >= -32f && screenPosY <= maxY + 32f && distance >= cameraLimit)
										{
												// Keeps the current GUI tint and swaps in only the
												// occlusion-based alpha.
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (gizmoRect, gizmoSelect);
										}
										// With outOfCamera set, an icon below or above the view is
										// pinned to the bottom or top edge at the same x.
										if(outOfCamera)
										{
												if(screenPosY > maxY)
												{
														GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
														GUI.depth = 100;
														GUI.DrawTexture (new Rect(screenPosX, maxY, sizeAspect, sizeAspect), gizmoSelect);
												}
												if(screenPosY < 0)
												{
														GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
														GUI.depth = 100;
														GUI.DrawTexture (new Rect(screenPosX, 0, sizeAspect, sizeAspect), gizmoSelect);
												}
										}
								}
								// Past the left edge the icon is pinned to x 0, and to a corner
								// when y is also outside the view.
								if(outOfCamera && screenPosX < 0)
								{
										if(screenPosY >= 0 && screenPosY <= maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(0, screenPosY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY > maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(0, maxY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY < 0)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(0, 0, sizeAspect, sizeAspect), gizmoSelect);
										}
								}
								// Same as the left case, pinned at maxX.
								if(outOfCamera && screenPosX > maxX)
								{
										if(screenPosY >= 0 && screenPosY <= maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(maxX, screenPosY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY > maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(maxX, maxY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY < 0)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(maxX, 0, sizeAspect, sizeAspect), gizmoSelect);
										}
								}
						}
						// A point behind the camera projects mirrored, so a point on the right
						// half gets its icon on the left edge, and the reverse.
						if(backCameraGizmos && screenPosition.z < 0)
						{
								if(screenPosX > maxX/2)
								{
										if(screenPosY >= 0 && screenPosY <= maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(0, screenPosY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY > maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(0, maxY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY < 0)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(0, 0, sizeAspect, sizeAspect), gizmoSelect);
										}
								}
								if(screenPosX <= maxX/2)
								{
										if(screenPosY >= 0 && screenPosY <= maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(maxX, screenPosY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY > maxY)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(maxX, maxY, sizeAspect, sizeAspect), gizmoSelect);
										}
										if(screenPosY < 0)
										{
												GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
												GUI.depth = 100;
												GUI.DrawTexture (new Rect(maxX, 0, sizeAspect, sizeAspect), gizmoSelect);
										}
								}
						}
				}
		}
		//CHECKS IF THE VIRUS/SELBEVEL HAS OBJETCS BETWEEN
		IEnumerator CheckFrontOfCameraIe()
		{
				float distanceToCamera = Vector3.Distance(transform.position, selbevelCamera.transform.position);
				while(true)
				{
						distanceToCamera = Vector3.Distance(transform.position, selbevelCamera.transform.position);
						// The ray runs from the object toward the camera for exactly their
						// distance, so only Navigation colliders in between count.
						if(!Physics.Raycast(transform.position, (selbevelCamera.transform.position-transform.position).normalized, distanceToCamera, layerMask))
						{
								alpha = 0.8f;
						}
						else
						{
								alpha = 0.3f;
						}
						yield return new WaitForSeconds(0.5f);
						// After each half-second wait, it stalls frame by frame while the renderer
						// is on, so alpha is refreshed only while the model is hidden.
						while(rendererGORelated.renderer.enabled)
						{
								yield return 0;
						}
				}
		}
}
