/*
 * Plays a texture array as a frame animation near the right edge of the screen. Start sizes the
 * animation from the first frame and starts AnimateImages, which advances the shown frame every
 * half second. Update rescales the rectangle, and OnGUI draws the current frame.
 */
using System.Collections;
using UnityEngine;

public class NanobotSelectGUIH : MonoBehaviour {

	public Texture2D[] images;
	
	float right = 95f;
	
	float top = 410f;
	
	float width;
		
	float height;
	
	float pctImgSize = 0.55f;
	
	Rect imgRect;
	
	float newRight;
	
	float newTop;
	
	float newWidth;
	
	float newHeight;
	
	Camera mainCamera;
	
	Texture2D anim;
	
	float reasonScr;
	
	
	void Start () {		
	
		anim = images[0];
		mainCamera = Camera.mainCamera;
		width = images[0].width;
		height = images[0].height;
		
		StartCoroutine(AnimateImages());
	}
	
	// Update is called once per frame
	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		newTop = top * reasonScr;
		newRight = right * reasonScr;
		newWidth = width * reasonScr * pctImgSize;
		newHeight = height * reasonScr * pctImgSize;
		imgRect = new Rect(mainCamera.pixelWidth - (newRight + newWidth),newTop,newWidth, newHeight);
	}
	
	void OnGUI(){
		if(!GUIProperties.ON_SCREEN) return;
		GUI.depth=-3;
		GUI.DrawTexture(imgRect, anim, ScaleMode.ScaleToFit);
		
	}
	
	IEnumerator AnimateImages(){
		float delay = 0.5f;
		int imageIndex = 0;
		anim = images[imageIndex];
		while(true){
			while(enabled){
				yield return new WaitForSeconds(delay );

				imageIndex++;

				// Wraps back to the first frame; with three images the order is 0, 1, 2, 0, each
				// held for 0.5 s. images must not be empty, since Start reads images[0].
				if (imageIndex == images.Length) {
					imageIndex = 0;
				}

				anim = images[imageIndex];
			}
		yield return new WaitForSeconds(2f);
		}
	}

}
