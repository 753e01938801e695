using UnityEngine;

public class NBRecycle : MonoBehaviour {

	//Recycle the nanobot in command center, incresing your point;
	
	public bool recycleNanobot;
	
	private int atpPointsRecycled;
	
	//Center of the command
	private GameObject commandCenter;
	//Propertie of command
	private CCProperties ccProperties;
	//Max distance to recycle
	float minDistanceToRecycle = 21;
	
	NBSmoothMove nbSmoothMove;
	
	
	// Use this for initialization
	void Start () {
		
		//Get the recycle ATP points of the nanobot
		atpPointsRecycled = (gameObject.GetComponent(typeof(NBProperties)) as NBProperties).recycleATPPoints;
		
		//Find command center position
		commandCenter = GameObject.Find("CommandCenter");

		ccProperties = commandCenter.GetComponent(typeof(CCProperties)) as CCProperties;
		
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
	}
	
	// Update is called once per frame
	void Update () {
		
		//Rules for the nanobot live recycle
		if(recycleNanobot)
		{
			// Recycling only happens within 21 units of the command center.
			if(Vector3.Distance(commandCenter.transform.position,this.transform.position) <= minDistanceToRecycle)
			{
				// The check comes before adding, so points can end above the max. For example, max
				// 100, current 95, recycle 10 gives 105.
				if(ccProperties.aTPCurrentPoints <= ccProperties.aTPMax)
				{
					ccProperties.aTPCurrentPoints += atpPointsRecycled;	
				}
				
				recycleNanobot = false;
				//Instiante splash screen and spawn(Command center)
				GameObject nbAppear = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
				nbAppear .transform.position = this.gameObject.transform.position;
				
				GameObject nbAppearOnCommand = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
				// Places the second effect 4 units along the command center's up axis.
				nbAppearOnCommand.transform.position = commandCenter.transform.position + (4f * commandCenter.transform.up);
				
				DestroyImmediate(this.gameObject);
				// The pivot was reparented under "Pivots" in NBSmoothMove.Start, so destroying the
				// nanobot does not remove it; it must be destroyed separately.
				DestroyImmediate(nbSmoothMove.goToFollow);
			}
		}
	}
	
}
