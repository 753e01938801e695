/*
 * Shows "id : " plus the object's name as a GUI label near its screen position, but only while the
 * main camera is within 100 units of the object.
 */
using UnityEngine;
using System.Xml.XPath;

public class ShowNodeId : MonoBehaviour {

    private string nameString;
    private Vector3 screenPosition;
    private float screenPosX;
    private float screenPosY;
    private float distance;


    private void Start() {

    }


    private void Update() {

        distance = Vector3.Distance(transform.position, Camera.mainCamera.transform.position);
        nameString = "id : " + gameObject.name;
        screenPosition = Camera.mainCamera.WorldToScreenPoint(transform.position);
        // Screen points count y from the bottom while GUI counts from the top, so y is flipped;
        // with a height of 600, y 100 becomes 500.
        screenPosition.y = (float)Camera.mainCamera.pixelHeight - screenPosition.y;
        // Moves the label 5 pixels left and up from the point.
        screenPosX = screenPosition.x - 5;
        screenPosY = screenPosition.y - 5;
    }


    private void OnGUI() {

        if (distance <= 100.0f) {
            Rect labelRect = new Rect(screenPosX, screenPosY, 50, 50);
            GUI.Label(labelRect, nameString);
        }
    }
}
