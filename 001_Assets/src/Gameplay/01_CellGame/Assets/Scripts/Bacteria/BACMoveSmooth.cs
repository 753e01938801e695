using UnityEngine;

public class BACMoveSmooth : MonoBehaviour {
	
	public GameObject goToFollow;
	private float height = 0f;
	public float xDistance = 0f;
	public float zDistance = 0f;
	private float damping = 1;
	
	// Vector3 de la posición que queremos seguir.
	private Vector3 wantedPosition;
	
	private bool smoothRotation = true;
	private float rotationDamping = 5.0f;
	// Quaternion de la rotación que queremos seguir.
	private Quaternion wantedRotation;

	
	// Use this for initialization
	void Start () {
		
		
		
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
		
		try {
			if ( !goToFollow ){ return; }
			if ( transform == null ){ enabled = false; }
			
			// Si no ha cambiado la posición ó rotación no entrar en la función.
			if ( Vector3.Distance( transform.position, goToFollow.transform.position ) <= 0.001f ){ return; }//end if.
			
			//distancia para estar a la derecha del personaje.
			wantedPosition = goToFollow.transform.TransformPoint( xDistance, height, zDistance );
			
			
			// Vector3.Slerp also interpolates direction from the world origin, so the path arcs
			// around it. With t = deltaTime * 1 at 60 fps, about 1.7% of the gap is covered each
			// frame.
			transform.position = Vector3.Slerp( transform.position, wantedPosition, Time.deltaTime * damping );
			
			
			// si SmoothRotation está habilitado, calcular rotación y suavizarla...
			if ( smoothRotation && transform.position != goToFollow.transform.position ){
				// The up vector points from the world origin to this object, so it stays oriented
				// outward from the centre.
				wantedRotation = Quaternion.LookRotation( goToFollow.transform.position - transform.position, transform.position - Vector3.zero );
				transform.rotation = Quaternion.Slerp( transform.rotation, wantedRotation, Time.deltaTime * rotationDamping );
			}//end if.
			
		} catch {
			enabled = false;	
		}//end try/catch.

	}//end void Update ().
}//end public class BACMoveSmooth : MonoBehaviour.
