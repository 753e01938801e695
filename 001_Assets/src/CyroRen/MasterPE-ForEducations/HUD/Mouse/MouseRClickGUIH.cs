using UnityEngine;
using System.Collections;

/// <summary>
/// Same mouse hint as the left-click one, but with an even 1 s pressed / 1 s released rhythm.
/// </summary>
public class MouseRClickGUIH : MonoBehaviour {
	
	public Texture mouseClickImg;
	public Texture mouseNormalImg;
	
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

	public float aspect = 1f; //proporcion de la imagen
	private bool switchImage = true;

	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		// The size comes from the pressed picture only, so mouseClickImg must be assigned before
		// Start or this throws.
		width = mouseClickImg.width;
		height = mouseClickImg.height;
		StartCoroutine(Blink());
	}
	
	void OnGUI () {
		
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// Depth 0 keeps the hint below the info panels, which draw at -1.
		GUI.depth = 0;
		
		if (!switchImage){
			GUI.DrawTexture(imgRect,mouseNormalImg,ScaleMode.StretchToFill);
		} else {
			GUI.DrawTexture(imgRect,mouseClickImg,ScaleMode.StretchToFill);
		}
		
	}
	
	/// <summary>
	/// Each picture stays 1 s, plus one frame after each switch. While the component is disabled
	/// the coroutine keeps running and checks again every 2 s.
	/// </summary>
	IEnumerator Blink () {
		while(true){
			while(enabled) {
				if (switchImage) {
					yield return new WaitForSeconds(1f); //tiempo de pulsado
					switchImage = false;
				} else if (!switchImage) {
					yield return new WaitForSeconds(1f);
					switchImage = true;
				}
				yield return 0;
			}
			yield return new WaitForSeconds(2f); //tiempo en que no se esta oprimiendo
		}
	}
	
}
