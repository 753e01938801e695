// 2013.11.30.14.45
using UnityEngine;

public class GL_QuestMultiController : GameLogic 
{
	public string[] inputsQuest;
	public string output_onsomequestdonecount;
	public string[] input_selfDestruct;
	
	/// <summary>
	/// Public and not allocated here, so its size comes from outside this class; it needs at least
	/// as many entries as inputsQuest, since both use the same index j.
	/// </summary>
	public bool[] inputsQuestTrigger;
	bool allIsTrue = false;
	
	int counterQuests = 0;
	
	public bool onCounterController = false;
	
	LogicLevel logicLevel;
	
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Each activation restarts the numbered count but keeps any flags left from before.
	/// </summary>
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			active_gl = true;
			onCounterController = true;
			counterQuests = 0;
		}
	}
	
	/// <summary>
	/// For each match it sets the flag and runs the completion check first, so the final subquest's
	/// output comes before its count events; it then emits the base count event and a numbered one,
	/// for example output_onsomequestdonecount_2 on the second match.
	/// </summary>
	public void HandlerEvent_inputsQuests(string eventInput)
	{
		for(int j=0; j < this.inputsQuest.Length; j ++)
		{
			if(eventInput == this.inputsQuest[j] && onCounterController)
			{
				inputsQuestTrigger[j] = true;
				CheckAllTriggers();
				logicLevel.dLOGIC_GAME(output_onsomequestdonecount);
				
				counterQuests ++;
				logicLevel.dLOGIC_GAME(output_onsomequestdonecount + "_" + counterQuests);
			}
		}
	}
	
	public void HandlerEvent_selfDestruct(string eventInput)
	{
		for(int j=0; j < this.input_selfDestruct.Length; j ++)
		{
			if(eventInput == this.input_selfDestruct[j] && onCounterController)
			{
				this.onCounterController = false;
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs synchronously with no delay; completion always disarms the controller, and loop also
	/// clears the flags and active_gl so the start input works again.
	/// </summary>
	void CheckAllTriggers()
	{
		bool probablyTrue = true;
		
		for(int j=0; j < this.inputsQuest.Length; j ++)
		{
			if(inputsQuestTrigger[j] == false)
			{
				probablyTrue = false;
				break;
			}
		}
		
		allIsTrue = probablyTrue;
		
		if(allIsTrue)
		{
			if(output != string.Empty && output != " " && output != "  " )
			{
				logicLevel.dLOGIC_GAME(output);
			}
			
			if(loop)
			{
				active_gl = false;
				for(int j=0; j < this.inputsQuestTrigger.Length; j ++)
				{
					inputsQuestTrigger[j] = false;
				}
			}
			
			this.onCounterController = false;
		}
	}
}
