/*
 * Once recycleNanobot is set, waits until the bot is within 21 units of "CommandCenter", then
 * refunds its recycleATPPoints, spawns particles at the bot and above the center, and destroys the
 * bot and its follow pivot.
 */
using UnityEngine;

public class NBRecycle : MonoBehaviour {
	
	int atpPointsRecycled;
	
	GameObject commandCenter;
	
	CCProperties ccProperties;
	
	float minDistanceToRecycle = 21.0f;
	
	NBSmoothMove nbSmoothMove;
	
	public bool recycleNanobot;
	

	void Start () {
		atpPointsRecycled = (gameObject.GetComponent(typeof(NBProperties)) as NBProperties).recycleATPPoints;
		
		commandCenter = GameObject.Find("CommandCenter");
		
		ccProperties = commandCenter.GetComponent(typeof(CCProperties)) as CCProperties;
		
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
	}
	
	void Update () {
		if(recycleNanobot){
			if(Vector3.Distance(commandCenter.transform.position, transform.position) <= minDistanceToRecycle){
				// The check is made before adding, so the total can pass the maximum: max 100,
				// current 95, refund 20 gives 115.
				if(ccProperties.aTPCurrentPoints <= ccProperties.aTPMax){
					ccProperties.aTPCurrentPoints = ccProperties.aTPCurrentPoints + atpPointsRecycled;
				}
				
				// Cleared so the refund happens once.
				recycleNanobot = false;
				
				GameObject recycle_particles = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
				recycle_particles.transform.position = gameObject.transform.position;
				
				GameObject appear_particles = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
				// Four units along the command center's up axis.
				appear_particles.transform.position = commandCenter.transform.position + commandCenter.transform.up*4;
				
				DestroyImmediate(gameObject);
				
				// Also removes the follow target that NBSmoothMove held, using the reference
				// cached in Start.
				DestroyImmediate(nbSmoothMove.goToFollow);
			}
		}
	}
}
