/*
 * On its input event, repeatedly checks that every nanobotTag object lies within 25 units of
 * CommandCenter, then after one more second sends its output event to LogicLevel. With no nanobots
 * present the check passes at once.
 */
using System.Collections;
using UnityEngine;

public class GL_Quest_ToCommandCenter : GameLogic 
{
	private bool trigerAllNBOnCC;
	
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
				StartCoroutine(CheckNBsOnCC());
				active_gl = true;
			}
		}
	}
	
	private IEnumerator CheckNBsOnCC()
	{
		GameObject commandCenter = GameObject.Find("CommandCenter");
		float radiusCollider = 25;
		
		while(!trigerAllNBOnCC)
		{
			GameObject[] nanobotsInScene = GameObject.FindGameObjectsWithTag("nanobotTag");
		
			bool aux = true;
			
			for(int i = 0;i < nanobotsInScene.Length;i++)
			{
				// Nanobots destroyed during the frame-by-frame pass compare equal to null and are
				// skipped.
				if(nanobotsInScene[i] == null) continue;
				float distance = Vector3.Distance(commandCenter.transform.position, nanobotsInScene[i].transform.position);
				
				if(distance > radiusCollider)
				{
					aux = false;
				}
				
				// Yields one frame per nanobot, so a pass over N nanobots spans N frames.
				yield return 0;
			}
			
			if(aux)
			{
				trigerAllNBOnCC = true;
				break;
			}
			yield return new WaitForSeconds(1);
		}
		
		yield return new WaitForSeconds(1);
		
		if(this.output != "" && this.output != " " && this.output != "  ")
		{
			logicLevel.dLOGIC_GAME(this.output);
		}
		
		if(this.loop)
		{
			active_gl = false;
			trigerAllNBOnCC = false;
		}
	}
	
	private void Update ()
	{
	}
}
