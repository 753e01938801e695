/*
 * Draws a mouse hint near the right edge of the screen that alternates between a click image and a
 * normal image. Update sizes the rectangle from the click texture and the screen scale. Blink
 * flips switchImage, and OnGUI reads it to choose which texture to draw.
 */
using System.Collections;
using UnityEngine;

public class MouseLClickGUIH : MonoBehaviour {

	float reasonScr;
	
	public Texture mouseClickImg;
	
	public Texture mouseNormalImg;
	
	float right = 220f;
	
	float top = 395f;
	
	float width;
		
	float height;
	
	float pctImgSize = 0.4f;
	
	bool switchImage = true;
	
	Rect imgRect;
	
	float newRight;
	
	float newTop;
	
	float newWidth;
	
	float newHeight;
	
	Camera mainCamera;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		width = mouseClickImg.width;
		height = mouseClickImg.height;
		StartCoroutine(Blink());
	}
	
	// Update is called once per frame
	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		newTop = top * reasonScr;
		newRight = right * reasonScr;
		newWidth = width * reasonScr * pctImgSize;
		newHeight = height * reasonScr * pctImgSize;
		// The rectangle is right-anchored: with reasonScr 1 and a 100 px wide texture, the width
		// is 40 and x is pixelWidth - 260.
		imgRect = new Rect(mainCamera.pixelWidth - (newRight + newWidth),newTop,newWidth, newHeight);
	}
	
	void OnGUI(){
		if(!GUIProperties.ON_SCREEN) return;
		GUI.depth=-3;
		if(!switchImage){
			GUI.DrawTexture(imgRect, mouseNormalImg, ScaleMode.ScaleToFit);
		}else{
			GUI.DrawTexture(imgRect, mouseClickImg, ScaleMode.ScaleToFit);
		}
	}
	
	IEnumerator Blink (){
		while(true){
			while(enabled){
				// switchImage starts true, so the click image shows for 2 s, then the normal image
				// for 0.5 s, and the cycle repeats.
				if(!switchImage){
					yield return new WaitForSeconds(0.5f);
					switchImage = true;					
				}else{
					if(switchImage){
						yield return new WaitForSeconds(2f);
						switchImage = false;
					}
				}
			yield return 0;
			}
		yield return new WaitForSeconds(2f);
		}
	}
}
