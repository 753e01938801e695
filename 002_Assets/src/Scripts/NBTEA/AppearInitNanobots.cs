/*
 * Spawns the starting group of nanobots for one family around the command centre, in the first
 * frame in which makeNanobots is set and ccSetInit reports onMyPosition. It reads spawn and
 * opposite points from named children of commandcenter_points and finds the template tagged
 * nanobotPreCacheTag whose family matches familyIndex. It clones that template initQuantity times.
 * Each clone gets a random position at least as far from the command centre as its spawn point and
 * faces along the spawn-to-opposite line. It is then retagged, parented under its Nanobots_ group,
 * moved to the Nanobots layer, and given a 3D arrow when withArrow is set.
 */
using UnityEngine;

public class AppearInitNanobots : MonoBehaviour {
	
	public int familyIndex;
	public int initQuantity;
	public bool withArrow;
	
	private GameObject[] nanobotsGOArray;
	private GameObject commandCenter;
	private CCSetInit ccSetInit;
	private GameObject commandcenter_points;
	private Vector3 spawnPosition_nb1, spawnPosition_nb2, spawnPosition_nb3;
	private Vector3 opositePoint_nb1, opositePoint_nb2, opositePoint_nb3;
	
	public bool makeNanobots;
	
	// Use this for initialization
	void Start () {
		commandCenter = GameObject.Find("CommandCenter");
		ccSetInit = commandCenter.GetComponent(typeof(CCSetInit)) as CCSetInit;
		commandcenter_points = commandCenter.transform.FindChild("commandcenter_points").gameObject;
	}
	
	void InitCCPositions(){
		
		// Families 1 and 2 use cc_point04 and cc_point02 as swapped spawn and opposite points;
		// family 3 spawns at cc_point03 and faces away from cc_point01.
		spawnPosition_nb1 = commandcenter_points.transform.FindChild("cc_point04").position;
		opositePoint_nb1 = commandcenter_points.transform.FindChild("cc_point02").position;
		
		spawnPosition_nb2 = commandcenter_points.transform.FindChild("cc_point02").position;
		opositePoint_nb2 = commandcenter_points.transform.FindChild("cc_point04").position;
		
		spawnPosition_nb3 = commandcenter_points.transform.FindChild("cc_point03").position;
		opositePoint_nb3 = commandcenter_points.transform.FindChild("cc_point01").position;
		
	}
	
	// Update is called once per frame
	void Update () {
		// The points are read only once the command centre is in position, and clearing
		// makeNanobots limits spawning to one batch per request.
		if(makeNanobots && ccSetInit.onMyPosition){
			InitCCPositions();
			Appear ();
			makeNanobots = false;
		}
	}
	
	void Appear(){	
		
		nanobotsGOArray = GameObject.FindGameObjectsWithTag("nanobotPreCacheTag");
		NBProperties nbProperties;
		
		for(int i = 0 ; i < nanobotsGOArray.Length ; i++)
		{
			nbProperties = nanobotsGOArray[i].GetComponent(typeof(NBProperties)) as NBProperties;
			// Only the first matching template is used; if none matches, nothing spawns.
			if (nbProperties.nanofamilyIndex == familyIndex){
				GroupAppear(nanobotsGOArray[i], initQuantity);
				break;
			}
		}
			
	}
	
	void GroupAppear(GameObject nanobot, int quantity){
		
		GameObject nanobotClone; 
		float distNanobotCommand = 0;
		float worldRadius = 0;
		
		Vector3 positionClone = new Vector3();
		Quaternion rotationClone = new Quaternion();
		
		NBProperties nbProperties = nanobot.GetComponent(typeof(NBProperties)) as NBProperties;
		Vector3 spawnPosition = new Vector3();
		Vector3 oposite = new Vector3();
		Vector3 intoVector = new Vector3();
		
		// If the family is outside 1 to 3 on the first pass, the three points keep their zero
		// defaults.
		for(int i = 0; i < quantity; i++){
			
			// my family
			if(nbProperties.nanofamilyIndex == 1){
				spawnPosition = spawnPosition_nb1;
				oposite = opositePoint_nb1;
				intoVector = spawnPosition_nb3;
			}
			else if(nbProperties.nanofamilyIndex == 2){
				spawnPosition = spawnPosition_nb2;
				oposite = opositePoint_nb2;
				intoVector = spawnPosition_nb3;
			}
			else if(nbProperties.nanofamilyIndex == 3){
				spawnPosition = spawnPosition_nb3;
				oposite = opositePoint_nb3;
				intoVector = spawnPosition_nb1;
			}
			
            worldRadius = 0;
			distNanobotCommand = 0;
			
			distNanobotCommand = (Vector3.Distance(commandCenter.transform.position, spawnPosition ));
			
			// Resamples until the candidate is no closer to the command centre than the spawn
			// point; e.g. if the spawn point is 10 units away, a sample 9.5 units away is rejected
			// and another one is drawn.
			while(worldRadius < distNanobotCommand){

				// next random point
				positionClone = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition, oposite, intoVector,3f /*quadrantError*/);
				
                worldRadius = (commandCenter.transform.position - positionClone).magnitude;
				
			}
			
			// after that position, check de magnitude[ if the distance [ nb - cc ] is bigger than 
			// distance of CC and EndPoint( spawnPosition( was is title position ) ), then instantiate			
			
			rotationClone = Quaternion.LookRotation(spawnPosition - oposite, (commandCenter.transform.position - Vector3.zero).normalized);
							
			nanobotClone = Instantiate( nanobot, positionClone, rotationClone)as GameObject;
			// From here on, nbProperties refers to the clone's component, and the next pass picks
			// its points from the clone's family.
			nbProperties = nanobotClone.GetComponent(typeof(NBProperties)) as NBProperties;

			SetParentsAndName(nanobotClone, nbProperties.nanofamilyIndex);
			nanobotClone.tag = "nanobotTag";
			
			// Set nanobot to right layer.
			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"), nanobotClone);
		}
		
	}
	
	void SetParentsAndName(GameObject localNanobot, int localFamily){
		
		switch (localFamily)
		{
		case 1:
			GameObject nanobots =  GameObject.Find( "Nanobots_1");
			// The suffix counts the group's children before this clone is parented, so the first
			// clone gets _1. A family outside 1 to 3 leaves the name and parent unchanged.
			int quantity = nanobots.transform.childCount + 1;
			localNanobot.name = "Nanobot_1(Clone)_" + quantity;
			localNanobot.transform.parent = nanobots.transform;
			break;
		case 2:
			nanobots =  GameObject.Find( "Nanobots_2");
			quantity = nanobots.transform.childCount + 1;
			localNanobot.name = "Nanobot_2(Clone)_" + quantity;
			localNanobot.transform.parent = nanobots.transform;
			break;
		case 3:
			nanobots =  GameObject.Find( "Nanobots_3");
			quantity = nanobots.transform.childCount + 1;
			localNanobot.name = "Nanobot_3(Clone)_" + quantity;
			localNanobot.transform.parent = nanobots.transform;
			break;

		}
		if(withArrow){
			SetHelper3D(localNanobot);
		}
		
	}
	
	/// <summary>
	/// Copies the scene's GUIHArrowDown object at the nanobot's pose, parents the copy to the
	/// nanobot so it follows it, and enables the copy's ArrowGUIH.
	/// </summary>
	void SetHelper(GameObject cloneNanobot){
		
		GameObject helperAux = GameObject.Find("GUIHArrowDown");
		GameObject helperClone;
		
		ArrowGUIH arrowGUIH;
		
		helperClone = Instantiate(helperAux, cloneNanobot.transform.position, cloneNanobot.transform.rotation) as GameObject;
		helperClone.name = "GUIHArrowDown(Clone)";
		helperClone.tag = "arrowDownTag";
		helperClone.transform.parent = cloneNanobot.transform;

		arrowGUIH = helperClone.GetComponent(typeof(ArrowGUIH)) as ArrowGUIH;
		arrowGUIH.enabled = true;
		
	}
	
	/// <summary>
	/// Copies the scene's GUIHArrow3D object at the nanobot's pose, parents the copy to the nanobot
	/// so it moves with it, and enables the Arrow3DGUIH on the copy.
	/// </summary>
	void SetHelper3D(GameObject cloneNanobot){
		
		GameObject helperAux = GameObject.Find("GUIHArrow3D");
		GameObject helperClone;
		
		Arrow3DGUIH arrowGUIH;
		
		helperClone = Instantiate(helperAux, cloneNanobot.transform.position, cloneNanobot.transform.rotation) as GameObject;
		helperClone.name = "GUIHArrow3D(Clone)";
		helperClone.tag = "arrow3DTag";
		helperClone.transform.parent = cloneNanobot.transform;

		arrowGUIH = helperClone.GetComponent(typeof(Arrow3DGUIH)) as Arrow3DGUIH;
		arrowGUIH.enabled = true;
		
	}
}
