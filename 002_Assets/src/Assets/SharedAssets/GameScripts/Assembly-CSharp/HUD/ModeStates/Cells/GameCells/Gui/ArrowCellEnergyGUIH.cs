/*
 * Draws a fading marker texture next to the image rectangle of the CellLabelGUI on the "GUICell"
 * object. Update rebuilds the marker's rectangle every frame from that label's current rectangle
 * and the screen scale. The Blink coroutine sets alpha, and OnGUI draws with it.
 */
using System.Collections;
using UnityEngine;

public class ArrowCellEnergyGUIH : MonoBehaviour {

	public Texture gizmoSelect;
	
	private Rect relatedRect;
	
	private Rect theRect;
	float sizeAspect = 0.5f;

	private float alpha;
	
	Camera mainCamera;
	
	private CellLabelGUI cellLabelGUI;
	
	private float reasonScr;
	
	
	void Start () {

		mainCamera = Camera.mainCamera;
		cellLabelGUI = GameObject.Find("GUICell").GetComponent(typeof(CellLabelGUI)) as CellLabelGUI;
		this.relatedRect = cellLabelGUI.imageRect;
		StartCoroutine(Blink());
	}

	void Update () {
		// Ratio of camera pixel height to the base GUI height; a screen twice the base height
		// gives 2, doubling every offset and size below.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		this.relatedRect= cellLabelGUI.imageRect;
		// With reasonScr 1 the marker's top-left sits 100 px right of and 78 px above the label
		// image's top-left; later code reads only xMin and yMin.
		relatedRect.xMin = cellLabelGUI.imageRect.xMin + 100f*reasonScr;
		relatedRect.yMin = cellLabelGUI.imageRect.yMin + -78f*reasonScr ;
		this.theRect = new Rect(relatedRect.xMin, relatedRect.yMin, sizeAspect*gizmoSelect.width*reasonScr, sizeAspect*gizmoSelect.height*reasonScr);
	}
	
	void OnGUI()
	{
		if(!GUIProperties.ON_SCREEN) return;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		// Make sure we always draw in fromt of the things we are gizmoing.
		GUI.depth = -100;
		GUI.DrawTexture(theRect, gizmoSelect, ScaleMode.ScaleToFit);
	}
	
	IEnumerator Blink (){
		float TIME = 0.5f;//half a second to do the transition
		while(true){
			while(enabled){
			
				if(alpha==0f){
					float time = TIME;
					float originalTime = time;		
					// Get down to lower alpha
					while(time > 0) 
					{
						time -= Time.deltaTime;
						// Lerp(1,0,t) equals 1 - t, so as time runs from 0.5 down to 0, alpha
						// rises from 0 to 1 (0.5 after 0.25 s). Lerp clamps t, so the last frame
						// lands exactly on 1, and the equality test in the other branch then
						// matches.
						alpha = Mathf.Lerp(1f, 0f, time/originalTime);
						yield return 0;
					}
			
				}else{
					if(alpha==1f){
						float time = TIME;
						float originalTime = time;
						
						// Get up to full alpha
						while(time > 0) 
						{
							time -= Time.deltaTime;
							alpha = Mathf.Lerp(0f, 1f, time/originalTime);
							yield return 0;
						}
					}
				}
			yield return 0;
			}
		// While the component is disabled, the coroutine checks again every 2 seconds.
		yield return new WaitForSeconds(2f);
		}
	}
}
