/*
 * Draws a blinking marker just above the gatherer-creation button. Each Update re-reads that
 * button's rectangle from CreateNBGatherer on GUICreation02 and places a half-size copy of
 * gizmoSelect with its bottom edge on the button's top, shifted 5 scaled pixels left. OnGUI draws
 * the marker with the alpha animated by Blink.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class ArrowBtnGathGUIH : MonoBehaviour {
	
	public Texture gizmoSelect;
	private Rect relatedRect;
	
	private Rect theRect;
	
	/// <summary>
	/// Factor applied to the texture's own pixel size before the screen-height scaling.
	/// </summary>
	private float sizeAspect = 0.5f;
	
	private float alpha;
	private Camera mainCamera;
	private CreateNBGatherer createNBGatherer;
	private float reasonScr;
	
	void Start () {
		mainCamera = Camera.mainCamera;
		createNBGatherer = GameObject.Find("GUICreation02").GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer;
		relatedRect = createNBGatherer.buttonRect;
		StartCoroutine(Blink());
	}
	
	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		relatedRect = createNBGatherer.buttonRect;
		relatedRect.xMin = createNBGatherer.buttonRect.xMin - 5*reasonScr;
		// For example, a 64x64 texture at reasonScr 1 gives a 32x32 marker whose top sits 32
		// pixels above the button's top edge. Setting xMin and yMin also changes relatedRect's
		// width and height, but only its corner is used.
		relatedRect.yMin = createNBGatherer.buttonRect.yMin - sizeAspect*gizmoSelect.height*reasonScr;
		theRect = new Rect(relatedRect.xMin, relatedRect.yMin, sizeAspect*gizmoSelect.width*reasonScr, sizeAspect*gizmoSelect.height*reasonScr);
	}
	
	void OnGUI () {
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
		GUI.depth = 100;
		GUI.DrawTexture(theRect, gizmoSelect, ScaleMode.StretchToFill);
	}
	
	/// <summary>
	/// alpha starts at 0, so the first cycle fades in over 0.5 s; while the component is disabled,
	/// the loop only waits in 2 s steps.
	/// </summary>
	IEnumerator Blink () {
		float TIME = 0.5f;
		while (true) {
			while (this.enabled) {
				if (alpha == 0) {
					float time = TIME;
					float originalTime = time; 
	    			while (time > 0) {
						time -= Time.deltaTime; 
						alpha = Mathf.Lerp(1f, 0f, time / originalTime);
						yield return 0; 
					}
				} else if (alpha == 1) {
					float time = TIME;
					float originalTime = time; 
	    			while (time > 0) {
						time -= Time.deltaTime; 
						alpha = Mathf.Lerp(0f, 1f, time / originalTime);
						yield return 0; 
					}
				}
	    		yield return 0;
			}
    		yield return new WaitForSeconds(2f);
		}
	}
	
}
