/*
 * While enabled, measures the distance to the object named "CommandCenter" each frame and disables
 * this component once it is within distanceToCommandCenter (25 units).
 */
using UnityEngine;

public class NBOnCommandCenter : MonoBehaviour {
	
	CCSetInit ccSetInit;
	
	public float distanceToCommandCenter = 25.0f;
	
	float currentDistance;
	
	
	void Start() {
		
		ccSetInit = GameObject.Find("CommandCenter").GetComponent(typeof(CCSetInit)) as CCSetInit;
		
	}
	
	
	void Update() {
		currentDistance = Vector3.Distance(gameObject.transform.position, ccSetInit.transform.position);
		
		if(currentDistance <=  distanceToCommandCenter){
			enabled = false;
		}
	}
}
