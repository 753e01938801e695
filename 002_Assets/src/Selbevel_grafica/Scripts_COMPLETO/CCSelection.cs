using UnityEngine;

/*CONTROL de la interfase del mundo 3D---------------------------
*Este script primero se llama desde Game master y luego desde Panel_CommandCenter
*Solamente para indicar que ya se puede hacer mouseover
-------------------------------------------------------------*/

public class CCSelection : MonoBehaviour {
	
	/// <summary>
	/// Written by other scripts. CCMouseFunc reads it to keep the highlight.
	/// </summary>
	public bool commandCenterSelected;
	public Vector3 screenPosition;
	
	public bool displayAimationGizmo;
	private Camera selbevelCamera;
	
	void Start () {
		selbevelCamera = Camera.mainCamera;
	}
	
	void Update () {
		
		// Recomputed every frame so GUI code can follow the object. The camera is cached once in
		// Start.
		screenPosition = selbevelCamera.WorldToScreenPoint(this.transform.position);
		//Para poder inventar la altura desde la parte de arriba (y no la de abajo)
		screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;
	}
}
