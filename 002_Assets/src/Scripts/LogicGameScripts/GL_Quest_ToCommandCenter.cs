// 2013.04.10.20.53
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GL_Quest_ToCommandCenter : GameLogic 
{
	private bool trigerAllNBOnCC = false;
	
	LogicLevel logicLevel;
	
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			StartCoroutine(CheckNBsOnCC());
			
			active_gl = true;
		}
	}
	
	/// <summary>
	/// About once a second, every nanobotTag object must be within 25 units of CommandCenter; an
	/// empty set counts as all present, which completes the quest.
	/// </summary>
	IEnumerator CheckNBsOnCC()
	{
		GameObject commandCenter = GameObject.Find("CommandCenter");
		float distanceToCC = 25.0f;
		
		while(trigerAllNBOnCC == false)
		{
			bool allOnCC = true;
			
			GameObject[] localNanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
			
			for(int i=0; i < localNanobots.Length; i++){
				
				// Because the loop waits a frame per nanobot, a bot can be destroyed during the
				// check; Unity's overloaded comparison makes such objects equal null, so they are
				// skipped.
				if(localNanobots[i] == null) continue;
				float currentDistance =	Vector3.Distance(commandCenter.transform.position, localNanobots[i].transform.position);
				
				if(currentDistance > distanceToCC){
					allOnCC = false;
				}
				
				// Yielding one frame per bot spreads each check over as many frames as there are
				// bots.
				yield return 0;
			}
			
			if(allOnCC){
				
				trigerAllNBOnCC = true;
				break;
			}
			
			yield return new WaitForSeconds(1);
		}
		
		yield return new WaitForSeconds(1);
		
		if(output != string.Empty && output != " " && output != "  " )
		{
			logicLevel.dLOGIC_GAME(output);
		}
		
		if(loop)
		{
			trigerAllNBOnCC = false;
			active_gl = false;
		}
	}
	
	void Update()
	{
	}
}
