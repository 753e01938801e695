/*
 * Spawns a nanobot of the family in family when createNanobot is set, paying its ATP cost from the
 * CommandCenter's CCProperties. Update acts only while canCreate is true and the three Nanobots_N
 * groups together hold fewer children than MasterGame.NANOBOTS_LIMITS. It then picks the scene
 * template Nanobot_N and clones it at a random point around that family's spawn marker. The clone
 * is parented, named, tagged and layered before particles, a sound and a LogicLevel event are
 * added. Both flags are then cleared, and DelayToCreate restores canCreate after delayToCreate
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*Aperacion de los Nanobots--------------------------------
*Aparece el nanobot segun el tipo que se de un impulso 
*al variable que controla la familia del nanobot
-------------------------------------------------------------*/

public class MakeNanobot : MonoBehaviour {

	/// <summary>
	/// Spawn request; cleared after an attempt, but left set while the population is at the limit,
	/// so the request repeats each frame until there is room.
	/// </summary>
	public bool createNanobot;
	/// <summary>
	/// Values 1 to 3 choose the template, the parent group and the logic event; any other value
	/// leaves the previous template in nanobot.
	/// </summary>
	public int family;
	
	private GameObject nanobot;
	
	private CCProperties ccProperties;
	
	public float delayToCreate = 1.0f;
	public bool canCreate = true;
	
	private GameObject commandcenter_points;
	
	private GameObject spawnPosition_nb1;
	private GameObject spawnPosition_nb2;
	private GameObject spawnPosition_nb3;
	
	/// <summary>
	/// Points opposite each spawn marker; a spawned nanobot faces from this point toward its
	/// marker.
	/// </summary>
	private Vector3 opositePoint_nb1;
	private Vector3 opositePoint_nb2;
	private Vector3 opositePoint_nb3;
	
	/// <summary>
	/// Group parents for each family; their child counts give both the population limit check and
	/// the name suffix.
	/// </summary>
	private GameObject nanobotsParent1;
	private GameObject nanobotsParent2;
	private GameObject nanobotsParent3;
	
	/// <summary>
	/// Radius passed to GameObjectsUtils.InsideUnitCircleOnPlane when sampling spawn points.
	/// </summary>
	private float radioToAppear = 6.0f;
	
	//Para el limite de nanobots--------------------
	private bool canCreateNanobot_limit;
	//----------------------------------------------
	
	//Funciones del LogicLevel-------
	private LogicLevel logicLevel;
	//-------------------------------
	
	//----------------------------------------------
	void Start () {
		
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		
		commandcenter_points = transform.FindChild("commandcenter_points").gameObject;
		
		// Family 1 spawns at point04 and faces away from point02, family 2 at point02 away from
		// point04, and family 3 at point03 away from point01.
		spawnPosition_nb1 = commandcenter_points.transform.FindChild("cc_point04").gameObject;
		opositePoint_nb1 = commandcenter_points.transform.FindChild("cc_point02").position;
		
		spawnPosition_nb2 = commandcenter_points.transform.FindChild("cc_point02").gameObject;
		opositePoint_nb2 = commandcenter_points.transform.FindChild("cc_point04").position;
		
		spawnPosition_nb3 = commandcenter_points.transform.FindChild("cc_point03").gameObject;
		opositePoint_nb3 = commandcenter_points.transform.FindChild("cc_point01").position;
		
		//Datos para la cantidad de Nanobots creados---
		nanobotsParent1 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1").gameObject;
		nanobotsParent2 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_2").gameObject;
		nanobotsParent3 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3").gameObject;
	}
	
	void Update () {
		
		if ( (createNanobot) && (canCreate) ) {
			
			CheckLimitsNanobots();
			
			if (canCreateNanobot_limit) {
				
				// The template must be selected before MakeTheNanobot reads its NBProperties.
				SelectTypeOfNanobot();
				MakeTheNanobot();			
				// The cooldown and cleared flags apply even when MakeTheNanobot returned early for
				// lack of ATP, so that request is dropped.
				StartCoroutine(DelayToCreate());
				canCreate = false;		
				createNanobot = false;
			}						
		}
	}
	
	void CheckLimitsNanobots () {
		
		// Total over all three groups: with 10, 12 and 8 children and a limit of 30, creation is
		// blocked.
		int totalNanobots = nanobotsParent1.transform.childCount + nanobotsParent2.transform.childCount + nanobotsParent3.transform.childCount;
		
		if (totalNanobots < MasterGame.NANOBOTS_LIMITS) {
			canCreateNanobot_limit = true;
		}
		
		else if (totalNanobots >= MasterGame.NANOBOTS_LIMITS) {
			canCreateNanobot_limit = false;
		}
	}
		
	//Seleccion del Nanobot segun familia--------------------
	void SelectTypeOfNanobot () {
		// Templates are active scene objects found by name.
		switch (family) {
			
		case 1:
			nanobot = GameObject.Find("Nanobot_1");
			break;
		case 2:
			nanobot = GameObject.Find("Nanobot_2");
			break;
		case 3:	
			nanobot = GameObject.Find("Nanobot_3");
			break;
		}	
	}
	
	//Funcion con el create Nanobot
	//-------------------------------------------------------
	void MakeTheNanobot () {
		
		//Da dato del tipo de Nanobot que hace y su gasto de dinero
		//Sacado de la posicion del prefab del Nanobot-----
		NBProperties nBProperties = nanobot.GetComponent(typeof(NBProperties)) as NBProperties;
		
		// Cost and nanofamilyIndex come from the template; position and facing use
		// nanofamilyIndex, while parenting and naming below use family.
		Vector3 circumferencePosition = new Vector3();
		
		// Not enough ATP: returns before anything changes.
		if (ccProperties.aTPCurrentPoints < nBProperties.costATPPoints) {
			return;
		}
		
		ccProperties.aTPCurrentPoints = ccProperties.aTPCurrentPoints - nBProperties.costATPPoints;
		
		float distanceToReference = 0.0f;
		float distance = 0.0f;
		
		Quaternion spawnPositionRotation = new Quaternion();
		
		if (nBProperties.nanofamilyIndex == 1) {		
			distanceToReference = Vector3.Distance(gameObject.transform.position, spawnPosition_nb1.transform.position);
			
			// Keeps drawing points until one is at least as far from this object as the spawn
			// marker: with the marker 5 units away, a sample 3.2 away is redrawn and one 7.1 away
			// is kept.
			while (distance < distanceToReference) {
				circumferencePosition = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition_nb1.transform.position, spawnPosition_nb2.transform.position, spawnPosition_nb3.transform.position, radioToAppear);		
				distance = Vector3.Distance(gameObject.transform.position, circumferencePosition);			
			}
			
			// Forward runs from the opposite point to the marker, and up is the direction from the
			// world origin to this object.
			spawnPositionRotation = Quaternion.LookRotation(spawnPosition_nb1.transform.position - opositePoint_nb1, (transform.position - Vector3.zero).normalized);
		}
		
		else if (nBProperties.nanofamilyIndex == 2) {
			
			distanceToReference = Vector3.Distance(gameObject.transform.position, spawnPosition_nb2.transform.position);
			
			while (distance < distanceToReference) {
				circumferencePosition = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition_nb2.transform.position, spawnPosition_nb1.transform.position, spawnPosition_nb3.transform.position, radioToAppear);		
				distance = Vector3.Distance(gameObject.transform.position, circumferencePosition);			
			}			
			
			spawnPositionRotation = Quaternion.LookRotation(spawnPosition_nb2.transform.position - opositePoint_nb2, (transform.position - Vector3.zero).normalized);
		}
		
		else if (nBProperties.nanofamilyIndex == 3) {
			
			distanceToReference = Vector3.Distance(gameObject.transform.position, spawnPosition_nb3.transform.position);
			
			while (distance < distanceToReference) {
				circumferencePosition = GameObjectsUtils.InsideUnitCircleOnPlane(spawnPosition_nb3.transform.position, spawnPosition_nb2.transform.position, spawnPosition_nb1.transform.position, radioToAppear);		
				distance = Vector3.Distance(gameObject.transform.position, circumferencePosition);			
			}	
			
			spawnPositionRotation = Quaternion.LookRotation(spawnPosition_nb3.transform.position - opositePoint_nb3, (transform.position - Vector3.zero).normalized);
		}
		
		GameObject copyNanobot = Instantiate(nanobot, circumferencePosition, spawnPositionRotation) as GameObject;
		
		//Var para nombre del nanobot------------------
		int nanobotsCount;
		//---------------------------------------------
		
		switch (family) {
			
		case 1:			
			copyNanobot.transform.parent = nanobotsParent1.transform;
			// childCount is read after parenting, so it includes the new copy: the fourth nanobot
			// in Nanobots_1 gets suffix _4. Each family then reports its own creation event to
			// LogicLevel.
			nanobotsCount = nanobotsParent1.transform.childCount;
			copyNanobot.name = "Nanobot_1(Clone)_" + nanobotsCount;	
			//SUMA AL CONTADOR DE NANOBOT 1 CREADOS---
			logicLevel.dLOGIC_GAME("nanobotconstructorcreated");
			break;
		case 2:	
			copyNanobot.transform.parent = nanobotsParent2.transform;
			nanobotsCount = nanobotsParent2.transform.childCount;
			copyNanobot.name = "Nanobot_2(Clone)_" + nanobotsCount;	
			//SUMA AL CONTADOR DE NANOBOT 2 CREADOS---
			logicLevel.dLOGIC_GAME("nanobotgatherercreated");
			break;
		case 3:
			copyNanobot.transform.parent = nanobotsParent3.transform;
			nanobotsCount = nanobotsParent3.transform.childCount;
			copyNanobot.name = "Nanobot_3(Clone)_" + nanobotsCount;	
			//SUMA AL CONTADOR DE NANOBOT 3 CREADOS---
			logicLevel.dLOGIC_GAME("nanobothuntercreated");
			break;
		}
		
		//Para que los nanobot no de prefericos--------------------------
		copyNanobot.tag = "nanobotTag";
		
		//Dato para la nueva posicion del Nanobot--------
		(copyNanobot.GetComponent(typeof(NBProperties)) as NBProperties).initCellPositionName = gameObject.name;	
		
		//Se Asignar los nuevos Nanobots a las layer NANOBOTS y no a la layer propia de los cc--
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"), copyNanobot);
		
		//PARTICULAS en el nanobot y en el CC--------------------------------------
		GameObject copyParticles1 = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
		// After tagging, setting NBProperties.initCellPositionName to this object's name and
		// moving the copy to the Nanobots layer, one particle effect is placed at the nanobot and
		// another 4 units along this object's up axis.
		copyParticles1.transform.position = copyNanobot.transform.position;
		
		GameObject copyParticles2 = Instantiate(Resources.Load("particles/nbappear_particles")) as GameObject;
		copyParticles2.transform.position = gameObject.transform.position + 4.0f * gameObject.transform.up;
		//-----------------------------------------------------------------------
		
		//SONIDO de nanobot creado-------------
		SoundsUtils.Play("NB_Created_snd");
	}
	//------------------------------------------------
	
	//COROUTINA de delay (para poner a create nanobot en false y asi)-------------------
	IEnumerator DelayToCreate () {
		// canCreate comes back after delayToCreate seconds, whether or not a nanobot was made.
		yield return new WaitForSeconds(delayToCreate);
		canCreate = true;
	}
	//--------------------------------------
}
