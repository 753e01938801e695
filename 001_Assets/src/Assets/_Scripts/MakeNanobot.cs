/*
 * Builds nanobots from a command center when createNanobot is set and the cooldown allows it.
 * Update first checks the combined child count of three nanobot container objects against
 * MasterGame.NANOBOTS_LIMITS. It then picks a template object by family, and MakeTheNanobot clones
 * it once the command center's ATP points cover its cost. The clone is placed near one of three
 * child points of this object, turned to face away from the opposite point, and parented under its
 * family's container. Start must run first because it caches every lookup the other methods use,
 * and the DelayToCreate coroutine reopens creation after delayToCreate seconds.
 */
using UnityEngine;
using System.Collections;

public class MakeNanobot : MonoBehaviour {

	public bool createNanobot;
	public int family;
	/// <summary>
	/// Template object found by name in SelectTypeOfNanobot and cloned by MakeTheNanobot; the clone
	/// is a separate object.
	/// </summary>
	private GameObject nanobot;
	private CCProperties ccProperties;
	private GameObject commandcenter_points;
	private GameObject spawnPosition_nb1;
	private GameObject spawnPosition_nb2;
	private GameObject spawnPosition_nb3;

	/// <summary>
	/// Each opposite point is paired with a spawn point, and the spawn point minus the opposite
	/// point gives the clone's forward direction.
	/// </summary>
	private Vector3 opositePoint_nb1;
	private Vector3 opositePoint_nb2;
	private Vector3 opositePoint_nb3;

	private GameObject nanobotsParent1;
	private GameObject nanobotsParent2;
	private GameObject nanobotsParent3;

	public float delayToCreate = 1.0f;
	private bool canCreateNanobot_limit;
	public bool canCreate = true;
	/// <summary>
	/// Radius handed to GameObjectsUtils.InsideUnitCircleOnPlane when sampling a spawn position.
	/// </summary>
	private float radioToAppear = 6.0f;
	private LogicLevel logicLevel;

	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		// FindChild searches only this object's own children, so the points must sit directly
		// under commandcenter_points.
		commandcenter_points = transform.FindChild("commandcenter_points").gameObject;
		spawnPosition_nb1 = commandcenter_points.transform.FindChild("cc_point04").gameObject;
		opositePoint_nb1 = commandcenter_points.transform.FindChild("cc_point02").position;

		spawnPosition_nb2 = commandcenter_points.transform.FindChild("cc_point02").gameObject;
		opositePoint_nb2 = commandcenter_points.transform.FindChild("cc_point04").position;

		spawnPosition_nb3 = commandcenter_points.transform.FindChild("cc_point03").gameObject;
		opositePoint_nb3 = commandcenter_points.transform.FindChild("cc_point01").position;

		// These three containers serve as both the population count for the limit and the parents
		// of the clones.
		nanobotsParent1 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1").gameObject;
		nanobotsParent2 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_2").gameObject;
		nanobotsParent3 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3").gameObject;
	}
	
	void Update () {
		if(createNanobot && canCreate){	
			//hay 3 famlias de nanobots-fabricas
			//hay tres puntos donde pueden salir nanobots
			//family 1 sale par el prime punto
			//family2 sale por el segundo punto
			//family3 sale por el tercer punto
			CheckLimitsNanobots();
			// Both flags are cleared and the cooldown starts even when MakeTheNanobot returns
			// early for lack of ATP, so each request is used up either way.
			if(canCreateNanobot_limit){
				SelectTypeOfNanobot();
				MakeTheNanobot();
				StartCoroutine(DelayToCreate());
				canCreate = false;
				createNanobot = false;
			}
		}
	}

	void CheckLimitsNanobots(){
		//si se rebasa el limite de nanobots no podemos crear mas nanobots
		int numNanobots = nanobotsParent1.transform.childCount + nanobotsParent2.transform.childCount + nanobotsParent3.transform.childCount;
		// For example, with 4, 3 and 2 children and a limit of 10 the total of 9 allows creation,
		// while a total of 10 blocks it.
		if(numNanobots < MasterGame.NANOBOTS_LIMITS){
			canCreateNanobot_limit = true;
		}else if(numNanobots >= MasterGame.NANOBOTS_LIMITS){
			canCreateNanobot_limit = false;
		}
	}

	void SelectTypeOfNanobot(){
		switch (family) {
		case 1:
			nanobot = GameObject.Find ("Nanobot_1");
			break;
		case 2:
			nanobot = GameObject.Find ("Nanobot_2");
			break;
		case 3:
			nanobot = GameObject.Find ("Nanobot_3");
			break;
		}
	}

	void MakeTheNanobot(){
		NBProperties prop = nanobot.GetComponent(typeof(NBProperties)) as NBProperties;

		// The cost check comes before the deduction, so this path never takes points below zero.
		if(ccProperties.aTPCurrentPoints < prop.costATPPoints){
			return;
		}

		ccProperties.aTPCurrentPoints -= prop.costATPPoints;

		Vector3 spawnPositionNanobot = new Vector3();


		GameObject nanobot_;
		int index = 0;

		float distance = 0;
		float radiuspoint = 0;
		if(prop.nanofamilyIndex == 1){
			distance = Vector3.Distance(gameObject.transform.position, spawnPosition_nb1.transform.position);
			// Samples are drawn again until one lies at least as far from this object as the
			// family's own spawn point does. Because radiuspoint starts at 0, a distance of 0
			// skips the loop and leaves the position at the origin.
			while (radiuspoint < distance){
				spawnPositionNanobot = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition_nb1.transform.position, 
				                                                                spawnPosition_nb2.transform.position, 
				                                                                spawnPosition_nb3.transform.position, radioToAppear); 
				radiuspoint = Vector3.Distance(gameObject.transform.position, spawnPositionNanobot);
			}
		}else if(prop.nanofamilyIndex == 2){
			distance = Vector3.Distance(gameObject.transform.position, spawnPosition_nb2.transform.position);
			while (radiuspoint < distance){
				spawnPositionNanobot = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition_nb2.transform.position, 
				                                                                spawnPosition_nb1.transform.position, 
				                                                                spawnPosition_nb3.transform.position, radioToAppear); 
				radiuspoint = Vector3.Distance(gameObject.transform.position, spawnPositionNanobot);
			}
		}else if(prop.nanofamilyIndex == 3){
			distance = Vector3.Distance(gameObject.transform.position, spawnPosition_nb3.transform.position);
			while (radiuspoint < distance){
				spawnPositionNanobot = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition_nb3.transform.position, 
				                                                                spawnPosition_nb2.transform.position, 
				                                                                spawnPosition_nb1.transform.position, radioToAppear); 
				radiuspoint = Vector3.Distance(gameObject.transform.position, spawnPositionNanobot);
			}
		}




		Quaternion quad_spawn = new Quaternion();
		if(prop.nanofamilyIndex == 1){
			// The up vector is the direction from the world origin to this object, so the clone
			// stands outward from the origin.
			quad_spawn = Quaternion.LookRotation(spawnPosition_nb1.transform.position-opositePoint_nb1, (transform.position - Vector3.zero).normalized);
		}else if(prop.nanofamilyIndex == 2){
			quad_spawn = Quaternion.LookRotation(spawnPosition_nb2.transform.position-opositePoint_nb2, (transform.position - Vector3.zero).normalized);
		}else if(prop.nanofamilyIndex == 3){
			quad_spawn = Quaternion.LookRotation(spawnPosition_nb3.transform.position-opositePoint_nb3, (transform.position - Vector3.zero).normalized);
		}

		// Placement and facing follow prop.nanofamilyIndex, while the parent and name below follow
		// family.
		nanobot_ = Instantiate(nanobot, spawnPositionNanobot, quad_spawn) as GameObject;
			
		switch (family) {
			case 1:
				nanobot_.transform.parent = nanobotsParent1.transform;
				// childCount is read after parenting, so it includes the new clone. For example, a
				// third child gets the suffix 3.
				index = nanobotsParent1.transform.childCount;
				nanobot_.name = "Nanobot_1(Clone)_"+index;
				logicLevel.dLOGIC_GAME("nanobotconstructorcreated");
				break;
			case 2:
				nanobot_.transform.parent = nanobotsParent2.transform;
				index = nanobotsParent2.transform.childCount;
				nanobot_.name = "Nanobot_2(Clone)_"+index;
				logicLevel.dLOGIC_GAME("nanobotgatherercreated");
				break;
			case 3:
				nanobot_.transform.parent = nanobotsParent3.transform;
				index = nanobotsParent3.transform.childCount;
				nanobot_.name = "Nanobot_3(Clone)_"+index;
				logicLevel.dLOGIC_GAME("nanobothuntercreated");
				break;
		}
		// The next line records this object's name on the clone's NBProperties as
		// initCellPositionName.
		nanobot_.tag = "nanobotTag";
		(nanobot_.GetComponent(typeof(NBProperties)) as NBProperties).initCellPositionName = gameObject.name;

		// The Nanobots layer is applied to the clone and to all of its children.
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"),nanobot_);

		// One particle effect is spawned at the clone and another 4 units along this object's up
		// axis.
		GameObject particles_appear_nb = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
		particles_appear_nb.transform.position = nanobot_.transform.position;

		GameObject particles_appear_cc = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
		particles_appear_cc.transform.position = transform.position+4*transform.up;

		SoundsUtils.Play("NB_Created_snd");
	}

	IEnumerator DelayToCreate(){
		// canCreate stays false until this wait ends, and Update ignores requests until then.
		yield return new WaitForSeconds(delayToCreate);
		canCreate = true;
	}
}
