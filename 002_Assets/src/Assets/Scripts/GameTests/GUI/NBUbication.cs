/*
 * Draws a screen-space icon for a nanobot when it is far from the camera or off screen, pinning
 * off-screen icons to the nearest edge or corner. Update projects the object into GUI coordinates
 * and recomputes the icon rectangle and limits, CheckFrontOfCamera dims the icon when Navigation
 * geometry lies between object and camera, and OnGUI draws from those values. A coroutine started
 * in Start swaps the icon texture every 0.3 seconds by movement and the public status flags.
 */
using UnityEngine;
using System.Collections;

public class NBUbication : MonoBehaviour {
	
	/* Change GUI image while walking to have a alive effect*/
	
	private Texture gizmoSelect;
	public Texture imageIdle;
	public Texture imageWalk;
	
	public Texture imageGathIdle;
	public Texture imageGathWalk;
	
	public Texture imageHunterAttack1;
	public Texture imageHunterAttack2;
	
	public Texture imageConstWork1;
	public Texture imageConstWork2;
	
	private float cameraLimit;
	
	private Vector3 screenPosition;
	private float distance;
	
	public float sizeAspect = 30f;
	public float screenPosX;
	public float screenPosY;
	public float screenPosZ;
	
	private bool frontCameraGizmos = true;
	private bool backCameraGizmos = true;
	
	public Rect gizmoRect;
	
	private float maxX;
	private float maxY;
	
	private NBProperties nbProperties;
	
	/// <summary>
	/// Set by the first Update, so OnGUI draws nothing until positions and limits exist.
	/// </summary>
	public bool initializedVars = false;
	
	private LayerMask layerMask;
	/// <summary>
	/// Holds a layer index, not a bit mask, because OnGUI compares it with gameObject.layer;
	/// layerMask is the shifted mask for raycasts.
	/// </summary>
	private LayerMask nanoLayer;
	
	private Camera mainCamera;
	private float alpha = 0.8f;
	/// <summary>
	/// True while the unobstructed alpha 0.8 is in effect, so CheckFrontOfCamera only looks for the
	/// change out of the current state.
	/// </summary>
	private bool alphaChanged = true;
	
	/*Status*/
	public bool underAttack = false;
	public bool withSomeCharge;
	public bool building;
	
	public GameObject rendererGORelated;
	
	private void Start () {
		nbProperties = this.gameObject.GetComponent(typeof(NBProperties)) as NBProperties;
		
		layerMask = 1 << LayerMask.NameToLayer("Navigation");
		nanoLayer = LayerMask.NameToLayer("Nanobots");
		
		mainCamera = Camera.mainCamera;
		
		cameraLimit = NBProperties.switchToGUIDistanceCamera;
		
		StartCoroutine(AnimationGUIController());
	}
	
	private void Update () {
		distance = Vector3.Distance(transform.position, mainCamera.transform.position);
		screenPosition = mainCamera.WorldToScreenPoint(this.transform.position);
		// WorldToScreenPoint measures y from the bottom and GUI from the top, so y is flipped; z
		// is negative for points behind the camera.
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		// Largest left and top values that keep the square icon on screen, e.g. 1890 and 1050 for
		// 1920x1080 and size 30.
		maxX = mainCamera.pixelWidth - sizeAspect;
		maxY = mainCamera.pixelHeight - sizeAspect;
		
		// Centres the icon on the projected point: with size 30, GUI point (100, 10) gives left 85
		// and top -5, which OnGUI pins to (85, 0).
		screenPosX = screenPosition.x - sizeAspect/2;
		screenPosY = screenPosition.y - sizeAspect/2;
		screenPosZ = screenPosition.z;
		
		gizmoRect = new Rect(screenPosX, screenPosY, sizeAspect, sizeAspect);
		
		CheckFrontOfCamera();
		
		if(initializedVars == false){            
			initializedVars = true;
		}
		
	}
	
	private void OnGUI () {
		if(initializedVars == false){ return; }
		
		if(this.gameObject.layer == nanoLayer){
			if(screenPosition.z >= 0.0f && frontCameraGizmos == true){
				if(screenPosX >= 0.0f && screenPosX <= maxX){
					if(screenPosY >= 0.0f && screenPosY <= maxY){
						// Far on-screen nanobots show only the icon with renderers switched off;
						// closer than cameraLimit no icon is drawn and renderers return. Checking
						// rendererGORelated first keeps each switch from repeating every frame.
						if(distance >= cameraLimit){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							GUI.DrawTexture(gizmoRect, gizmoSelect, ScaleMode.StretchToFill);
							if(rendererGORelated.renderer.enabled && this.gameObject.tag == "nanobotTag" && nbProperties.isAveriated == false){
								GameObjectsUtils.ActivateGORendersIncludeChildrens(this.gameObject, false);
								GameObjectsUtils.ActiveHaloGameObjects(this.gameObject, false);
							}
						}
						else{
							if(rendererGORelated.renderer.enabled == false && this.gameObject.tag == "nanobotTag" && nbProperties.isAveriated == false){
								GameObjectsUtils.ActivateGORendersIncludeChildrens(this.gameObject, true);
								GameObjectsUtils.ActiveHaloGameObjects(this.gameObject, true);
							}
						}
					}
					
					// Above or below the screen but within horizontal range, the icon sits on the
					// bottom or top edge whatever the distance.
					if(screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(screenPosX, maxY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY < 0.0f){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(screenPosX, 0.0f, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
				// Off the left or right side the icon pins to that edge, or to a corner when y is
				// out of range too.
				if(screenPosX < 0.0f){
					
					if(screenPosY >= 0.0f && screenPosY <= maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, screenPosY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, maxY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY < 0.0f){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, 0.0f, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
				if(screenPosX > maxX){
					
					if(screenPosY >= 0.0f && screenPosY <= maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, screenPosY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, maxY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY < 0){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, 0.0f, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
			}
			// Behind the camera the projected x lands on the opposite side, so a point right of
			// half the width is pinned to the left edge, otherwise to the right.
			if(screenPosition.z < 0.0f && backCameraGizmos == true){
				if(screenPosX > maxX/2){
					if(screenPosY >= 0.0f && screenPosY <= maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, screenPosY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, maxY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY < 0.0f){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(0.0f, 0.0f, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
				if(screenPosX <= maxX/2){
					if(screenPosY >= 0.0f && screenPosY <= maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, screenPosY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY > maxY){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, maxY, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
					
					if(screenPosY < 0.0f){
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
						GUI.depth = 100;
						GUI.DrawTexture(new Rect(maxX, 0.0f, sizeAspect, sizeAspect), gizmoSelect, ScaleMode.StretchToFill);
					}
				}
			}
		}
	}
	
	private void CheckFrontOfCamera(){
		if(alphaChanged == false){
			// Casts from the object toward the camera over their full distance, against the
			// Navigation layer only; a hit fades the icon to 0.3.
			if(Physics.Raycast(transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask) == false){
				alpha = 0.8f;
				alphaChanged = true;
			}
		}
		
		if(alphaChanged == true){
			if(Physics.Raycast(transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask) == true){
				alpha = 0.3f;
				alphaChanged = false;
			}
		}
	}
	
	/// <summary>
	/// underAttack wins over withSomeCharge, which wins over building; with none set, the walk
	/// image shows for 0.3 seconds only if the position changed since the last sample.
	/// </summary>
	private IEnumerator AnimationGUIController(){
		gizmoSelect = imageIdle;
		Vector3 lastPosition = this.transform.position;
		while(true){
			if(underAttack == false && withSomeCharge == false && building == false){
				yield return new WaitForSeconds(0.3f);
				
				if(lastPosition != this.transform.position){
					gizmoSelect = imageWalk;
					yield return new WaitForSeconds(0.3f);
					gizmoSelect = imageIdle;	
				}
				else if(lastPosition == this.transform.position){
					gizmoSelect = imageIdle;
				}
				
				lastPosition = this.transform.position;	
			}else if(underAttack == true){
				yield return new WaitForSeconds(0.3f);
				gizmoSelect = imageHunterAttack2;
				yield return new WaitForSeconds(0.3f);
				gizmoSelect = imageHunterAttack1;
				
			}else if(withSomeCharge == true){
				// Turns the plain idle image into its carrying form on entering this state; other
				// images are left to the walk check below.
				if(gizmoSelect == imageIdle){
					gizmoSelect = imageGathIdle;
				}
				
				yield return new WaitForSeconds(0.3f);
				
				if(lastPosition != this.transform.position){
					gizmoSelect = imageGathWalk;
					yield return new WaitForSeconds(0.3f);
					gizmoSelect = imageGathIdle;	
				}
				lastPosition = this.transform.position;
				
			}else if(building == true){
				yield return new WaitForSeconds(0.3f);
				gizmoSelect = imageConstWork2;
				yield return new WaitForSeconds(0.3f);
				gizmoSelect = imageConstWork1;			
			}
			// Waits one frame between cycles; every branch above also yields, so the loop never
			// spins without yielding.
			yield return 0;
		}
	}
}
