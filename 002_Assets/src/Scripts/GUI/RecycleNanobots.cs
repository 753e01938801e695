/*
 * When the public flag is set, casts once at the command center and, on a hit, passes the hit and
 * ray to MoveNanobots, then marks each selected nanobot for recycling; the flag resets after one
 * run.
 */
using UnityEngine;

public class RecycleNanobots : MonoBehaviour {

	public bool recycleNanobots;
	
	private void Start () {
		
	
	}
	
	private void Update () {
		if(recycleNanobots == true){
			Recycle_Nanobots();
			recycleNanobots = false;
		}
	}
	
	private void Recycle_Nanobots(){
		RaycastHit hitCommandCenter;
		GameObject go = GameObject.Find("CommandCenter");
		LayerMask cc = 1 << LayerMask.NameToLayer("CommandCenter");
		
		// Starts 10 units farther out on the line from the world origin through the command
		// center, aiming back over those 10 units: center (0,50,0) gives start (0,60,0) aiming
		// down.
		Vector3 ray = go.transform.position+(go.transform.position - Vector3.zero).normalized*10;
		
		float distance = Vector3.Distance(go.transform.position, ray);
		
		Ray rayc = new Ray(ray, (Vector3.zero - ray).normalized);

		if(Physics.Raycast(rayc, out hitCommandCenter, distance, cc)){
			MoveNanobots mv = this.gameObject.GetComponent(typeof(MoveNanobots)) as MoveNanobots;
			
			mv.SearchAndAirMoveNanobots(hitCommandCenter, rayc, true);
			
			ActiveRecyclePropertie();
		}
		
	}
	
	private void ActiveRecyclePropertie(){
		GameObject[] nbObjects = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		NBSelection nbs; NBRecycle nbr;
		foreach(GameObject get in nbObjects){
			nbs = get.GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nbs.nanoBotSelected == true){
				nbr = get.GetComponent(typeof(NBRecycle)) as NBRecycle;
				
				nbr.recycleNanobot = true;
			}
		}	
	}
}
