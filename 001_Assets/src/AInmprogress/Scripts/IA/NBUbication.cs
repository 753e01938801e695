/*
 * Draws a 2D icon for a nanobot in the immediate-mode GUI and swaps between the 3D model and that
 * icon by camera distance. A coroutine started in Start cycles the icon texture in gizmoSelect
 * every 0.3 seconds from movement and the underAttack, withSomeCharge and building flags, and
 * OnGUI draws whatever texture is current. OnGUI does nothing until initializedVars is true, and
 * then works from screenPosition, screenPosX, screenPosY, maxX, maxY, distance and gizmoRect,
 * which it reads but does not compute. When the projected point is off screen, the icon is pinned
 * to the nearest screen edge or corner instead.
 */
using UnityEngine;
using System.Collections;

public class NBUbication : MonoBehaviour
{
	/// <summary>
	/// Texture currently drawn; written only by AnimationGUIController and read by OnGUI.
	/// </summary>
	Texture gizmoSelect;
	public Texture imageIdle, imageWalk, imageGathIdle, imageGathWalk;
	public Texture imageHunterAttack1, imageHunterAttack2, imageConstWork1, imageConstWork2;
	private float cameraLimit;
	Vector3 screenPosition;
	float distance;
	public float screenPosX, screenPosY, screenPosZ;
	/// <summary>
	/// Side length in GUI pixels of the icon pinned to a screen edge.
	/// </summary>
	public float sizeAspect = 30.0f;
	public Rect gizmoRect;
	/// <summary>
	/// These turn edge and corner drawing on or off separately for the front and back branches of
	/// OnGUI.
	/// </summary>
	bool frontCameraGizmos = true;
	bool backCameraGizmos = true;
	float maxX, maxY;
	NBProperties nbProperties;
	public bool initializedVars = false;
	private LayerMask layerMask;
	/// <summary>
	/// Holds a raw layer index, not a bit mask, because OnGUI compares it with gameObject.layer.
	/// </summary>
	private LayerMask nanoLayer;
	private Camera mainCamera;
	public bool underAttack = false;
	public bool withSomeCharge = false;
	public bool building = false;
	/// <summary>
	/// alpha is the GUI transparency for every icon draw; alphaChanged true means alpha is at 0.8
	/// and the next blocked ray should dim it.
	/// </summary>
	float alpha = 0.8f;
	bool alphaChanged = true;
	public GameObject rendererGORelated;

	/// <summary>
	/// Si me pongo en medio de la camara y los nanobot el alpha de la camara, pasa de 0.8f a 0.3f.
	/// </summary>
	private void CheckFrontOfCamera(){
		
		// The flag makes this a two-state switch, so alpha is written only when the view toward
		// the camera becomes clear or becomes blocked. Rays go from the nanobot toward the camera,
		// up to distance, against the Navigation layer only.
		if(!alphaChanged){
			if(!Physics.Raycast(transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask)){
				alpha = 0.8f;
				alphaChanged = true;
			}
		}
		
		// Example: a Navigation collider moves between the nanobot and the camera, the ray hits,
		// alpha drops to 0.3 and stays there until a later call finds the ray clear.
		if(alphaChanged){
			if(Physics.Raycast(transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask)){
				alpha = 0.3f;
				alphaChanged = false;
			}
		}
	}
	
	//CODIGO ESTABLE
	void Start(){
		nbProperties = gameObject.GetComponent(typeof(NBProperties)) as NBProperties;
		// Bit mask built for Physics.Raycast, unlike nanoLayer, which stays a plain index.
		layerMask = 1 << LayerMask.NameToLayer("Navigation");
		nanoLayer = LayerMask.NameToLayer("Nanobots");
		mainCamera = Camera.mainCamera;
		cameraLimit = NBProperties.switchToGUIDistanceCamera;

		// Started once here; the coroutine loops forever and this class never stops it.
		StartCoroutine(AnimationGUIController());
	}

	void OnGUI(){
		if(initializedVars == false){ return;}

		// Only objects on the Nanobots layer get an icon; any other object draws nothing.
		if(gameObject.layer == nanoLayer){
			// A non-negative z takes the front branch, which draws in place or pins to the nearest
			// edge or corner; a negative z takes the back branch, which only pins to the left or
			// right edge.
			if(screenPosition.z >= 0){
				if(frontCameraGizmos == true){
					if(screenPosX >= 0 && screenPosX <= maxX){
						if(screenPosY >= 0 && screenPosY <= maxY){
							// At or beyond cameraLimit the icon replaces the model: it is drawn at
							// gizmoRect and the renderers and halos are switched off. Closer than
							// that, no icon is drawn and the model is switched back on. Both
							// switches happen only when the renderer of rendererGORelated is in
							// the opposite state, the object is tagged nanobotTag and isAveriated
							// is false.
							if(distance >= cameraLimit){
								// Keeps the current GUI RGB and applies only the alpha chosen by
								// CheckFrontOfCamera.
								GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
								GUI.depth = 100;
								GUI.DrawTexture(gizmoRect, gizmoSelect, ScaleMode.StretchToFill);
								if(rendererGORelated.renderer.enabled){
									if(gameObject.tag == "nanobotTag"){
										if(nbProperties.isAveriated == false){
											GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
											GameObjectsUtils.ActiveHaloGameObjects(gameObject, false);
										}
									}
								}
							}else{
								if(rendererGORelated.renderer.enabled == false){
									if(gameObject.tag == "nanobotTag"){
										if(nbProperties.isAveriated == false){
											GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, true);
											GameObjectsUtils.ActiveHaloGameObjects(gameObject, true);
										}
									}
								}
							}
						}
						// X is on screen but Y is not, so X is kept and Y is clamped to maxY or 0:
						// screenPosY 900 with maxY 700 draws at (screenPosX, 700).
						if(screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(screenPosX, maxY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(screenPosX, 0, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
					}
					// Left of the screen: x is pinned to 0 and y is either kept or clamped, giving
					// the left edge or one of the two left corners. Example: screenPosX -50 and
					// screenPosY -10 draw at (0, 0).
					if(screenPosX < 0){
						if(screenPosY >= 0 && screenPosY <= maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(0, screenPosY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(0, maxY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(0, 0, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
					}
					// Same as the left case, with x pinned to maxX.
					if(screenPosX > maxX){
						if(screenPosY >= 0 && screenPosY <= maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(maxX, screenPosY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(maxX, maxY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(maxX, 0, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
					}
				}
			
			
			}else if(screenPosition.z < 0){
				if(backCameraGizmos == true){
					// Behind the camera only the side edges are used, and the side is swapped: a
					// point in the right half goes to the left edge. With maxX 800, screenPosX 600
					// draws at x 0 and screenPosX 400 draws at x maxX.
					if(screenPosX > maxX/2){
						if(screenPosY >= 0 && screenPosY <= maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(0, screenPosY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(0, maxY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(0, 0, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
					}
					if(screenPosX <= maxX/2){
						if(screenPosY >= 0 && screenPosY <= maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(maxX, screenPosY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY > maxY){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(maxX, maxY, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
						if(screenPosY < 0){
							GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
							GUI.depth = 100;
							Rect edgeRect = new Rect(maxX, 0, sizeAspect, sizeAspect);
							GUI.DrawTexture(edgeRect, gizmoSelect, ScaleMode.StretchToFill);
						}
					}	
				}
			}
		}	
	}

	/// <summary>
	/// Loops forever, yielding at least one frame per pass. Flags are checked in the priority order
	/// underAttack, withSomeCharge, building; with none set, it runs the plain idle and walk cycle.
	/// </summary>
	private IEnumerator AnimationGUIController(){
		gizmoSelect = imageIdle;
		Vector3 lastPosition = transform.position;
		while(true){
			if(underAttack == false && withSomeCharge == false && building == false){
				yield return new WaitForSeconds(0.3f);
				// Movement is detected by comparing positions 0.3 seconds apart. On movement the
				// walk frame shows for another 0.3 seconds and then idle returns, so a moving
				// nanobot alternates walk and idle.
				if(lastPosition != transform.position){
					gizmoSelect = imageWalk;
					yield return new WaitForSeconds(0.3f);
					gizmoSelect = imageIdle;
				}else if(lastPosition == transform.position){
					gizmoSelect = imageIdle;
				}
				// Only the idle and charge branches refresh lastPosition; the attack and build
				// branches leave it as it was.
				lastPosition = transform.position;
			}else{
				// The attack and build cycles alternate two frames every 0.3 seconds, regardless
				// of movement.
				if(underAttack == true){
					yield return new WaitForSeconds(0.3f);
					gizmoSelect = imageHunterAttack2;
					yield return new WaitForSeconds(0.3f);
					gizmoSelect = imageHunterAttack1;

				}else if(withSomeCharge == true){
					// Swaps the plain idle frame for the loaded one on entering this state; any
					// other current frame is kept until movement sets the gather frames.
					if(gizmoSelect == imageIdle){
						gizmoSelect = imageGathIdle;
					}
					yield return new WaitForSeconds(0.3f);
					if(lastPosition != transform.position){
						gizmoSelect = imageGathWalk;
						yield return new WaitForSeconds(0.3f);
						gizmoSelect = imageGathIdle;
					}
					lastPosition = transform.position;
				}else{
					if(building == true){
						//Esperamos y ponemos la imagen de constructor en iddle
						yield return new WaitForSeconds(0.3f);
						gizmoSelect = imageConstWork2;
						yield return new WaitForSeconds(0.3f);
						gizmoSelect = imageConstWork1;	
					}		
				}
			}
		yield return 0;
		}
	}

}
