using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps this nanobot's pivot from sitting on top of another nanobot's pivot. The pivot is the same
/// object NBSmoothMove follows, so moving it moves the target the nanobot eases toward.
/// </summary>
public class NBGroupSystem : MonoBehaviour {

	public bool clicked;					//Is true when the player click left
	private bool firstClick;				//Check if was the first click
	public RaycastHit mouseHit;	//Store the click position (a empty space without character)
	public Ray mouseRay;				//Store the mous ray

	public bool onMovement;					//Check on nanobot are on moving
	
	//Store all the nanobots existents on the game
	private NBSmoothMove nbSmoothMove;
	public GameObject pivot; //pivot centrered on nanobot and make a follow a slot
	private GameObject[] allNanobots;
	
	//Check the moment of the pair to maintain formation
	public float momentOnApair;
	public GameObject boidNBPivot;

	//Ray used for transform mouse clicks on plane points
	private Plane currentPlane;
	private Vector3 currentOriginClick;
	private Ray rayToOriginClick;
	
	//Kill coroutines and fix the bug of click on the oposite side of the plane
	private float minDistanceTolerancePivot = 1.5f;
	private float distanceToReFixPosition = 10f;
	public bool wrongSideOfPlane;
	public bool startOnWrongSideOfPlane;
	public float distanceToPlane;
	private bool killOldCoroutine_1;
	private bool killOldCoroutine_2;
    public bool pivotOnMove;
	
	// Use this for initialization
	void Start () {
		
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		pivot = nbSmoothMove.goToFollow;
		
		//Start the system of groups for the nanobots
		StartCoroutine(FlockingNanobots());
		
		//Initiate momento on apair
		momentOnApair = Time.time;
        pivotOnMove = false;
		
	}

	bool coroutineInitialized = false;
	/// <summary>
	/// A run started with newCoroutine false stops as soon as it sees killOldCoroutine_1. The run
	/// started with newCoroutine true skips that check once and then clears the flag, so it
	/// survives.
	/// </summary>
	IEnumerator CorrectOnCrossPlane(bool newCoroutine){
		//Wait for boids take the group
		while(true)
		{
		
		if(killOldCoroutine_1 && newCoroutine == false)
		{
			yield break;
		}
		
		if(wrongSideOfPlane && !killOldCoroutine_1 && Vector3.Distance(pivot.transform.position,mouseHit.point) < distanceToReFixPosition)
		{
			//Reset all 
			pivot.transform.position = mouseHit.point + mouseHit.normal * 0.1f + Random.onUnitSphere;
		}
		
		newCoroutine = false;
		killOldCoroutine_1 = false;
		yield return 0;
		}
	}
	
	IEnumerator CorrectOnCrossPlaneWrongSide(bool newCoroutine){
		
		//Wait for boids take the group
		Vector3 currentTransform = Vector3.zero;
		bool planeFailCondition = false;
		
		while(true)
		{
		
		if(killOldCoroutine_2 && newCoroutine == false)
		{
			yield break;
		}
		
		//If z the same side of Y, pivot is at wrong side
		if(distanceToPlane < 0)
		{
			// Latches: once distanceToPlane has been negative, this stays true for the life of
			// this run.
			planeFailCondition = true;
		}
		
		if(wrongSideOfPlane && planeFailCondition && !killOldCoroutine_2 && Vector3.Distance(pivot.transform.position,mouseHit.point) < distanceToReFixPosition)
		{
			//Reset all 
			pivot.transform.position = mouseHit.point + mouseHit.normal * 0.1f + Random.onUnitSphere;
		}
		
		// currentTransform is last frame's position (zero before the first frame), so this fires
		// when the nanobot did not move since the previous frame.
		if(wrongSideOfPlane && this.transform.position == currentTransform && !killOldCoroutine_2 && Vector3.Distance(pivot.transform.position,mouseHit.point) < distanceToReFixPosition)
		{
			//Reset all 
			pivot.transform.position = mouseHit.point + mouseHit.normal * 0.1f + Random.onUnitSphere;
		}
		newCoroutine = false;
		killOldCoroutine_2 = false;
		yield return 0;
		currentTransform = this.transform.position;
		}
	}

	IEnumerator FlockingNanobots()
	{
        // NBSmoothMove reads pivotOnMove: while true it cuts damping to 0.001 and skips idle/walk
        // switches. It goes back to false at the end of every pass.
        pivotOnMove = true;

		while(true){
		
			yield return 0;

			//Access Nanobost with Tag nanobotTag
			allNanobots = GameObject.FindGameObjectsWithTag("nanobotTag");		
			
			//Check if have more than one nanobot on the level
			if (allNanobots.Length < 2)
			{
				// With fewer than two tagged nanobots there is nothing to keep apart, so wait
				// another frame.
				continue;
			}
			
			
			
			//Reset all components

			
			//Find the boid near to pivoit, no matter if locked
			float dist = Mathf.Infinity;
			bool controlPoint = false;
			Vector3 randPoint = Vector3.zero;
			int controlName = 0;
			
			for (int i = 0; i < allNanobots.Length; i++) {
				//Skip nanobot if is itself
				if(allNanobots[i] == this.gameObject)
				{
					continue;
				}
				
				//Get the nanobot
				NBSmoothMove nbMoveAux =  allNanobots[i].GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
						
						//If pivot is free (that mean a nanobot is nearest to controll)				
				if(Vector3.Distance(pivot.transform.position,nbMoveAux.goToFollow.transform.position) <= dist){
					boidNBPivot = nbMoveAux.goToFollow;
					dist = Vector3.Distance(pivot.transform.position,nbMoveAux.goToFollow.transform.position);
					
				}
			}


			//Only continue if have a boidPivot and this boid is less(near) the MinimumTolerance
			if(dist <= minDistanceTolerancePivot && boidNBPivot != null)
			{
				//Start random points and find the closes;
				while(!controlPoint)
				{
					controlName += 1;
					randPoint = pivot.transform.position + Random.onUnitSphere;
					
					if(Vector3.Distance(randPoint,boidNBPivot.transform.position) > minDistanceTolerancePivot && boidNBPivot != null){
						
						// Before the first click any clear point is accepted. After it, a point is
						// taken only if it lies farther from mouseHit.point than the current
						// pivot.
						if(!firstClick){
							pivot.transform.position = randPoint;
							controlPoint = true;
						}else{
						//Only a pivot nearest than before, will be control
							if(Vector3.Distance(mouseHit.point,pivot.transform.position) < Vector3.Distance(mouseHit.point,randPoint) && boidNBPivot != null){
							pivot.transform.position = randPoint;
							controlPoint = true;
							}
						}
						
					}else if(controlName == 100 && boidNBPivot != null){
						randPoint = pivot.transform.position + Random.onUnitSphere;
						pivot.transform.position = randPoint;
                        pivotOnMove = false;
						break;
					}
					// One attempt per frame, so the search is spread over frames.
					yield return 0;
				}
			}
        pivotOnMove = false;
		}

	}
}
