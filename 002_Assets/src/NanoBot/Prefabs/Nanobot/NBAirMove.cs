/*
 * Flies this object toward finalPosition, either in a straight line or through the points of a
 * precomputed air path, and can then chase a dynamic target. Setting retrieved makes Update find
 * the nearest AirNode and start CheckRayFromNodes, which raycasts against the Navigation layer
 * every two seconds: a clear line to the goal starts a direct move, otherwise it looks up the
 * BestAirPath for initNode and finalNode in MasterLevel and heads for a visible path point. Move
 * consumes the stored direction until maxDistance is covered. When the search ends with
 * dynamicTarget set, FollowTarget closes in to a gap chosen from the target's family.
 */
using UnityEngine;
using System.Collections;

public class NBAirMove : MonoBehaviour {
	/// <summary>
	/// Supplies the speed through its NBProperties, and its position decides when following ends;
	/// the object that gets translated is this one.
	/// </summary>
	public GameObject nanobotRelated;
	public BestAirPath bestAirPath;
	public AirNode initNode;
	public AirNode finalNode;
	
	private Vector3 initPosition;
	/// <summary>
	/// Written by callers before they set retrieved; CheckRayFromNodes tests line of sight against
	/// it.
	/// </summary>
	public Vector3 finalPosition;
	
	private Vector3 direction;
	
	private float maxDistance;

	private bool changeObjetive;
	
	//auxiliares para la busqueda del target por los raycast
	public bool stopCheckRay;
	
	/// <summary>
	/// One-shot request flag: Update consumes it, starts a new search and clears it.
	/// </summary>
	public bool retrieved;
	public bool canMove;
	public bool follow;
	
	private NBProperties nbProperties;
	/// <summary>
	/// Divides veloc in FollowTarget, so following moves three times as fast as the same veloc
	/// would in Move.
	/// </summary>
	private float followAcel = 3;
	/// <summary>
	/// Gap kept from dynamicTarget; it starts at 7 and DynamicTargetTypeRangeToFollow may change it
	/// to 4 or 7.
	/// </summary>
	private float currentDistanceFollow = 7;
	
	
	//Basicos
	private float originalTime;
	private float time;
	/// <summary>
	/// Divisor from GameObjectsUtils.TimeFrom2VectorsAndVeloc; each frame moves
	/// direction*deltaTime/veloc, so a larger value means slower travel.
	/// </summary>
	private float veloc;
	
	//Layer
	private LayerMask layerMask;
	
	public GameObject dynamicTarget;
	
	// Use this for initialization
	void Start () {
		nbProperties = nanobotRelated.GetComponent(typeof(NBProperties)) as NBProperties;
		
		
		// NameToLayer gives a layer index and the shift turns it into a single mask bit.
		layerMask = (1 << LayerMask.NameToLayer("Navigation"));
		
		StartCoroutine(DynamicTargetTypeRangeToFollow());
	}
	
	// Update is called once per frame
	void Update () {
		
		// Cada que se le pase un determinado mapa nuevo
		if (retrieved)
		{
			stopCheckRay = false;
			
			//La posicion actual para checar los raycast
			initNode = GameObjectsUtilsOnGame.RetrieveAirNode(transform.position,layerMask);
			StartCoroutine(CheckRayFromNodes());
			
			retrieved = false;
		}
		
		if (canMove)
		{
			Move();
		}
		
		if (follow)
		{
			FollowTarget();
		}
		
	}
	
	private void Move()
	{
		
		// Stops once the object is farther than maxDistance from where this leg began, or as soon
		// as following starts; the last step can pass the goal by up to one frame's movement.
		if (Vector3.Distance(initPosition,transform.position) <= maxDistance && !follow)
		{
			// World space, so the direction is not turned by the object's own rotation.
			transform.Translate(direction*Time.deltaTime/(veloc), Space.World);
		}
		else{
			canMove = false;
		}
		
	}
	
	private void FollowTarget()
	{
		try{
			// Step size grows with the gap: with a gap of 10, veloc 2 and followAcel 3, the frame
			// moves 10*deltaTime/(2/3) = 15*deltaTime toward the target.
			if (Vector3.Distance(transform.position,dynamicTarget.transform.position) >= currentDistanceFollow && follow)
			{
				transform.Translate((dynamicTarget.transform.position-transform.position)*Time.deltaTime/((veloc)/followAcel), Space.World);
			}
			// Arrival is judged from nanobotRelated's position, not this object's, using a margin
			// of two: with the default gap 7, following ends inside 9 units.
			if (Vector3.Distance(nanobotRelated.transform.position,dynamicTarget.transform.position) < currentDistanceFollow+2 && follow)
			{
				dynamicTarget = null;
				follow = false;
			}
		}
		catch{
			dynamicTarget = null;
			follow = false;
		}
	}
	
	
	//Basic information for the calc
	IEnumerator CheckRayFromNodes()
	{
		bool finalPositionIsVisible = false;
		//Aux para enviarlo por parametro por algun motivo
		LayerMask localLayerMask = (1 << LayerMask.NameToLayer("Navigation"));
		
		int lastId = -1;
		
		bool bestPathRetrieved = false;
		
		//Mientras se venga el target lo buscara
        while (!finalPositionIsVisible && !stopCheckRay)
        {
			// The ray stops one unit short of the goal, with a floor of 1: a goal 5.5 units away
			// casts 4.5, and one 0.5 away casts 1.
			float currentDistance = Vector3.Distance(transform.position,finalPosition)-1;
			if (currentDistance <= 0){
				currentDistance = 1;
			}
			
			RaycastHit hit = new RaycastHit();
			
			// No Navigation hit means a clear line, so the move goes straight to the goal and the
			// search ends.
			if(!Physics.Raycast(transform.position, (finalPosition-transform.position).normalized,out hit, currentDistance, localLayerMask))
			{
				//Final target founded
				finalPositionIsVisible = true;
				
				initPosition = transform.position;
				
				direction = finalPosition-initPosition;
				
				veloc = GameObjectsUtils.TimeFrom2VectorsAndVeloc(initPosition,finalPosition,nbProperties.veloc);
				
				maxDistance = Vector3.Distance(initPosition,finalPosition);
				
				canMove = false;
				
				canMove = true;
				
				break;
			}
			
			
			//Call Pathfinding to calc a new 
			//If the best path no retrieved
			if (!bestPathRetrieved)
			{
				canMove = false;
				
				bestAirPath = RetrieveBestAirPath();
				
				while (bestAirPath.pathIds == null)
				{
					bestAirPath = RetrieveBestAirPath();
					yield return 0;
				}
				
				bestPathRetrieved = true;
			}
			
			
			
			try // tira cago
			{
				
				//Length-1 to search from the near point
				for (int i=bestAirPath.pathPoints.Length-1; i >= 0; i--)
				{
					Vector3 nodePosition = bestAirPath.pathPoints[i];
					
					currentDistance = Vector3.Distance(transform.position,nodePosition)-1;
					if (currentDistance <= 0)
					{
						currentDistance = 1;
					}
					
					if(!Physics.Raycast(transform.position, (nodePosition-transform.position).normalized,out hit, currentDistance, localLayerMask))
					{
						//The posibles has changed
						if (lastId != bestAirPath.pathIds[i] && !stopCheckRay)
						{
							//Final target founded
							initPosition = transform.position;
							
							direction = bestAirPath.pathPoints[i]-initPosition;
							
							veloc = GameObjectsUtils.TimeFrom2VectorsAndVeloc(initPosition,bestAirPath.pathPoints[i],nbProperties.veloc);
							
							maxDistance = Vector3.Distance(initPosition,bestAirPath.pathPoints[i]);
							
							canMove = true;
							
						}
						
						//Para validar que no venga la misma
						lastId = bestAirPath.pathIds[i];
						break;
					}
				}	
			}
			catch
			{
			}
			
			// The whole check repeats every two seconds until the goal is visible or stopCheckRay
			// is set.
			yield return new WaitForSeconds(2.0f);
		
		}
		stopCheckRay = false;
		
		//Always you have a dynamicTarget, the following was activated
		if (dynamicTarget != null)
		{
			follow = true;
		}
		
	}
	//Search the BestAirPath
	BestAirPath RetrieveBestAirPath()
	{
		// Returned unchanged when MasterLevel has no entry for this pair of node ids.
		BestAirPath bestAirPathCalc = new BestAirPath();
		
        // MasterLevelGO is looked up by name on every call.
        MasterLevel masterLevelParameter = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		
		foreach (BestAirPath calcPath in masterLevelParameter.bestAirPaths)
		{
			if (calcPath.idInit == initNode.id && calcPath.idFinal == finalNode.id)
			{
				bestAirPathCalc = calcPath;
				break;
			}
		}
		
		return bestAirPathCalc;
		
	}
	
	IEnumerator DynamicTargetTypeRangeToFollow()
	{
		// Runs for the object's lifetime: with a target it rechecks once a second, without one
		// every frame. Family 1 gives a gap of 4 and family 2 a gap of 7; any other family keeps
		// the previous value.
		while (true)
		{
			if (dynamicTarget != null)
			{
				if (dynamicTarget.tag == "badGuyTag")
				{
					BGProperties bgProperties = dynamicTarget.GetComponent(typeof(BGProperties)) as BGProperties;
					
					if (bgProperties != null)
					{
						if (bgProperties.familyIndex == 1)
						{
							currentDistanceFollow = 4;
						}
						if (bgProperties.familyIndex == 2)
						{
							currentDistanceFollow = 7;
						}
					}
				}
				
				yield return new WaitForSeconds(1.0f);
			}
			
			yield return 0;
		}
	}
}
