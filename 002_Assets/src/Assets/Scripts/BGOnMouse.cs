using UnityEngine;

// A bad guy under the mouse: OnMouse sets bgOnMouse, the bad guys' mouse scripts read it; drawn like NBOnMouse.
public class BGOnMouse : MonoBehaviour {
	public bool bgOnMouse;
	public Texture2D gizmoOnMouse;
	
	float sizeGizmoAspect;
	Vector3 screenPosition;
	BGSelection bgSelection;
	
	void Start (){
		bgSelection = gameObject.GetComponent(typeof(BGSelection)) as BGSelection;
	}
	
	void Update (){
		sizeGizmoAspect = bgSelection.sizeGizmoAspect;
		screenPosition = bgSelection.screenPosition;
	}
	
	void OnGUI(){
		if (bgOnMouse && screenPosition.z > 0 && Time.timeScale != 0){
			GUI.depth = 102;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect), gizmoOnMouse, ScaleMode.StretchToFill);
		}
	}
}
