/*
 * Draws a centered button that plays this object's sound, then loads level_07_cinematic after one
 * second.
 */
using UnityEngine;
using System.Collections;

public class SSLevel_07_Btn : MonoBehaviour {
	
	private float left = 512;
	private float top = 500;
	private float width = 250;
	private float height = 30;
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	private Camera mainCamera;

	void Start () {
		mainCamera = Camera.mainCamera;	
	}
	
	void Update () {
		newLeft = left * mainCamera.pixelWidth / GUIBaseResolution.WIDTH;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// Width and height both scale with the screen height ratio, keeping the button's shape;
		// newLeft is its center, hence the half-width shift in OnGUI.
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	}
	
	void OnGUI () 
	{
			GUI.depth = 1;
		
			Rect r1 = new Rect( newLeft - newWidth/2 , newTop , newWidth, newHeight );	
		
			if( GUI.Button( r1 , "JUGAR MISIÓN VII") ) 
			{	
				// Each click starts its own coroutine.
				StartCoroutine(Delay());				
			}
	}
	
	IEnumerator Delay(){
		audio.Play ();
		yield return new WaitForSeconds(1.0f);	
		Application.LoadLevel("level_07_cinematic");
	}
}
