using UnityEngine;

public class ShowNodeId : MonoBehaviour {
	private string nameString;
	private Vector3 screenPosition;
	private float screenPosX;
	private float screenPosY;
	private float distance;

	void Start () {
	}
	
	void Update () {
		//Distancia entre la camara y el nodo
		distance = Vector3.Distance(transform.position, Camera.mainCamera.transform.position);
		nameString = "id : "+gameObject.name;
		screenPosition = Camera.mainCamera.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint measures y from the bottom, but GUI measures it from the top, so y is
		// flipped.
		screenPosition.y = Camera.mainCamera.pixelHeight - screenPosition.y;
		screenPosX = screenPosition.x - 5f;
		screenPosY = screenPosition.y - 5f;
	}
	
	void OnGUI () {
	//Si la distancia es menor que 100, muestro la id
		if(distance <= 100f){
		  GUI.Label(new Rect(screenPosX,screenPosY,50,50), nameString);
		}
	}
}
