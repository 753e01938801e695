/*
 * Glides a newly spawned virus to its path's first point, then enables the spline components and
 * disables itself.
 */
using UnityEngine;

public class VIRMoveSmoothInit : MonoBehaviour {

	public Vector3 goToFollow;
	private float damping = 2.0f;
	private Vector3 wantedPosition;
	private SplineController splineController;
    private SplineInterpolator splineInterpolator;
	public GameObject firstPos;
	
	// Use this for initialization
	void Start () {
		splineController = this.gameObject.GetComponent(typeof(SplineController)) as SplineController;
		splineInterpolator = this.gameObject.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
	}
	
	// Update is called once per frame
	void Update () {
		
		wantedPosition = goToFollow;
        transform.position = Vector3.Slerp(transform.position, wantedPosition, Time.deltaTime * damping);
        // Below 2 units, Sphere00 is moved onto the virus so the spline starts where the virus
        // actually is rather than where the point was.
        if(Vector3.Distance(wantedPosition, transform.position) < 2.0f)
        {
        	firstPos.transform.position = transform.position;
        	splineInterpolator.enabled = true;
        	splineController.enabled = true;
        	this.enabled = false;
        }
	}
}
