/*
 * Draws a blinking hint texture just above the top-left corner of the gatherer creation button and
 * scales it with screen height. Start finds the CreateNBGatherer on the object named GUICreation02
 * and starts the fade coroutine. Update re-reads that button's rect every frame, and OnGUI draws
 * at the alpha that Blink sets.
 */
using UnityEngine;
using System.Collections;

public class ArrowBtnGathGUIH : MonoBehaviour {
	
	float sizeAspect = 0.5f;
	
	public Texture gizmoSelect;
	
	Rect relatedRect;
	Rect theRect;
	
	float alpha;
	
	Camera mainCamera;
	
	CreateNBGatherer createNBGatherer;
	
	float reasonScr;
	
	void Start () {
		mainCamera = Camera.mainCamera;
		createNBGatherer = GameObject.Find("GUICreation02").GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer;
		
		relatedRect = createNBGatherer.buttonRect;
		
		StartCoroutine(Blink());
	}
	
	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		relatedRect = createNBGatherer.buttonRect;
		// The rect's bottom edge sits on the button's top edge, 5 scaled pixels to its left, at
		// half the texture size. For example, a 64x64 texture with reasonScr 2 gives a 64x64 rect.
		theRect = new Rect(relatedRect.xMin - 5*reasonScr, relatedRect.yMin - sizeAspect*gizmoSelect.height*reasonScr, sizeAspect*gizmoSelect.width*reasonScr, sizeAspect*gizmoSelect.height*reasonScr);
	}
	
	
	void OnGUI() {
		
		if(!GUIProperties.ON_SCREEN) return;	
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = 100;
		GUI.DrawTexture(theRect, gizmoSelect, ScaleMode.StretchToFill);
		
	}
	
	IEnumerator Blink() {
		
		float toLerp = 0.5f;
		
		while(true){
		
			while(enabled){
			
				if(alpha == 0){
					
					float lerping = toLerp;
					while(lerping > 0){
						
						lerping -= Time.deltaTime;
						alpha = Mathf.Lerp(1, 0, lerping / toLerp);
						yield return 0;
						
					}
					
				}else if(alpha == 1){
					
					float lerping = toLerp;
					while(lerping > 0){
						
						lerping -= Time.deltaTime;
						alpha = Mathf.Lerp(0, 1, lerping / toLerp);
						yield return 0;
						
					}
					
				}
				
				yield return 0;
				
			}
			
			yield return new WaitForSeconds (2);
			
		}
		
	}
	
}
