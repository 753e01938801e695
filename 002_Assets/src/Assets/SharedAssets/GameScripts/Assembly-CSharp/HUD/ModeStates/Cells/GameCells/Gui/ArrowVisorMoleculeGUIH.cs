/*
 * Draws a fading marker above the button rectangle of the BtnVisorMoleculesGUI on the
 * "GUIBtnMolecules" object. Update follows that rectangle and the screen scale every frame, the
 * Blink coroutine sets alpha, and OnGUI draws with it.
 */
using System.Collections;
using UnityEngine;

public class ArrowVisorMoleculeGUIH : MonoBehaviour {

	public Texture gizmoSelect;
	
	private Rect relatedRect;
	
	private Rect theRect;
	float sizeAspect = 0.5f;

	private float alpha;
	
	Camera mainCamera;
	
	private BtnVisorMoleculesGUI btnVisorGUI;
	
	private float reasonScr;

	void Start () {

		mainCamera = Camera.mainCamera;
		btnVisorGUI = GameObject.Find("GUIBtnMolecules").GetComponent(typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI;
		this.relatedRect = btnVisorGUI.buttonRect;
		StartCoroutine(Blink());
		
	}

	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		this.relatedRect= btnVisorGUI.buttonRect;
		// With reasonScr 1 the marker starts 8 px left of and 100 px above the button's top-left;
		// its size is half the texture's size, scaled.
		relatedRect.xMin = btnVisorGUI.buttonRect.xMin -8f*reasonScr;
		relatedRect.yMin = btnVisorGUI.buttonRect.yMin + -100f*reasonScr ;
		this.theRect = new Rect(relatedRect.xMin, relatedRect.yMin, sizeAspect*gizmoSelect.width*reasonScr, sizeAspect*gizmoSelect.height*reasonScr);

	}
	
	void OnGUI()
	{
		if(!GUIProperties.ON_SCREEN) return;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = 100;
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
						// alpha starts at 0, so this runs first: Lerp(1,0,t) is 1 - t and reaches
						// exactly 1 because Lerp clamps t. The alpha==1 branch then fades it back
						// to 0.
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
