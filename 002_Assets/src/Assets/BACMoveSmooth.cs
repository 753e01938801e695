/*
 * Makes this object trail goToFollow every LateUpdate, sliding toward a point offset in the
 * target's local space and turning smoothly to face the target.
 */
using UnityEngine;

public class BACMoveSmooth : MonoBehaviour {
	
	public GameObject goToFollow;
	private float height;
	public float xDistance;
	public float zDistance;
	private Vector3 wantedPosition;
	private Quaternion wantedRotation;
	private float damping = 1.0f;
	private bool smoothRotation = true;
	private float rotationDamping = 5.0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		if(goToFollow == null) {
			return;
		}
		
		// Within 0.001 units nothing moves, which also keeps LookRotation below from getting a
		// zero-length direction.
		if(Vector3.Distance(this.transform.position, goToFollow.transform.position) <= 0.001f) {
			return;
		}
	
		wantedPosition = goToFollow.transform.TransformPoint(xDistance, height, zDistance);
		this.transform.position = Vector3.Slerp(this.transform.position, wantedPosition, Time.deltaTime * damping);
		
		//Smoothed Rotation
		if(smoothRotation && this.transform.position != goToFollow.transform.position) {
		    // The up vector points from the world origin to this object, so the object stays
		    // upright relative to a sphere centred at the origin.
		    wantedRotation = Quaternion.LookRotation(goToFollow.transform.position - this.transform.position, this.transform.position - Vector3.zero);
		    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		
	}
}
