using UnityEngine;
using System.Collections;

/// <summary>
/// Frame-by-frame animation cycling through images, one frame per second.
/// </summary>
public class NanobotMoveGUIH : MonoBehaviour {
	
	public Texture2D[] images;
	
	public float offset_X = 0; //posicion en eje X referente a la esquina superior izquierda
	public float offset_Y = 0; //posicion en eje Y referente a la esquina superior izquierda
	
	private float newOffset_X;
	private float newOffset_Y;
	
	private float width; //ancho de la imagen
	private float height; //alto de la imagen
	
	private Rect imgRect; //rectangulo texto
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	private Camera mainCamera;
	
	private float reasonScr; //proporcion entra la altura de la resolucion actual del juego y la de referencia
	
	private Texture2D anim; //animacion
	
	// Use this for initialization
	void Start () {
		// images needs at least one element; an empty or unassigned array throws here.
		anim = images[0];
		mainCamera = Camera.mainCamera;
		width = images[0].width;
		height = images[0].height;
		StartCoroutine(AnimateImages());
	}

	void OnGUI () {
		
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// Depth 0 keeps the animation below the info panels, which draw at -1.
		GUI.depth = 0;
		GUI.DrawTexture(imgRect,anim,ScaleMode.StretchToFill);
		
	}
	
	IEnumerator AnimateImages () {
		float speed= 1;
		int i = 0;
		anim = images[i]; //tomo la imagen a usar
		while(true){
			while(enabled) {
				yield return new WaitForSeconds(speed);	//espero
				i++;
				// Wraps back to the first frame. With 3 images the loop repeats every 3 s.
				if (i == images.Length) {
					i = 0;
				}
				anim = images[i]; //tomo la imagen a usar
			}
			// The coroutine survives disabling the component; it polls every 2 s until re-enabled.
			yield return new WaitForSeconds(2f); //tiempo en que no se esta oprimiendo
		}
	}
	
}
