/*
 * Plays a short sprite animation at a GUI point, scaled to camera height, then destroys its own
 * object. Update rescales the rectangle each frame and starts the 0.05-second frame coroutine
 * once; OnGUI draws the current frame.
 */
using UnityEngine;
using System.Collections;

public class TargetSpriteAnimated : MonoBehaviour {
	
	public Texture2D[] targetImg;
	private Texture2D targetAnim;
	
	private float targetWidth = 64;
	private float targetHeight = 64;
	private float newtargetLeft;
	private float newtargetTop;
	private float newtargetWidth;
	private float newtargetHeight;
	
	public float posLeft;
	public float posTop;
	
	Rect targetRect;
	private bool initialized;
	
	private float reasonScr;
	
	private Camera mainCamera;
	
	private void Start () {
		// targetImg needs at least one texture, shown before the animation starts.
		targetAnim = targetImg[0];
		mainCamera = Camera.mainCamera;
	}
	
	private void Update () {
		
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		
		if(initialized == false){
			StartCoroutine(AnimTarget());
			initialized = true;
		}
	}
	
	private void UpdateOnScreenChanged(){
		
		newtargetWidth = targetWidth*reasonScr;
		newtargetHeight = targetHeight*reasonScr;
		
		// Centred on posLeft with its bottom on posTop: at twice the base height the icon is 128
		// square, left posLeft-64, top posTop-128.
		newtargetLeft = posLeft-newtargetWidth/2;
		newtargetTop = posTop-newtargetHeight;
		
		targetRect = new Rect(newtargetLeft, newtargetTop, newtargetWidth, newtargetHeight);
	}
	
	private void OnGUI () {
		GUI.depth = 100;
		GUI.DrawTexture(targetRect, targetAnim);	
	}
	
	private IEnumerator AnimTarget(){
		
		for (int i=0; i<targetImg.Length; ++i) {
			targetAnim = targetImg[i];
			
			yield return new WaitForSeconds(0.05f);
		}
		this.enabled = false;
		DestroyImmediate(this.gameObject);
	}
}
