/*
 * Watches for mission failure once its input event arrives. When failure holds, it sends the
 * matching fail outputs, waits timeDelay, enables MissionFail and forwards output. alt selects
 * between two polls. The standard poll checks healthCurrentPoints and the count of working
 * nanobots, and the alt poll checks three integrity values and the raw nanobot count. Both polls
 * loop until failure and have no other exit.
 */
using UnityEngine;
using System.Collections;

public class GL_LevelFail : GameLogic {

	public float timeDelay;

	public bool alt;

	/// <summary>
	/// Each of these is sent in addition to output when its cause is found, and both are sent when
	/// both causes hold at once.
	/// </summary>
	public string output_failNotNanobots;
	public string output_failNotHealth;

	private LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}

	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			if(!alt)
				StartCoroutine(this.CheckMissionFailed());
			else//Excepción en el nivel 1
				StartCoroutine(this.CheckMissionFailedAlt());

			// Set before the coroutine's first check, so repeated events cannot start a second
			// poll while one is running.
			active_gl = true;
		}
	}
	
	IEnumerator CheckMissionFailed()
	{
		GameObject health = GameObject.Find("HealthGO");
		HealthProperties healthProperties = health.GetComponent(typeof(HealthProperties)) as HealthProperties;

		CCProperties ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;

		Transform nanobotsParent1 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1"); 
		Transform nanobotsParent2 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_2");
		Transform nanobotsParent3 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3");

		//Hacemos el checking
		while(true)
		{
			//De todos los hijos restamos los averiados
			int nbAveriateds = GameObject.FindGameObjectsWithTag("nanobotAveriatedTag").Length;
			
			// Working nanobots are the children of the three Nanobots_N parents minus the count of
			// all nanobotAveriatedTag objects; e.g. 4+2+1 children with 7 tagged gives 0. Failure
			// needs health at or below zero, or zero working nanobots together with fewer than 11
			// ATP points.
			if(healthProperties.healthCurrentPoints <= 0 || ((nanobotsParent1.childCount + nanobotsParent2.childCount + nanobotsParent3.childCount - nbAveriateds) == 0 && ccProperties.aTPCurrentPoints < 11))
			{
				//OUTPUT FAIL NANOBOTS
				if(nanobotsParent1.childCount + nanobotsParent2.childCount + nanobotsParent3.childCount - nbAveriateds == 0 && ccProperties.aTPCurrentPoints < 11)
				{
					if(output_failNotNanobots != string.Empty && output_failNotNanobots != " " && output_failNotNanobots != "  "  )
					{
						logicLevel.dLOGIC_GAME(output_failNotNanobots);	
					}
				}

				//OUTPUT FAIL NOT HEALTH
				//ADM ret toxic halt
				if(healthProperties.healthCurrentPoints <= 0)
				{
					if(output_failNotHealth != string.Empty && output_failNotHealth != " " && output_failNotHealth != "  "  )
					{
						logicLevel.dLOGIC_GAME(output_failNotHealth);	
					}
				}

				//Lanzamos el la escena y la proroperty
				yield return new WaitForSeconds(timeDelay);

				// MissionFail is looked up only after the delay, so it must exist in the scene by
				// then.
				MissionFail missionFail = GameObject.Find("MissionFail").GetComponent(typeof(MissionFail)) as MissionFail;
				missionFail.enabled = true;

				break;
			}
			else
			{
				// Checks run once per second, while the alt poll below waits two seconds between
				// checks.
				yield return new WaitForSeconds(1);
			}
		}
		
		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}
		

		// With loop set, active_gl is cleared only after the fail screen is enabled, so a later
		// event starts a fresh poll.
		if(loop)
			active_gl = false;
	}


	//Excepción en el nivel 1 por las piezas de ADN Integri Reticular
	IEnumerator CheckMissionFailedAlt()
	{
		GameObject health = GameObject.Find("HealthGO");
		HealthProperties healthProperties = health.GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		CCProperties ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		
		Transform nanobotsParent1 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1"); 
		Transform nanobotsParent2 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_2");
		Transform nanobotsParent3 = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3");
		
		//Hacemos el checking
		while(true)
		{
			// Any of the three integrity values at or below zero fails the mission, and the
			// nanobot test here uses raw child counts with no tagged objects subtracted.
			if(healthProperties.adnIntegrityCurrentPoints <= 0 || healthProperties.reticuleIntegrityCurrentPoints <= 0 || healthProperties.toxinaResistenceCurrentPoints <= 0 ||  ((nanobotsParent1.childCount + nanobotsParent2.childCount + nanobotsParent3.childCount == 0) && ccProperties.aTPCurrentPoints < 11))
			{
				//OUTPUT FAIL NANOBOTS
				if(nanobotsParent1.childCount + nanobotsParent2.childCount + nanobotsParent3.childCount == 0 && ccProperties.aTPCurrentPoints < 11)
				{
					if(output_failNotNanobots != string.Empty && output_failNotNanobots != " " && output_failNotNanobots != "  "  )
					{
						logicLevel.dLOGIC_GAME(output_failNotNanobots);	
					}
				}

				//OUTPUT FAIL NOT HEALTH
				//ADM ret toxic halt
				if(healthProperties.adnIntegrityCurrentPoints <= 0 || healthProperties.reticuleIntegrityCurrentPoints <= 0 || healthProperties.toxinaResistenceCurrentPoints <= 0)
				{
					if(output_failNotHealth != string.Empty && output_failNotHealth != " " && output_failNotHealth != "  "  )
					{
						logicLevel.dLOGIC_GAME(output_failNotHealth);	
					}
				}

				//Lanzamos el la escena y la proroperty
				yield return new WaitForSeconds(timeDelay);
				
				MissionFail missionFail = GameObject.Find("MissionFail").GetComponent(typeof(MissionFail)) as MissionFail;
				missionFail.enabled = true;
				
				break;
			}
			else
			{
				yield return new WaitForSeconds(2);
			}
		}
		
		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}
		
		if(loop)
			active_gl = false;
	}
}
