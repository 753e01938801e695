using UnityEngine;

/*CONTROL DEL MOUSE Y LA INTERFASE DEL MUNDO 3D-----------
*Para controlar si el mouse esta sobre el CommandCenter*/

public class CCOnMouse : MonoBehaviour {

	/// <summary>
	/// Nothing here writes this flag. CCMouseFunc polls it every frame.
	/// </summary>
	public bool commandCenterOnMouse;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
