/*
 * Plays the targetImg frames once as a GUI overlay, one every 0.05 seconds, then disables and
 * destroys its own game object.
 */
using UnityEngine;
using System.Collections;

public partial class TargetSpriteAnimated : MonoBehaviour {
	
	public Texture2D[] targetImg;
	private Texture2D targetAnim;

	private float reasonScr;

	private float newtargetLeft, newtargetTop, newtargetWidth, newtargetHeight;
	public float posLeft, posTop;
	private float targetWidth = 64, targetHeight = 64;
	private Rect targetRect;

	private bool initialized = false;
	private Camera mainCamera;

	void Start(){
		// targetImg needs at least one frame, or this index fails.
		targetAnim = targetImg[0];
		mainCamera = Camera.mainCamera;
	}
	
	void Update(){
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		UpdateOnScreenChanged();
		
		// The guard starts the animation only once, on the first Update. With 10 frames the object
		// lives about 0.5 seconds.
		if(initialized == false){
			StartCoroutine(AnimTarget());
			initialized = true;
		}
		
		
	}
	
	void OnGUI(){
		GUI.depth = 100;
		GUI.DrawTexture(targetRect, targetAnim, ScaleMode.StretchToFill);	
	}
	
	private IEnumerator AnimTarget(){
		for(var i = 0;i < targetImg.Length; i++){
			targetAnim = targetImg[i];
			yield return new WaitForSeconds(0.05f);
		}
		enabled = false;
		DestroyImmediate(gameObject);
	}
}
