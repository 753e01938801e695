/*
 * Waits for its input event, then after five seconds polls once a second until Viruses_1 has no
 * children, and sends its output event to LogicLevel; active_gl blocks reruns unless loop re-arms
 * it.
 */
using System.Collections;
using UnityEngine;

public class GL_Quest_EliminateVirus : GameLogic 
{
	private bool triggerAllVirusEliminated;
	
	private LogicLevel logicLevel;
	
	private void Start()
	{            
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input)
		{
			if(!active_gl)
			{
				StartCoroutine(CheckOleadaVirus());
				active_gl = true;
			}
		}
	}
	
	private IEnumerator CheckOleadaVirus()
	{
		yield return new WaitForSeconds(5);
		
		GameObject virusChild = GameObject.Find("Viruses_1");
		triggerAllVirusEliminated = false;
		
		while(!triggerAllVirusEliminated)
		{
			if(virusChild.transform.childCount == 0)
			{
				triggerAllVirusEliminated = true;
			}
			
			yield return new WaitForSeconds(1);
		}
		
		// Outputs that are empty or only one or two spaces send nothing.
		if(this.output != "" && this.output != " " && this.output != "  ")
		{
			logicLevel.dLOGIC_GAME(this.output);
		}
		
		if(this.loop)
		{
			active_gl = false;
		}
	}
	
	private void Update ()
	{
	}
}
