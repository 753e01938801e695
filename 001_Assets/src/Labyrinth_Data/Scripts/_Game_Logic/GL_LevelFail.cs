/*
 * Watches for level failure after its trigger event. It polls until health runs out, or until no
 * working nanobots remain while CommandCenter ATP is below 11. It then sends the reason event for
 * each condition that holds, waits timeDelay, enables MissionFail and sends the general output. If
 * alt is false, one health value is checked, nanobots tagged nanobotAveriatedTag are not counted,
 * and polling runs each second. If alt is true, any of three integrity values can fail the level,
 * all nanobots count, and polling runs every two seconds.
 */
using UnityEngine;
using System.Collections;

public class GL_LevelFail : GameLogic {
	
	/// <summary>
	/// Seconds between detecting the failure and enabling MissionFail.
	/// </summary>
	public float timeDelay;
	public bool alt;
	public string output_failNotNanobots;
	public string output_failNotHealth;
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	public void HandlerEvent (string eventInput){
		if(eventInput == input && active_gl == false){
			if(alt == false){
				StartCoroutine(CheckMissionFailed());
			} else {
				StartCoroutine(CheckMissionFailedAlt());
			}
			active_gl = true;
		}
	}
	
	IEnumerator CheckMissionFailed(){				
		GameObject healthGO = GameObject.Find("HealthGO");				
		HealthProperties healthProperties = healthGO.GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		CCProperties ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		
		Transform nanobots_Assistants1 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1");
		Transform nanobots_Assistants2 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_2");
		Transform nanobots_Assistants3 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3");
		
		// Keeps waiting while health is positive and the level can still continue, meaning an
		// untagged nanobot remains or ATP is 11 or more; for example, children 3+2+0 with 5 tagged
		// leaves 0 working, so with ATP 10 the loop ends.
		while(healthProperties.healthCurrentPoints > 0 &&
			(nanobots_Assistants1.childCount + nanobots_Assistants2.childCount + nanobots_Assistants3.childCount - GameObject.FindGameObjectsWithTag("nanobotAveriatedTag").Length != 0 || ccProperties.aTPCurrentPoints >= 11)){
			
			yield return new WaitForSeconds(1);
		}
		
		// The conditions are re-read in the same frame the loop exits, so at least one of the two
		// reason events is sent, and both are sent when both hold.
		if(nanobots_Assistants1.childCount + nanobots_Assistants2.childCount + nanobots_Assistants3.childCount - GameObject.FindGameObjectsWithTag("nanobotAveriatedTag").Length == 0 && ccProperties.aTPCurrentPoints < 11){
			if(output_failNotNanobots != "" || output_failNotNanobots != " " || output_failNotNanobots != "  "){
				logicLevel.dLOGIC_GAME(output_failNotNanobots);
			}
		}
		
		if(healthProperties.healthCurrentPoints <= 0){
			if(output_failNotHealth != "" || output_failNotHealth != " " || output_failNotHealth != "  "){
				logicLevel.dLOGIC_GAME(output_failNotHealth);
			}
		}
		
		yield return new WaitForSeconds(timeDelay);
		
		// MissionFail is looked up only after the delay, so it must exist by then.
		MissionFail missionFail = GameObject.Find("MissionFail").GetComponent(typeof(MissionFail)) as MissionFail;
		missionFail.enabled = true;
		
		if(output != "" || output != " " || output != "  "){
			logicLevel.dLOGIC_GAME(output);
		}
		
		// active_gl is cleared only when loop is set, so a later trigger can start the check
		// again; otherwise it runs once.
		if(loop == true){
			active_gl = false;
		}
	}

	
	IEnumerator CheckMissionFailedAlt(){				
		GameObject healthGO = GameObject.Find("HealthGO");				
		HealthProperties healthProperties = healthGO.GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		CCProperties ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		
		Transform nanobots_Assistants1 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1");
		Transform nanobots_Assistants2 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_2");
		Transform nanobots_Assistants3 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3");
		
		// Same wait as the default variant, but any one of the three integrity values reaching
		// zero ends it, and every nanobot child counts, tagged or not.
		while(healthProperties.adnIntegrityCurrentPoints > 0 && healthProperties.reticuleIntegrityCurrentPoints > 0 && healthProperties.toxinaResistenceCurrentPoints > 0 &&
			(nanobots_Assistants1.childCount + nanobots_Assistants2.childCount + nanobots_Assistants3.childCount != 0 || ccProperties.aTPCurrentPoints >= 11)){
			
			// The check runs every two seconds here, so a failure can be seen up to two seconds
			// after it happens.
			yield return new WaitForSeconds(2);
		}
		
		if(nanobots_Assistants1.childCount + nanobots_Assistants2.childCount + nanobots_Assistants3.childCount == 0 && ccProperties.aTPCurrentPoints < 11){
			if(output_failNotNanobots != "" || output_failNotNanobots != " " || output_failNotNanobots != "  "){
				logicLevel.dLOGIC_GAME(output_failNotNanobots);
			}
		}
		
		// True when any one integrity value is at or below zero.
		if(healthProperties.adnIntegrityCurrentPoints <= 0 || healthProperties.reticuleIntegrityCurrentPoints <= 0 || healthProperties.toxinaResistenceCurrentPoints <= 0){
			if(output_failNotHealth != "" || output_failNotHealth != " " || output_failNotHealth != "  "){
				logicLevel.dLOGIC_GAME(output_failNotHealth);
			}
		}
		
		yield return new WaitForSeconds(timeDelay);
		
		MissionFail missionFail = GameObject.Find("MissionFail").GetComponent(typeof(MissionFail)) as MissionFail;
		missionFail.enabled = true;
		
		if(output != "" || output != " " || output != "  "){
			logicLevel.dLOGIC_GAME(output);
		}
		
		if(loop == true){
			active_gl = false;
		}
	}
	
}
