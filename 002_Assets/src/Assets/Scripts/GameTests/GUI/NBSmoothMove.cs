/*
 * Moves this object smoothly toward a child "pivot" that Start detaches into the scene, turns it
 * to face the pivot, and sets walk or idle flags on its animation component. Each LateUpdate
 * builds the target point, steps the position by interpolation, derives stopped and walk from the
 * distance, picks damping from the group component's pivotOnMove flag, then rotates and picks the
 * animation flag. Objects tagged precache or averiated are skipped.
 */
using UnityEngine;


public class NBSmoothMove : MonoBehaviour {

	public GameObject goToFollow;

	private float damping = 2.0f;
	private bool smoothRotation = true;
	private float rotationDamping = 5.0f;

	private float height;
	private float xDistance;
	private float zDistance;

	private Vector3 wantedPosition;
	private Quaternion wantedRotation;

	private float distanceToSwitchAnimation = 1.0f;
	private float currentDistance;
	private float distanceToStop = 0.01f;
	
	public bool stopped;
	public bool walk;
	public bool otherRotationControl;

	
	private NBAnimationControl nbAnimationControl;
	private GameObject model;
	private NBGroupSystem nbGroupSystem;
	
	private void Start(){
		model = this.transform.FindChild("model").gameObject;
		goToFollow = this.gameObject.transform.FindChild("pivot").gameObject;
		
		if(this.gameObject.tag != "nanobotPreCacheTag"){
			// Re-parenting under "Pivots" means the pivot no longer moves with this object, so it
			// can lead while this object follows; precache objects keep it as a child.
			goToFollow.transform.parent = GameObject.Find("Pivots").transform;
		}
		
		nbAnimationControl = this.gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		nbGroupSystem = this.gameObject.GetComponent(typeof(NBGroupSystem)) as NBGroupSystem;
	}
	
	private void LateUpdate(){
		
		if(this.gameObject.tag == "nanobotPreCacheTag" || this.gameObject.tag == "nanobotAveriatedTag"){
			return;
		}
		
		
		//Basic follow configuration
		if(goToFollow == null) { return; };
		// The three offsets are never assigned here, so they stay 0 and the target is the pivot's
		// own position.
		wantedPosition = goToFollow.transform.TransformPoint(xDistance, height, zDistance);
		
		currentDistance = Vector3.Distance(this.gameObject.transform.position, goToFollow.transform.position);
		
		// Below 0.01 units the object holds still; from 1.0 up it counts as walking, so between
		// the two it moves but plays idle.
		if(currentDistance >= distanceToStop){
			transform.position = Vector3.Slerp (transform.position, wantedPosition, Time.deltaTime * damping);
			stopped = false;
		}
		else{
			stopped = true;
		}
		
		
		if(currentDistance >= distanceToSwitchAnimation){
			walk = true;
		}
		else{
			walk = false;
		}
		
		// Runs after this frame's move, so the damping picked here applies from the next frame.
		FixSmoothOnPivotAcomodate();
		
		//Rotation control
		if(smoothRotation == true && this.transform.position != goToFollow.transform.position && otherRotationControl == false){
			wantedRotation = Quaternion.LookRotation (goToFollow.transform.position - this.transform.position, this.transform.position - Vector3.zero);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		
		//Switch animation control
		if(walk == false && model.animation.IsPlaying("idle") == false && nbGroupSystem.pivotOnMove == false){
			// Returns before setting a flag while eat, fire, construct or fireskill plays, so
			// those are not interrupted.
			if(model.animation.IsPlaying("eat") == true || model.animation.IsPlaying("fire") == true || model.animation.IsPlaying("construct") == true || 
			model.animation.IsPlaying("fireskill") == true) { return; }
			nbAnimationControl.isIdle = true;			
		}
		else if(walk == true && model.animation.IsPlaying("walk") == false && nbGroupSystem.pivotOnMove == false){
			if(model.animation.IsPlaying("eat") == true || model.animation.IsPlaying("fire") == true || model.animation.IsPlaying("construct") == true || 
			model.animation.IsPlaying("fireskill") == true) { return; }
			nbAnimationControl.isWalk = true;
		}
		
	}
	
	private void FixSmoothOnPivotAcomodate(){
		if(nbGroupSystem.pivotOnMove == false){
			rotationDamping = 5.0f;
			damping = 2.0f;
		}
		else{
			rotationDamping = 1.0f;
			damping = 0.001f;
		}
	}
}
