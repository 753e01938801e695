/*
 * While active, repeatedly subtracts damagePoints from the HealthProperties on HealthGO every
 * timeInterval seconds. This continues until an event matching inputTerminateStress arrives
 * through HandlerEvent_terminate, after which it emits output.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * This class sets level of stress
 */

public class GL_SetLevelStress : GameLogic
{
	public float timeInterval;
	public int damagePoints;
	
	public string inputTerminateStress;
	private bool terminateStress;
	private bool onStress;
	
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	private void Update () 
	{
		
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			StartCoroutine(SetLevelStress());
			active_gl = true;
		}
	}
	
	/// <summary>
	/// Ignored unless a stress run is in progress, so a terminate event that arrives early does not
	/// cancel the next run.
	/// </summary>
	public void HandlerEvent_terminate (string eventInput)
	{ if(eventInput == inputTerminateStress && onStress) { terminateStress = true; } }
	
	private IEnumerator SetLevelStress ()
	{
		GameObject health;
		HealthProperties healthProperties;
		
		health = GameObject.Find("HealthGO");
		healthProperties = health.GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		onStress = true;
		// Damage lands before the first wait, and the terminate flag is only checked on waking.
		// For example, with interval 2, damage 5 and a terminate at 5 s, 15 points are removed (at
		// 0, 2 and 4 s) and the run ends at 6 s.
		while(!terminateStress)
		{
			healthProperties.healthCurrentPoints = healthProperties.healthCurrentPoints - damagePoints;
			yield return new WaitForSeconds(timeInterval);
		}
		onStress = false;
		// Cleared so that a looping handler can start a fresh run.
		terminateStress = false;
		
		if(output != "" || output != " " || output != "  ")
		{ logicLevel.dLOGIC_GAME(output); }
		
		if(loop)
		{ active_gl = false; }
	}
}
