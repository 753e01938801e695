using UnityEngine;
using System.Collections;

public class MouseRollGUIH : MonoBehaviour {
	
	public Texture mouseClickImg;
	public Texture mouseNormalImg;
	
	private float left; //posicion eje X referente a la esquina superior izquierda
	private float top; //posicion eje Y referente a la esquina superior izquierda
	
	private float width; //ancho de la imagen
	private float height; //alto de la imagen

	private Rect imgRect; //rectangulo texto
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	private Camera mainCamera;

	/// <summary>
	/// Starts false, so the released picture shows first.
	/// </summary>
	private bool switchImage = false;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		width = mouseClickImg.width;
		height = mouseClickImg.height;
		// Centred in base-resolution units. For example, a base width of 1024 and an image 128
		// wide give (1024-128)/2 = 448.
		left = (GUIBaseResolution.WIDTH - width)/2; //posiciono en el centro en X
		top = (GUIBaseResolution.HEIGHT - height)/2; //posiciono en el centro en Y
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
	/// Both pictures stay 0.5 s, so one full press-release cycle takes about 1 s plus two frames.
	/// While disabled, it checks again every 2 s.
	/// </summary>
	IEnumerator Blink () {
		while(true){
			while(enabled) {
				if (switchImage) {
					yield return new WaitForSeconds(.5f); //tiempo de pulsado
					switchImage = false;
				} else if (!switchImage) {
					yield return new WaitForSeconds(.5f);
					switchImage = true;
				}
				yield return 0;
			}
			yield return new WaitForSeconds(2f); //tiempo en que no se esta oprimiendo
		}
	}
	
}
