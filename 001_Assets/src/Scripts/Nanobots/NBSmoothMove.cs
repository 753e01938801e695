/*
 * Each LateUpdate pulls the nanobot toward its pivot (goToFollow), turns it to face it and sets
 * stopped and walk, which request idle or walk animations from NBAnimationControl. Start reparents
 * the pivot under "Pivots" unless the bot is tagged nanobotPreCacheTag, so it no longer moves with
 * the bot. While NBGroupSystem.pivotOnMove is true, following slows almost to a halt and animation
 * requests are skipped.
 */
using UnityEngine;

public class NBSmoothMove : MonoBehaviour {
	
	public GameObject goToFollow;
	private float damping = 2;
	private bool smoothRotation = true;
	private float rotationDamping = 5;
	
	private float height;
	private float xDistance;
	private float zDistance;
	private Vector3 wantedPosition;
	private Quaternion wantedRotation;
	private float distanceToSwitchAnimation = 1;
	private float distanceToStop = 0.01f;
	
	//Stop the nanobot between middle of the flockk
	public bool stopped;
	private float currentDistance;
	public bool walk;
	
	NBAnimationControl nbAnimationControl;
	private GameObject model;
	//To manipulate pivot
	NBGroupSystem nbGroupSystem;
    public bool otherRotationControl;
	
	// Use this for initialization
	void Start () {
		
		//Take the model
		model = transform.FindChild("model").gameObject;
		goToFollow = gameObject.transform.FindChild("pivot").gameObject;
		if(gameObject.tag != "nanobotPreCacheTag")
		{
			goToFollow.transform.parent = GameObject.Find("Pivots").transform;
		}
		//Get animation
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		
		//Get the group system
		nbGroupSystem = gameObject.GetComponent(typeof(NBGroupSystem)) as NBGroupSystem;
	}
	
	void LateUpdate () {
        if(gameObject.tag == "nanobotPreCacheTag" || gameObject.tag == "nanobotAveriatedTag")
        {
            return;
        }

        if (goToFollow == null)
        {
            return;
        }

            // The three offsets are never assigned in this class, so they stay 0 and the target is
            // the pivot's own position.
            wantedPosition = goToFollow.transform.TransformPoint(xDistance, height, zDistance);
        
        //Check distance
            currentDistance = Vector3.Distance(gameObject.transform.position, goToFollow.transform.position);
        
		//Only move if have distance	
		if(currentDistance >= distanceToStop)
		{
		// t = Time.deltaTime * damping: at 60 fps with damping 2, t is about 0.033, so each frame
		// closes roughly 3% of the remaining gap; with damping 0.001 it closes almost none.
		transform.position = Vector3.Slerp(transform.position, wantedPosition, Time.deltaTime * damping);
		stopped = false;
		}else
		{
		stopped = true;
		}


		
		
		//Animation control
		if(currentDistance >= distanceToSwitchAnimation)
		{
			walk = true;
			
		}else
		{
			walk = false;
		}
			//Fix animation if change boids
            FixSmoothOnPivotAcomodate();
		
		// Skipping when positions match avoids LookRotation on a zero vector; the up hint points
		// from the world origin to the bot, keeping it upright on a surface around the origin.
		if (smoothRotation && transform.position != goToFollow.transform.position && !otherRotationControl) {

			wantedRotation = Quaternion.LookRotation(goToFollow.transform.position - transform.position,transform.position - Vector3.zero);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
			
		}
		
		//Animation control
		if (!walk && !model.animation.IsPlaying("idle") && !nbGroupSystem.pivotOnMove)
		{
			//Check if is on a important animation
			if(model.animation.IsPlaying("eat") || model.animation.IsPlaying("fire") || model.animation.IsPlaying("construct") || model.animation.IsPlaying("fireskill"))
			{
				// Leaves eat, fire, construct or fireskill animations playing instead of replacing
				// them with idle or walk.
				return;
			}
			nbAnimationControl.isIdle = true;
		}else if(walk && !model.animation.IsPlaying("walk") && !nbGroupSystem.pivotOnMove)
		{
			//Check if is on a important animation
			if(model.animation.IsPlaying("eat") || model.animation.IsPlaying("fire") || model.animation.IsPlaying("construct") || model.animation.IsPlaying("fireskill"))
			{
				return;
			}
			nbAnimationControl.isWalk= true;
		}
		
	}
	
	//Fix boids follow when nanobot arrive the final
	void FixSmoothOnPivotAcomodate(){
		
		if(!nbGroupSystem.pivotOnMove)
		{
			rotationDamping = 5f;
			damping = 2f;
		}else{
			
			rotationDamping = 1f;
			damping = 0.001f;
		}
		
	}
}
