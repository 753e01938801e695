/*
 * Each frame copies the main camera's position and turns this object to face the world origin.
 */
using UnityEngine;

public class SelbevelCameraFix : MonoBehaviour {

		void Start () {

		}
			
		void Update () {

				transform.position = Camera.mainCamera.transform.position;
				transform.rotation = Quaternion.LookRotation(Vector3.zero-Camera.mainCamera.transform.position, transform.up);
		}
}
