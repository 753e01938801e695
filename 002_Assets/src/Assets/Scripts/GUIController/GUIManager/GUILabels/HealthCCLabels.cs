/*
 * Draws the command center's health bar in the left panel, sized from the 1024x768 base layout by
 * the screen height. Each Update reads healthPercent, turns blinking on at 15 percent or less,
 * rebuilds the background, bar and hover rectangles, and tells InfoLabelController whether the
 * mouse is over the label. OnGUI draws the background and then the bar on top. While blinking is
 * active, the bar's alpha is animated by the blink coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class HealthCCLabels : MonoBehaviour {
	public Texture image;
	public Texture healthImage;
	
	/// <summary>
	/// Base-resolution position and size, offset from the left panel's origin; every rectangle
	/// below is derived from these four values.
	/// </summary>
	float left = PanelLeftGUI.panelLeft + 200; 
	float top = PanelLeftGUI.panelTop + 14;
	float width = 118; 
	float height = 13; 
	
	Rect infoRect;
	float newLeft;
	float newTop;
	float newWidth; 
	float newHeight;
	
	Rect bkgrRect;
	
	float newLeftH;
	float newTopH;
	float newWidthH; 
	float newHeightH;
	
	Rect healthRect;
	
	private CCProperties ccProperties;
	private float widthHealthBar;
	private InfoLabelController infoLabelController;
	private Camera mainCamera;
	private float reasonScr;
	
	private bool activeBlink = false;
	private float alpha;
	
	void Start () {
		mainCamera = Camera.mainCamera;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		StartCoroutine(blink());
	}
	
	void Update () {
		// Ratio of the real view height to the 768-pixel base; a 1536-pixel-high view gives 2 and
		// doubles every size.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		CheckCCEnergy();
		UpdateOnScreenChanged();
		// Runs after UpdateOnScreenChanged so newWidthH is current; healthRect picks up this width
		// on the next frame. With reasonScr 2, newWidthH is 234, so 50 percent health gives a
		// 117-pixel bar.
		widthHealthBar = ccProperties.healthPercent * newWidthH/100;
		CheckOnMouse();
	}
	
	void UpdateOnScreenChanged() {
		newLeft = left*reasonScr;
		newTop = top*reasonScr;
		newWidth = width*reasonScr;
		newHeight = height*reasonScr;
		bkgrRect = new Rect(newLeft, newTop, newWidth, newHeight);
		
		// The bar is inset one pixel on each side inside the background.
		newLeftH = newLeft + 1; 
		newTopH = newTop + 1;
		newWidthH = newWidth - 2; 
		newHeightH = newHeight - 2;
		healthRect = new Rect(newLeftH, newTopH, widthHealthBar, newHeightH);
		
		// The hover area reaches 27 scaled pixels left of the background and 2 above and below it.
		infoRect = new Rect(newLeft - 27*reasonScr, newTop - 2*reasonScr, newWidth + 27*reasonScr, newHeight + 4*reasonScr);
	}
	
	void OnGUI () {
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		GUI.depth = 0;
		GUI.DrawTexture(bkgrRect, image, ScaleMode.StretchToFill);
		if (activeBlink) {
			// Applied after the background is drawn, so in this call only the bar fades.
			GUI.color = new Color(GUI.color.r, GUI. color.g, GUI.color.b, alpha);
		}
		GUI.DrawTexture(healthRect, healthImage, ScaleMode.StretchToFill);
	}
	
	void CheckOnMouse () {
		if (Input.mousePosition.x >= infoRect.xMin) {
			if (Input.mousePosition.x <= infoRect.xMax) {
				// mousePosition counts y from the bottom while GUI rectangles count from the top,
				// hence the subtraction from pixelHeight.
				if (mainCamera.pixelHeight - Input.mousePosition.y >= infoRect.yMin) {
					if (mainCamera.pixelHeight - Input.mousePosition.y <= infoRect.yMax) {
						infoLabelController.ccEnergyOnMouse = true;
						return;
					}
				}
			}
		}
		infoLabelController.ccEnergyOnMouse = false;
	}
	
	void CheckCCEnergy () {
		if (ccProperties.healthPercent <= 15 && !activeBlink) {
			activeBlink = true;
		} else if (ccProperties.healthPercent > 15 && activeBlink) {
			activeBlink = false;
		}
	}
	
	/// <summary>
	/// Fades alpha from 0 to 1, then 1 to 0, 0.2 s each, while activeBlink holds. The equality
	/// tests work because Mathf.Lerp clamps t: once time reaches zero or below, t becomes 0 and
	/// alpha lands exactly on 1 or 0. A fade already started runs to its end even if blinking
	/// stops. After leaving the inner loop it waits 2 s, so blinking can begin up to 2 s after
	/// health drops.
	/// </summary>
	IEnumerator blink () {
		float TIME = 0.2f;
		while (true) {
			while (activeBlink) {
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
