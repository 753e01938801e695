using System.Collections;
using UnityEngine;

/// <summary>
/// Selecciona un grupo de azucar con click derecho del mouse
/// </summary>
public class GlucosaGroupSelection : MonoBehaviour {
	
	/// <summary>
	/// Booleano decide si el grupo esta o no seleccionado
	/// </summary>
	public bool glucosaGroupSelected;
	
	/// <summary>
	/// Textura del gizmo de seleccion.
	/// </summary>
	public Texture2D gizmoSelect;
	
	/// <summary>
	/// Tamaño de los gizmos en la pantalla
	/// </summary>
	public float sizeGizmoAspect = 100;
	
	/// <summary>
	/// Distancia maxima para aplicar el gizmo a lo largo de cameraGizmoLimit / distance de la camara
	/// </summary>
	public float cameraGizmoLimit = 35;
	
	/// <summary>
	/// Limite de tamaño del gizmo cuando se aleja de la camara
	/// </summary>
	public float sizeGizmoLimit = 32;

	/// <summary>
	/// Variables de loops.
	/// </summary>
	private float currentRadius;
	private bool onGizmoLimit;
	private bool onColliderLimit;

	/// <summary>
	/// Posicion del gizmo en la pantalla
	/// </summary>
	public Vector3 screenPosition;
	
	/// <summary>
	/// Distancia a la camara
	/// </summary>
	private float distance;
	
	/// <summary>
	/// MouseControl script.
	/// </summary>
	private Selection selection;
	
	/// <summary>
	/// Booleano que activa la animacion del gizmo
	/// </summary>
	public bool displayAimationGizmo;
	
	/// <summary>
	/// Funcion activiada
	/// </summary>
	private bool activeFunction;
	
	/// <summary>
	/// Camara encargada del renderizado 3D
	/// </summary>
	private Camera selbevelCamera;

	private void Start () {
		// Requires a "MouseControl" object with a Selection component in the scene.
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection ;
		selbevelCamera = Camera.mainCamera;
	}
	
	private void Update () {
		distance 			= 	Vector3.Distance (transform.position, selbevelCamera.transform.position);
		screenPosition 		= 	selbevelCamera.WorldToScreenPoint(transform.position);
		// Screen coordinates start at the bottom left and GUI coordinates at the top left, so y is
		// flipped.
		screenPosition.y 	= 	selbevelCamera.pixelHeight - screenPosition.y;

		// Size only updates in front of the camera. Behind it, the last size is kept.
		if (screenPosition.z > 0){
			if (distance > cameraGizmoLimit){
				if (!onGizmoLimit) {
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			}
			else {
				onGizmoLimit = false;
				// Closer than the limit, the size grows as the camera nears: 35 * 32 / 17.5 = 64.
				// At 35 it meets the fixed 32 used beyond the limit.
				sizeGizmoAspect = cameraGizmoLimit * sizeGizmoLimit / distance;
			}
		}
		
		if (selection.nanobotsSelected > 0 && displayAimationGizmo){
			StartCoroutine (ActiveFunction());
			// Cleared so that one request starts a single blink animation.
			displayAimationGizmo = false;
		}
	}
	
	private void OnGUI(){
		if (glucosaGroupSelected && screenPosition.z > 0 && Time.timeScale != 0)	{
			GUI.depth = 101;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect, ScaleMode.StretchToFill);
		}
		if (activeFunction) {
			GUI.depth = 101;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect, ScaleMode.StretchToFill);
		}
	}

	/// <summary>
	/// Animacion del gizmo
	/// </summary>
	private IEnumerator ActiveFunction(){
		// Requires GlucosaGroupOnMouse on this object. It is disabled during the blink so only one
		// gizmo shows.
		GlucosaGroupOnMouse glucosaGroupOnMouse = this.gameObject.GetComponent(typeof(GlucosaGroupOnMouse)) as GlucosaGroupOnMouse;
		glucosaGroupOnMouse.enabled = false;
		int repeticiones = 5;
		// Five toggles 0.5 s apart give on, off, on, off, on, 2.5 s in all. After that the gizmo
		// is forced off.
		for(int i = 0; i < repeticiones; i++)
		{
			if (activeFunction == false){
				activeFunction = true;
			}
			else if (activeFunction == true){
				activeFunction = false;
			}
			yield return new WaitForSeconds(.5f);
		}
		activeFunction = false;
		glucosaGroupOnMouse.enabled = true;
	}
}
