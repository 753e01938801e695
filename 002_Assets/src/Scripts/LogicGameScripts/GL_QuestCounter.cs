// 2013.11.19.17.02
using UnityEngine;

public class GL_QuestCounter : GameLogic 
{
	public string input_onevent;
	public string output_oneventcount;
	
	public int numToCount;
	
	private int counter;
	private bool onCounter;
	
	LogicLevel logicLevel;
	
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	/// <summary>
	/// Arms counting once per activation; while active_gl stays true, repeated start inputs are
	/// ignored.
	/// </summary>
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			onCounter = true;
			active_gl = true;
		}
	}
	
	public void HandlerEvent_innerInputs(string eventInput)
	{
		if(eventInput == input_onevent && onCounter)
		{
			Count();
		}
	}
	
	/// <summary>
	/// Each call raises counter up to numToCount and emits the count event with the number
	/// appended, so numToCount 3 gives suffixes _1, _2 and _3; reaching the target emits output and
	/// disarms. A numToCount of 0 completes on the first call.
	/// </summary>
	void Count()
	{
		if(counter < numToCount)
		{
			counter ++;
			logicLevel.dLOGIC_GAME(output_oneventcount + "_" + counter);
		}
		
		if(counter == numToCount)
		{
			if(output != string.Empty && output != " " && output != "  " )
			{
				logicLevel.dLOGIC_GAME(output);
			}
			
			if(loop)
			{
				active_gl= false;
				counter = 0;
			}
			
			onCounter = false;
		}
	}
	
	void Update()
	{
	}
}
