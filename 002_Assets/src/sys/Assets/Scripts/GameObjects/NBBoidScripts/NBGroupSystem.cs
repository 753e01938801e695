/*
 * Keeps this nanobot's follow pivot, taken from NBSmoothMove.goToFollow, on the clicked side of a
 * surface and apart from other pivots. Another script fills mouseHit and mouseRay and sets
 * clicked. Update then builds a plane from the hit, notes whether the bot starts beyond it, stops
 * the earlier correction coroutines and starts one of the two. Every frame after the first click,
 * Update recomputes wrongSideOfPlane and distanceToPlane, which the corrections read to move the
 * pivot back near the hit point. FlockingNanobots runs throughout and pushes the pivot away from
 * the nearest other nanobot's pivot.
 */
using UnityEngine;
using System.Collections;

public class NBGroupSystem : MonoBehaviour
{

	public bool    clicked;
	bool           firstClick;

	public RaycastHit  mouseHit;
	public Ray         mouseRay;

	public bool onMovement;
	
	NBSmoothMove smoothMove;
	
	public GameObject boidNBPivot;
	
	public GameObject pivot;
	
	GameObject[] allNanobots;
	
	public float momentOnApair;
	
	Plane currentPlane;
	Vector3 currentOriginClick;
	Ray rayToOriginClick;
	
	public bool wrongSideOfPlane;
	public bool startOnWrongSideOfPlane;
	/// <summary>
	/// Written by Plane.Raycast; it is negative when the plane lies behind the ray.
	/// </summary>
	public float distanceToPlane = 0;
	
	float minDistanceTolerancePivot = 1.5f;
	
	float distanceToReFixPosition = 10;
	
	/// <summary>
	/// On its first pass, a newly started correction passes newCoroutine true and ignores these
	/// flags, then clears them. An older instance still running would see them set and exit.
	/// </summary>
	bool killOldCoroutine_1 = false;
	bool killOldCoroutine_2 = false;
	
	public bool pivotOnMove;
	
	bool coroutineInitialized = false;
	
	void Start()
	{
		
		smoothMove = gameObject.GetComponent (typeof(NBSmoothMove)) as NBSmoothMove;

		pivot = smoothMove.goToFollow;
		
		StartCoroutine("FlockingNanobots");
		
		momentOnApair = Time.time;
		
		pivotOnMove = false;
	}
	

	void Update()
	{
		if(clicked){
			currentPlane = GameObjectsUtils.GetPlaneFromMouseHit(mouseHit);
			
			currentOriginClick = mouseRay.origin;
			
			firstClick = true;
			
			rayToOriginClick = new Ray(transform.position, (currentOriginClick - transform.position).normalized);
	
			// True when the plane lies between the bot and the click ray's origin along the ray
			// toward that origin.
			startOnWrongSideOfPlane = currentPlane.Raycast(rayToOriginClick, out distanceToPlane);
			
			killOldCoroutine_1 = true;
			killOldCoroutine_2 = true;
			StopCoroutine("CorrectOnCrossPlane");
			StopCoroutine("CorrectOnCrossPlaneWrongSide");
			// An exception here, for example a hit object with no parent, swallows the click
			// without starting a correction.
			try{
			if(mouseHit.transform.gameObject != null){
				// The correction is skipped when the clicked object's parent has any of these tags
				// or layers.
				if(mouseHit.transform.parent.tag != "mitocondriaTag" && mouseHit.transform.parent.tag != "atpGroupTag" && mouseHit.transform.parent.tag != "glucosaGroupTag" && mouseHit.transform.parent.gameObject.layer != LayerMask.NameToLayer("Moleculas") && mouseHit.transform.parent.tag != "badGuyTag" && mouseHit.transform.parent.gameObject.layer != LayerMask.NameToLayer("CommandCenter")){
					if(!startOnWrongSideOfPlane){
						StartCoroutine("CorrectOnCrossPlane", true);
						
					}else{
						StartCoroutine("CorrectOnCrossPlaneWrongSide", true);
						}
				}
			}
			}catch{}
			
			// Cleared so the plane is captured once per click.
			clicked = false;
		}
		
		if(firstClick){
			rayToOriginClick = new Ray(transform.position, (currentOriginClick - transform.position).normalized);
			
			wrongSideOfPlane = currentPlane.Raycast(rayToOriginClick, out distanceToPlane);
		}
	}
	
	
	IEnumerator CorrectOnCrossPlane(bool newCoroutine){
		while(true){
			if(killOldCoroutine_1 && !newCoroutine){
				break;
			}
			
			// The pivot is moved only when it is within 10 units of the hit point, to the hit
			// point, 0.1 along the normal, plus a random unit offset.
			if(wrongSideOfPlane && !killOldCoroutine_1 && Vector3.Distance(pivot.transform.position, mouseHit.point) < distanceToReFixPosition){
				pivot.transform.position = mouseHit.point + mouseHit.normal*0.1f + Random.onUnitSphere;
			}
			
			newCoroutine = false;
			
			killOldCoroutine_1 = false;
			
			yield return 0;
		}
	}
	
	
	/// <summary>
	/// Variant for bots that start beyond the plane: crossPlane latches once distanceToPlane goes
	/// negative, and the pivot is moved only after that or under the second check below.
	/// </summary>
	IEnumerator CorrectOnCrossPlaneWrongSide(bool newCoroutine){
		bool crossPlane = false;
		
		Vector3 lastPositionNB = Vector3.zero;
		
		while(true){
			if(killOldCoroutine_2 && !newCoroutine){
				break;
			}
			
			if(distanceToPlane < 0){
				crossPlane = true;
			}
			
			if(wrongSideOfPlane && crossPlane && !killOldCoroutine_2 && Vector3.Distance(pivot.transform.position, mouseHit.point) < distanceToReFixPosition){
				pivot.transform.position = mouseHit.point + mouseHit.normal*0.1f + Random.onUnitSphere;
			}
			
			
			if(wrongSideOfPlane && transform.position == lastPositionNB && !killOldCoroutine_2 && Vector3.Distance(pivot.transform.position, mouseHit.point) < distanceToReFixPosition){
				pivot.transform.position = mouseHit.point + mouseHit.normal*0.1f + Random.onUnitSphere;
			}
			
			newCoroutine = false;
			
			killOldCoroutine_2 = false;
			
			yield return 0;
			
			lastPositionNB = transform.position;
		}
	}
	
	
	/// <summary>
	/// With at least two nanobots, each frame finds the other nanobot's pivot nearest this pivot;
	/// on equal distance the later one in the array wins. If it is within 1.5 units, the coroutine
	/// tries one random point 1 unit from this pivot per frame until a point lies beyond 1.5 from
	/// the neighbour. After a click, a point is only accepted if it is farther from the hit point
	/// than the current pivot. If the 100th try is too close, the pivot moves there anyway.
	/// </summary>
	IEnumerator FlockingNanobots (){
		pivotOnMove = true;
		
		float boidNBPivotDistance = Mathf.Infinity;
		bool canAcomodate = false;
		
		Vector3 pointToAcomodate = Vector3.zero;
		
		int fixCount = 0;
		
		while (true) {
			yield return 0;
			
			allNanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
			
			// With fewer than two nanobots nothing is adjusted and pivotOnMove keeps its value.
			if(allNanobots.Length >= 2){
				boidNBPivotDistance = Mathf.Infinity;
				canAcomodate = false;
				pointToAcomodate = Vector3.zero;
				fixCount = 0;
				
				
				for (int i = 0; i < allNanobots.Length; i++) {
					
					if(allNanobots[i] != gameObject){
						NBSmoothMove nbSmoothMoveLocal = allNanobots[i].GetComponent (typeof(NBSmoothMove)) as NBSmoothMove;
						
						if(Vector3.Distance(pivot.transform.position, nbSmoothMoveLocal.goToFollow.transform.position) <= boidNBPivotDistance){
							boidNBPivot = nbSmoothMoveLocal.goToFollow;
							boidNBPivotDistance = Vector3.Distance(pivot.transform.position, nbSmoothMoveLocal.goToFollow.transform.position);
						}
					}
				}
				
			if(boidNBPivotDistance <= minDistanceTolerancePivot && boidNBPivot != null){
				while(!canAcomodate){
					fixCount++;
					pointToAcomodate = pivot.transform.position + Random.onUnitSphere;
					
					if(Vector3.Distance(pointToAcomodate, boidNBPivot.transform.position) > minDistanceTolerancePivot && boidNBPivot != null){
						if(!firstClick){
							pivot.transform.position = pointToAcomodate;
							canAcomodate = true;
						}else if(firstClick && Vector3.Distance(mouseHit.point, pivot.transform.position) < Vector3.Distance(mouseHit.point, pointToAcomodate) && boidNBPivot != null){
							pivot.transform.position = pointToAcomodate;
							canAcomodate = true;
						}
						
					}else if(fixCount == 100 && boidNBPivot != null){
						pointToAcomodate = pivot.transform.position + Random.onUnitSphere;
						pivot.transform.position = pointToAcomodate;
						pivotOnMove = false;
						break;
					}
					
					yield return 0;
					}
			}
			
			pivotOnMove = false;
			}

		}
	}
}
