/*
 * Draws a small screen-scaled texture on the left panel that pulses between full and 30% opacity
 * while the command center's healthPercent is at or below 15. Update reads CCProperties and turns
 * the blink flag on or off. A coroutine started in Start animates alpha, and OnGUI draws the
 * texture with that alpha.
 */
using UnityEngine;
using System.Collections;

public class BatteryCCLabel : MonoBehaviour {
	
	public Texture image;
	private float 	left = PanelLeftGUI.panelLeft + 168f;
	private float	top = PanelLeftGUI.panelTop + 15f;
	private float 	width = 23f;
	private float 	height = 11f;
	private float	newLeft;
	private float	newTop;
	private float	newWidth;
	private float	newHeight;
	private Camera 	mainCamera;
	private bool	activeBlink;
	private CCProperties	ccProperties;
	private float	alpha = 1.0f;
	
	void Start ()
	{
		mainCamera = Camera.mainCamera;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		StartCoroutine(blink());
	}
	
	void Update ()
	{
		CheckCCEnergy();
		UpdateOnScreenChanged();
	}
	
	/// <summary>
	/// Base-layout values are multiplied by pixelHeight / GUIBaseResolution.HEIGHT, so on a screen
	/// twice the base height the 23 by 11 label becomes 46 by 22.
	/// </summary>
	void UpdateOnScreenChanged() {		
		newLeft = left * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
	}
	
	void OnGUI ()
	{
		if(!GUIProperties.ON_SCREEN) return;		
		
		// A lower depth draws on top, so this label sits above GUI drawn at depth -1 or 0.
		GUI.depth = -10;
	
		GUI.color=new Color(GUI.color.r, GUI.color.g ,GUI.color.b , alpha);
		Rect labelPosition = new Rect(newLeft, newTop, newWidth, newHeight);
		GUI.DrawTexture(labelPosition, image, ScaleMode.StretchToFill);
		
	}
	
	void CheckCCEnergy (){
		
		if(ccProperties.healthPercent <= 15f && !activeBlink){
			activeBlink = true;
		}else if(ccProperties.healthPercent > 15f && activeBlink){
			activeBlink = false;
			// Resetting alpha to 1 leaves the label fully opaque, and the next blink then starts
			// with the fade-down branch.
			alpha = 1f;
		}
	}
	
	IEnumerator blink () {
		float blinkTime = 0.5f;
		while(true){			
			while(activeBlink) {
				// The exact float comparisons work because each fade ends with the ratio clamped
				// to 0, which gives exactly 0.3f or 1f. Starting from 1, alpha fades down to 0.3
				// over half a second, then back up.
				if( alpha == 0.3f){
					float t = blinkTime;
					float startT = t;
					while (t > 0.0f) {
						t -= Time.deltaTime;
						alpha = Mathf.Lerp(1f, 0.3f, ( t / startT ));
						yield return 0;
					}				
				}else if( alpha == 1f){
					float t = blinkTime;
					float startT = t;
					while (t > 0.0f) {
						t -= Time.deltaTime;
						alpha = Mathf.Lerp(0.3f, 1f, ( t / startT ));
						yield return 0;
					}				
				}
				yield return 0;
			}	
			
			yield return new WaitForSeconds(2);
		}
	}
}
