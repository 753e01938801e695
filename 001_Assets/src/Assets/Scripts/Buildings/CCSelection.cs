/*
 * Holds a selected flag set from outside. Each frame it also stores the building's screen
 * position, with y flipped so the origin is top-left like GUI coordinates.
 */
using UnityEngine;

public class CCSelection : MonoBehaviour {
    
    public bool commandCenterSelected;
    public Vector3 screenPosition;
    
    Camera selbevelCamera;
    
    public bool displayAimationGizmo;
	
    void Start () {
        selbevelCamera = Camera.mainCamera;
	}
	
	void Update () {
	    screenPosition = selbevelCamera.WorldToScreenPoint(transform.position);
        screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;  
	}
}
