/*
 * Shows, next to the cursor, the MyTagName text of whatever the mouse points at. Each frame it
 * raycasts from the main camera through the mouse, limited to the distance SelbevelCamera.radio
 * and to a fixed set of layers. It writes the text to this GUIText and to a child copy drawn in
 * black one pixel away. CheckMoleculasTagLayer adds the Moleculas layer while VisorControl reports
 * the molecule visor active. Start needs VisorControlGO and a child named ShowTag_alt.
 */
using UnityEngine;

public class ShowMyTagName : MonoBehaviour {
	
	Ray mouseRay;
	RaycastHit mouseHit;
	MyTagName myTagName;
	
	string tagName;
	
	Camera mainCamera;
	SelbevelCamera selbevelCamera;
	LayerMask layerMask;
	VisorControl visorControl;
	/// <summary>
	/// Records whether the mask includes Moleculas, so the mask is rebuilt only when the visor
	/// state changes.
	/// </summary>
	bool moleculesLayerActive;
	
	GameObject guiTextClone;
	
	void Start() {
		
		mainCamera = Camera.mainCamera;
		selbevelCamera = mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;		
		
		// Each layer becomes one bit; for example, a layer at index 8 adds 1 << 8 = 256 to the
		// mask.
		layerMask = (1 << LayerMask.NameToLayer("Navigation")
					| 1 << LayerMask.NameToLayer("Nanobots")
					| 1 << LayerMask.NameToLayer("ATPGroup")
					| 1 << LayerMask.NameToLayer("GlucosaGroup")
					| 1 << LayerMask.NameToLayer("BadGuys")
					| 1 << LayerMask.NameToLayer("Vesiculas")
					| 1 << LayerMask.NameToLayer("CommandCenter")
					| 1 << LayerMask.NameToLayer("Microtubulos")
					);
		
		guiTextClone = transform.FindChild("ShowTag_alt").gameObject;
		
		guiText.material.color = Color.white;
		guiTextClone.guiText.material.color = Color.black;
	}
	
	void Update() {
		
		// Runs before the raycast, so a visor switch affects picking in the same frame.
		CheckMoleculasTagLayer();
		
		mouseRay = mainCamera.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(mouseRay, out mouseHit, selbevelCamera.radio, layerMask)) {
			myTagName = mouseHit.collider.gameObject.GetComponent(typeof(MyTagName)) as MyTagName;
			// A hit on an object without MyTagName keeps the previous frame's text.
			if (myTagName) {
				tagName = myTagName.tagName;
			}
		} else {
			tagName = string.Empty;
		}
		
		guiText.pixelOffset = Input.mousePosition;
		// The black copy sits one pixel left of and below the white label, and both always show
		// the same text.
		guiTextClone.guiText.pixelOffset = new Vector2(Input.mousePosition.x-1, Input.mousePosition.y-1);
		
		guiText.text = tagName;
		guiTextClone.guiText.text = tagName;
	}

	void CheckMoleculasTagLayer() {

		if ( visorControl.visorMoleculesActive && !moleculesLayerActive ) {

			layerMask = (1 << LayerMask.NameToLayer("Navigation")
					| 1 << LayerMask.NameToLayer("Nanobots")
					| 1 << LayerMask.NameToLayer("ATPGroup")
					| 1 << LayerMask.NameToLayer("GlucosaGroup")
					| 1 << LayerMask.NameToLayer("BadGuys")
					| 1 << LayerMask.NameToLayer("Vesiculas")
					| 1 << LayerMask.NameToLayer("Microtubulos")				
					| 1 << LayerMask.NameToLayer("CommandCenter")				
					|1 << LayerMask.NameToLayer("Moleculas")
					);

			moleculesLayerActive = true;

		} 
		else if (!visorControl.visorMoleculesActive && moleculesLayerActive ) {

			layerMask = (1 << LayerMask.NameToLayer("Navigation")
					| 1 << LayerMask.NameToLayer("Nanobots")
					| 1 << LayerMask.NameToLayer("ATPGroup")
					| 1 << LayerMask.NameToLayer("GlucosaGroup")
					| 1 << LayerMask.NameToLayer("BadGuys")
					| 1 << LayerMask.NameToLayer("Vesiculas")
					| 1 << LayerMask.NameToLayer("CommandCenter")				
					| 1 << LayerMask.NameToLayer("Microtubulos")				
					);
			

			moleculesLayerActive = false;
			
		}
	}
}
