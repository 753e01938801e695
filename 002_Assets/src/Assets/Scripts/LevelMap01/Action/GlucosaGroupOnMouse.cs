using UnityEngine;

/// <summary>
/// Muestra gizmo de seleccion del grupo de azucar cuando el mouse esta encima
/// </summary>
public class GlucosaGroupOnMouse : MonoBehaviour {

	/// <summary>
	/// Booleano que aparece cuando se activa
	/// </summary>
	public bool glucosaGroupOnMouse;
	
	/// <summary>
	/// Textura del Gizmo cuando el mouse esta encima.
	/// </summary>
	public Texture2D gizmoOnMouse;
		
	/// <summary>
	/// Tamaño del gizmo de seleccion
	/// </summary>
	private float sizeGizmoAspect;
	
	/// <summary>
	/// GlucosaGroupSelection script.
	/// </summary>
	private GlucosaGroupSelection glucosaGroupSelection;
	
	/// <summary>
	/// Posicion en pantalla
	/// </summary>
	private Vector3 screenPosition;

	/// <summary>
	/// Requires GlucosaGroupSelection on the same object. Size and screen position are copied from
	/// it every frame.
	/// </summary>
	private void Start () {
		glucosaGroupSelection = this.gameObject.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
	}
	
	private void Update () {
		sizeGizmoAspect 	=	glucosaGroupSelection.sizeGizmoAspect;
		screenPosition 		=	glucosaGroupSelection.screenPosition;
	}

	private void OnGUI(){
		// Hidden behind the camera (z not above 0) and while paused. Depth 102 draws beneath the
		// selection gizmo at 101.
		if (glucosaGroupOnMouse && screenPosition.z > 0 && Time.timeScale != 0)	{
			GUI.depth = 102;
			GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2, sizeGizmoAspect, sizeGizmoAspect), gizmoOnMouse, ScaleMode.StretchToFill);
		}
	}
}
