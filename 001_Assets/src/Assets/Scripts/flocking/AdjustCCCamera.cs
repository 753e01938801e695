/*
 * Draws a screen-scaled button on the left panel. Clicking it moves the main camera and the
 * SelbevelCamera's fixCamera next to the command center, and points both at the camera's target.
 * Each frame the code also tells MouseOnGUI whether the pointer is over the button. A coroutine
 * started in Start fades a helper texture in and out while activeBlink is set.
 */
using UnityEngine;
using System.Collections;

public partial class AdjustCCCamera : MonoBehaviour {
	
	public GUIStyle	buttonStyle;
	private Rect	buttonRect;
	private float	left = PanelLeftGUI.panelLeft + 150f;
	private float	top = PanelLeftGUI.panelTop + 2f;
	private float 	width = 50f;
	private float 	height = 50f;
	private float	newLeft;
	private float	newTop;
	private float	newWidth;
	private float	newHeight;
	private Camera 	mainCamera;
	private SelbevelCamera	selbevelCamera;
	private GameObject	commandCenter;
	private MouseOnGUI mouseOnGUI;
	
	public Texture	helper;
	public bool		activeBlink;
	private float 	alpha;
	
	void Start ()
	{
		mainCamera = Camera.mainCamera;
		
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		selbevelCamera = mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		commandCenter = GameObject.Find("CommandCenter");
		
		StartCoroutine(blink());
	}
	
	void Update ()
	{	
		UpdateOnScreenChanged();
		CheckOnMouse();
	}	
		
	void OnGUI ()
	{
		if(!GUIProperties.ON_SCREEN) return;		
		
		GUI.depth = -1;
		
		// The click sound plays on every click, but the camera only moves while
		// GUIProperties.FUNCTIONS_ACTIVE is true.
		if(GUI.Button(buttonRect, "", buttonStyle)){
			SoundsFXUtil.fx_click02.audio.Play();
			if(GUIProperties.FUNCTIONS_ACTIVE) SetCameraPosition();
		}	
		
		if(activeBlink){
			GUI.color=new Color(GUI.color.r, GUI.color.g ,GUI.color.b , alpha);
			GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
		}
	}
	
	void SetCameraPosition () {
	
		Vector3 center = commandCenter.transform.position;
		// This is the unit vector from the world origin to the command center, so the camera lands
		// one unit past the center, away from the origin. If the center is at the origin,
		// normalized gives a zero vector and the camera sits at the center.
		Vector3 ccDirection = ( center - Vector3.zero).normalized;
		
		// The component stays switched off while both transforms are set, and is switched on again
		// before radio is set to 150.
		selbevelCamera.enabled = false;
        mainCamera.transform.position = center + ccDirection;
        mainCamera.transform.LookAt( selbevelCamera.target.position );
        selbevelCamera.fixCamera.transform.position = center + ccDirection;
        selbevelCamera.fixCamera.transform.LookAt( selbevelCamera.target.position );
        selbevelCamera.enabled = true;
        selbevelCamera.radio = 150.0f;
		
	}
	
	void CheckOnMouse() {
		// Input.mousePosition counts y from the bottom of the screen, while GUI rects count from
		// the top, so y is flipped with pixelHeight before the test; points on the edges count as
		// inside.
		if(Input.mousePosition.x >= buttonRect.xMin 
			&& Input.mousePosition.x <= buttonRect.xMax 
			&& (mainCamera.pixelHeight - Input.mousePosition.y) >= buttonRect.yMin 
			&& (mainCamera.pixelHeight - Input.mousePosition.y) <= buttonRect.yMax ){			
			mouseOnGUI.adjustCameraOnMouse = true;
		}else{
			mouseOnGUI.adjustCameraOnMouse = false;
		}
	}
	
	IEnumerator blink () {
		float blinkTime = 0.5f;
		while(true){			
			while(activeBlink) {
				// alpha starts at 0, so the first pass fades in: Lerp(1, 0, t/startT) equals 1 -
				// t/startT, so with 0.1 s frames t = 0.4 gives 0.2. The fade ends at exactly 1
				// because the ratio is clamped to 0 once t passes zero. The next pass fades down
				// to exactly 0, so the two branches alternate.
				if( alpha == 0.0f){
					float t = blinkTime;
					float startT = t;
					while (t > 0.0f) {
						t -= Time.deltaTime;
						alpha = Mathf.Lerp(1.0f, 0.0f, ( t / startT ));
						yield return 0;
					}				
				}else if(alpha == 1f){
					float t = blinkTime;
					float startT = t;
					while (t > 0.0f) {
						t -= Time.deltaTime;
						alpha = Mathf.Lerp(0.0f, 1.0f, ( t / startT ));
						yield return 0;
					}				
				}
				yield return 0;
			}	
			// While activeBlink is false the flag is checked again every two seconds, and alpha
			// keeps its last value.
			yield return new WaitForSeconds(2);
		}
	}
}
