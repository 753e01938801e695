/*
 * Draws a fading icon above this object's screen position. The icon is hidden when the object is
 * behind the camera or within 10 units of it. Each Update projects the object to GUI coordinates,
 * measures its distance to the camera and raycasts toward the camera. OnGUI starts drawing after
 * the first Update, using the alpha that Blink fades.
 */
using System.Collections;
using UnityEngine; 
 
public class ArrowGUIH : MonoBehaviour {
 
	// Set this one in the editor to be a nice texture from the Objects-folder
	public Texture gizmoSelect;
	
	private Vector3 screenPosition;
	private float distance;
	private float screenPosX;
	private float screenPosY;
	private bool onFront;
	private bool initializedVars;
	private LayerMask layerMask;
	float sizeAspect = 0.5f;
	float cameraLimit = 10f;
	
	Camera mainCamera;
	
	private float reasonScr;
	
	private bool frontCameraGizmos=true;
	
	private float alpha = 1f;

	//init values
	void Start () {
	
		// The mask has only the "Navigation" layer's bit set, so the raycasts ignore every other
		// layer.
		layerMask = 1 << LayerMask.NameToLayer("Navigation");
		mainCamera = Camera.mainCamera;
		
		StartCoroutine(Blink());
		
	}

	// update calculation
	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		// calc the distance to target
		distance = Vector3.Distance(transform.position, mainCamera.transform.position);	
		// Calculate the position on screen
		screenPosition = mainCamera.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint counts y up from the bottom, while OnGUI counts down from the top, so
		// y is flipped.
		screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
		
		screenPosX = screenPosition.x - gizmoSelect.width*sizeAspect*reasonScr / 2;
		// Centers the icon horizontally and lifts it by 1.2525 scaled heights, so its bottom edge
		// sits about a quarter of its height above the point.
		screenPosY = screenPosition.y - gizmoSelect.height*sizeAspect*reasonScr*1.25250f;
		
		if(!initializedVars){
			initializedVars=true;
		}

		CheckFrontOfCamera();
		
	}

	void OnGUI() {
	
		// Skips any OnGUI call that comes before the first Update, while the position fields are
		// still zero.
		if(!initializedVars) return;
		
		//paint a gizmo icon above the object
		if (screenPosition.z >= 0 &
			frontCameraGizmos &
			distance >= cameraLimit) {

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = 100;
			GUI.DrawTexture(new Rect(screenPosX, screenPosY, gizmoSelect.width*sizeAspect*reasonScr, gizmoSelect.height*sizeAspect*reasonScr), gizmoSelect, ScaleMode.ScaleToFit);
		}		

	}
	
	/// <summary>
	/// Net effect: onFront is true when a ray from this object toward the camera, as long as their
	/// distance, hits nothing on the Navigation layer, and false when it hits something.
	/// </summary>
	void CheckFrontOfCamera(){
		if(!onFront) { 
			if(!Physics.Raycast(transform.position, (mainCamera.transform.position-transform.position).normalized, distance, layerMask)){
				onFront = true;
			}		
		}
		if(onFront) { 
			if(Physics.Raycast(transform.position, (mainCamera.transform.position-transform.position).normalized, distance, layerMask)){
				onFront = false;
			}		
		}
	}
	
	IEnumerator Blink (){
		float TIME = 0.5f;//half a second to do the transition
		while(true){
			while(enabled){
			
				if(alpha==0f){
					float time = TIME;
					float originalTime = time;		
					// Get down to lower alpha
					while(time > 0) 
					{
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(1f, 0f, time/originalTime);
						yield return 0;
					}
			
				}else{
					if(alpha==1f){
						float time = TIME;
						float originalTime = time;
						
						// Get up to full alpha
						while(time > 0) 
						{
							time -= Time.deltaTime;
							// alpha starts at 1, so this branch runs first: Lerp(0,1,t) equals t
							// and falls from 1 to exactly 0 over 0.5 s. The other branch then
							// fades it back up.
							alpha = Mathf.Lerp(0f, 1f, time/originalTime);
							yield return 0;
						}
					}
				}
			yield return 0;
			}
		yield return new WaitForSeconds(2f);
		}
	}
}
