/*
 * Fades an overlay texture in and out while the warning flag is set. The Blink coroutine drives
 * alpha, and OnGUI draws the texture at that alpha only when GUIProperties.ON_SCREEN is true.
 */
using UnityEngine;
using System.Collections;

public class CellAlarm : MonoBehaviour {
	
	public Texture overlay;
	Camera mainCamera;
	Rect overlayRect;
	float alpha;
	bool warning;
	HealthProperties healthProperties;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		healthProperties = gameObject.GetComponent(typeof(HealthProperties)) as HealthProperties;
		StartCoroutine(Blink());
	}

	void OnGUI() {
		if(!GUIProperties.ON_SCREEN){return;}
		GUI.color = new Color (GUI.color.r,GUI.color.g,GUI.color.b,alpha);
		// Depth 50 draws the overlay above the icon scripts, which use depths of 100 and above.
		GUI.depth = 50; 
		GUI.DrawTexture(overlayRect, overlay,ScaleMode.StretchToFill);
	}
	
	/// <summary>
	/// Each pass fades alpha from 0 to 0.4, or back, over half a second. Lerp clamps its parameter,
	/// so the last step lands exactly on 0.4 or 0, and the exact equality tests in the next pass
	/// rely on that.
	/// </summary>
	IEnumerator Blink(){
		float overlayAlphaMontantTime = .5f;
		float overlayAlphaMontantMin = 0;
		float overlayAlphaMax = 0.4f;
		while(true){
			while(warning){
				if(alpha == overlayAlphaMontantMin){
					float time = overlayAlphaMontantTime;
					float alphaMontantTime = time;
					while(alphaMontantTime > 0){
						alphaMontantTime -=Time.deltaTime;
						alpha = Mathf.Lerp (overlayAlphaMax,overlayAlphaMontantMin,alphaMontantTime/time);
						yield return 0;
					}
				}
				else if(alpha == overlayAlphaMax){
					float time = overlayAlphaMontantTime;
					float alphaMontantTime = time;
					while(alphaMontantTime > 0){
						alphaMontantTime -=Time.deltaTime;
						alpha = Mathf.Lerp (overlayAlphaMontantMin,overlayAlphaMax,alphaMontantTime/time);
						yield return 0;
					}
				}
				yield return 0;
			}
			yield return 0;
		}
	}
	
}
