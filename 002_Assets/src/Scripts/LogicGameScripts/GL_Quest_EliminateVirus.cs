// 2013.04.15.14.00
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GL_Quest_EliminateVirus : GameLogic 
{	
	private bool triggerAllVirusEliminated = false;
	
	LogicLevel logicLevel;
	
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			StartCoroutine(CheckOleadaVirus());
			
			active_gl = true;
		}
	}
	
	/// <summary>
	/// Waits 5 seconds, finds Viruses_1 once, then checks every second until it has no children;
	/// even after success the loop still waits that one second before emitting output.
	/// </summary>
	IEnumerator CheckOleadaVirus()
	{
		yield return new WaitForSeconds(5);
		
		GameObject viruses_1 = GameObject.Find("Viruses_1");
		
		while(triggerAllVirusEliminated == false)
		{
			if( viruses_1.transform.childCount == 0)
			{
				triggerAllVirusEliminated = true;
			}
			
			yield return new WaitForSeconds(1);
		}
		
		if(output != string.Empty && output != " " && output != "  " )
		{
			logicLevel.dLOGIC_GAME(output);
		}
		
		// With loop, both flags are cleared so the quest can be started again.
		if(loop)
		{
			triggerAllVirusEliminated = false;
			active_gl = false;
		}
	}
	
	void Update()
	{
	}
}
