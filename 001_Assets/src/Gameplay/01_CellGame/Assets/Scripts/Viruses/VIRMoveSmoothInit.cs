using UnityEngine;

public class VIRMoveSmoothInit : MonoBehaviour {
	
	/// <summary>
	/// Set by the spawner before the component is enabled.
	/// </summary>
	public Vector3 goToFollow;
	
	
	//VECTOR AUXILIAR
	private Vector3 wantedPosition;
	
	private SplineController splineController;
	private SplineInterpolator splineInterpolator;
	
	private float damping = 2;
	
	public GameObject firstPos;
	
	// Use this for initialization
	void Start () {
		splineController = gameObject.GetComponent(typeof(SplineController)) as SplineController;
		splineInterpolator = gameObject.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
		wantedPosition = goToFollow;
		
		transform.position = Vector3.Slerp( transform.position, wantedPosition, Time.deltaTime*damping );
		
		// Within 2 units, Sphere00 is moved onto the virus so the spline starts where the virus
		// already is. The spline components are then enabled and this one is switched off.
		if(Vector3.Distance( wantedPosition, transform.position )<2){
			
			firstPos.transform.position = transform.position;
			
			splineInterpolator.enabled = true;
			splineController.enabled = true;
			
			enabled = false;
		}//end  if.
	}//end void Update ().
}//end public class VIRMoveSmoothInit : MonoBehaviour.
