/*
 * Draws the command center's battery image on the left panel and pulses it between alpha 1 and 0.3
 * while CCProperties.healthPercent is at or below 15. Update sets the blink flag from health
 * before rescaling the rect. The coroutine started in Start animates alpha, and OnGUI applies it
 * to GUI.color before drawing.
 */
using UnityEngine;
using System.Collections;

public class BatteryCCLabel : MonoBehaviour {
	
	private Camera mainCamera;
	
	private float left = PanelLeftGUI.panelLeft + 168;
	private float top = PanelLeftGUI.panelTop + 15;
	private float width = 23;
	private float height = 11;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	public Texture image;
	
	private CCProperties ccProperties;
	
	private bool activeBlink;
	/// <summary>
	/// Starts fully opaque, which is the value that selects the fade-down branch once blinking
	/// begins.
	/// </summary>
	private float alpha = 1;	
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		StartCoroutine(blink());
	}
	
	// Update is called once per frame
	void Update () {
		CheckCCEnergy();
		UpdateOnScreenChanged ();
	}
	
	private void UpdateOnScreenChanged () {
		newLeft = left * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	}
	
	void OnGUI () {		
		if(!GUIProperties.ON_SCREEN){return;}
		GUI.depth = -10;
		GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b, alpha);
		GUI.DrawTexture(new Rect(newLeft,newTop,newWidth,newHeight),image);
		
	}
	
	private void CheckCCEnergy(){
		// Acts only on a change of state. Rising above 15 also restores full opacity.
		if(ccProperties.healthPercent <= 15f && activeBlink == false){
			activeBlink = true;
		}else if(ccProperties.healthPercent > 15f && activeBlink == true){
			activeBlink = false;
			alpha = 1;
		}
	}
	
	IEnumerator blink(){
		float TIME = 0.5f;
		float time;
		float originalTime;
		while(true){		
			while(activeBlink){				
				// Lerp(1,0.3,t), with t going from 1 to 0, takes alpha from 0.3 up to 1. The
				// clamped last step lands on exactly 1, so the other branch then fades back to
				// exactly 0.3f, keeping these equality checks matching.
				if(alpha == 0.3f){
					time = TIME;
					originalTime = time;
					while(time > 0){
						time -=Time.deltaTime;
						alpha = Mathf.Lerp(1f,0.3f, time/originalTime);					
						yield return 0;
					}
				}else if(alpha == 1f){
					time = TIME;
					originalTime = time;
					while(time > 0){
						time -=Time.deltaTime;
						alpha = Mathf.Lerp(0.3f,1f, time/originalTime);
						yield return 0;	
					}
				}
				
				yield return 0;
			}                             
			yield return new WaitForSeconds(2);
		}
	}

}
