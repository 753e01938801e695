/*
 * Flies the nanobot toward finalPosition by raycasting against the Navigation layer and moving in
 * straight legs. Setting retrieved starts CheckRayFromNodes. That coroutine sets a direct leg to
 * the goal when nothing blocks the ray. Otherwise it looks up a BestAirPath in MasterLevel by init
 * and final node ids and, every 2 seconds, starts a leg toward the highest-index path point it can
 * see. Update moves along the current leg, and when the coroutine ends with a dynamicTarget set,
 * FollowTarget chases that target at a distance that DynamicTargetTypeRangeToFollow keeps updated.
 */
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;

public class NBAirMove : MonoBehaviour {

	public GameObject nanobotRelated;
	public BestAirPath bestAirPath;
	public AirNode initNode;
	public AirNode finalNode;
	private Vector3 initPosition;
	public Vector3 finalPosition;
	private Vector3 direction;

	private float maxDistance;

	private bool changeObjetive;

	public bool stopCheckRay;
	public bool retrieved;
	public bool canMove;
	public bool follow;
	private NBProperties nbProperties;
	private float originalTime;
	private float time;
	private float veloc;

	private LayerMask layerMask;
	public GameObject dynamicTarget;

	private float followAcel = 3;
	private float currentDistanceFollow = 7;

	// Use this for initialization
	void Start () {
		nbProperties = nanobotRelated.GetComponent(typeof(NBProperties)) as NBProperties;
		// Mask holding only the Navigation layer bit, used when looking up the starting air node.
		layerMask = 1 << LayerMask.NameToLayer("Navigation");
		StartCoroutine(DynamicTargetTypeRangeToFollow());
	}
	
	// Update is called once per frame
	void Update () {
		// retrieved is a one-shot trigger; stopCheckRay is cleared first so the new coroutine's
		// loop can run at all.
		if(retrieved){
			stopCheckRay = false;

			initNode = GameObjectsUtilsOnGame.RetrieveAirNode(transform.position,layerMask);
			StartCoroutine(CheckRayFromNodes());
			retrieved = false;
		}
		if(canMove){
			Move();
		}
		if(follow){
			FollowTarget();
		}
	}

	void Move(){
		// A leg ends once the bot is more than maxDistance from where it started, or as soon as
		// follow mode begins.
		if (Vector3.Distance (initPosition, transform.position) <= maxDistance && !follow) {
			// Each frame moves by the whole leg offset times deltaTime/veloc, so a 10-unit leg
			// with veloc 5 advances 2 units per second.
			transform.Translate (direction*Time.deltaTime/veloc);
		} else {
			canMove = false;
		}
	}

	void FollowTarget(){
		try{
			// The step is proportional to the remaining gap, so the chase slows as it closes;
			// dividing veloc by followAcel (3) makes it three times faster than a leg of the same
			// length.
			if (Vector3.Distance (transform.position, dynamicTarget.transform.position) >= currentDistanceFollow && follow) {
				transform.Translate ((dynamicTarget.transform.position - transform.position)*Time.deltaTime/(veloc/followAcel));
			} 
		
			// Measures from nanobotRelated rather than this transform and releases the target
			// within currentDistanceFollow plus 2.
			if (Vector3.Distance (nanobotRelated.transform.position, dynamicTarget.transform.position) < (currentDistanceFollow + 2) && follow) {
				dynamicTarget = null;
				follow = false;
			}
		}catch{
			dynamicTarget = null;
			follow = false;
		}
	}

	IEnumerator CheckRayFromNodes(){

		bool breakCoroutine = false;

		LayerMask layerMask = 1 << LayerMask.NameToLayer("Navigation");

		int pathId = -1;

		bool pathRetrieved = false;

		while(!breakCoroutine && !stopCheckRay){
			// The ray stops 1 unit short of the goal, clamped to 1: a goal 0.5 away gives -0.5,
			// then 1.
			float distance = Vector3.Distance(transform.position,finalPosition) - 1;

			if(distance <= 0){
				distance = 1;
			}
			RaycastHit hit;
			Vector3 point;

			if(!Physics.Raycast(transform.position,(finalPosition - transform.position).normalized,out hit,distance,layerMask)){
				breakCoroutine = true;
				initPosition = transform.position;

				direction = finalPosition - initPosition;

				veloc = GameObjectsUtils.TimeFrom2VectorsAndVeloc(initPosition,finalPosition,nbProperties.veloc);

				maxDistance = Vector3.Distance(initPosition,finalPosition);

				canMove = false;

				canMove = true;
			}else{
				// The path is fetched once per run, retrying each frame until MasterLevel holds an
				// entry with pathIds.
				if(!pathRetrieved){
					canMove = false;
					bestAirPath = RetrieveBestAirPath();
					while(bestAirPath.pathIds == null) {
						bestAirPath = RetrieveBestAirPath();
						yield return 0;
					}
					pathRetrieved = true;
				}
				try{
					// Scanning from the last index down picks the highest-index visible point.
					for(int j=bestAirPath.pathPoints.Length-1; j>=0; j--){
						point = bestAirPath.pathPoints[j];

						distance = Vector3.Distance(transform.position,point) - 1;

						if(distance <= 0){
							distance = 1;
						}

						if(!Physics.Raycast(transform.position,(point - transform.position).normalized,out hit,distance,layerMask)){

							// pathId keeps the point already targeted, so seeing it again on the
							// next pass does not restart its leg from the current position.
							if(pathId != bestAirPath.pathIds[j] && !stopCheckRay){
								initPosition = transform.position;
			
								direction = bestAirPath.pathPoints[j] - initPosition;
			
								veloc = GameObjectsUtils.TimeFrom2VectorsAndVeloc(initPosition,bestAirPath.pathPoints[j],nbProperties.veloc);
			
								maxDistance = Vector3.Distance(initPosition, bestAirPath.pathPoints[j]);
							
								canMove = true;
							}
			
							pathId = bestAirPath.pathIds[j];
			
							break;
						}
					}
				}catch{
				}
				yield return new WaitForSeconds(2F);
			}
		}

		// Reset so a later trigger runs cleanly; a pending target then takes over through follow
		// mode.
		stopCheckRay = false;
		if(dynamicTarget != null){
			follow = true;
		}
	}

	/// <summary>
	/// Returns a freshly constructed BestAirPath when no entry matches both node ids.
	/// </summary>
	BestAirPath RetrieveBestAirPath(){

		BestAirPath bestAirPath = new BestAirPath();

		MasterLevel masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;

		foreach (BestAirPath path in masterLevel.bestAirPaths) {
			if(path.idInit == initNode.id && path.idFinal == finalNode.id){
				bestAirPath = path;
				break;
			}
		}

		return bestAirPath;
	}


	/// <summary>
	/// Family 1 bad guys are followed at 4 units and family 2 at 7; any other family keeps the
	/// previous distance.
	/// </summary>
	IEnumerator DynamicTargetTypeRangeToFollow(){
		while(true){
			if(dynamicTarget != null){
				if(dynamicTarget.tag == "badGuyTag"){
					BGProperties bot = dynamicTarget.GetComponent(typeof(BGProperties)) as BGProperties;
					if(bot != null){
						if(bot.familyIndex == 1){
							currentDistanceFollow = 4;
						}
						if(bot.familyIndex == 2){
							currentDistanceFollow = 7;
						}
					}
				}
				yield return new WaitForSeconds(1f);
			}
			// Without a target this polls every frame; with one, it waits an extra second per
			// check.
			yield return 0;
		}
	}

}
