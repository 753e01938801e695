/*
 * When its input event arrives, this finds the scene object named CommandCenter, writes the
 * configured maximum and current health into its CCProperties, and then asks CCSetInit to place it
 * at the configured position index. Start must run before any event, because HandlerEvent forwards
 * the output event through the LogicLevel that Start looks up.
 */
using UnityEngine;

/*
 * This class sets the command center
 */

public class GL_SetCommandCenter : GameLogic
{
	public int position;
	public int healthMaxPoints;
	public int healthCurrentPoints;
	
	/// <summary>
	/// These cached references are looked up again on every activation rather than once in Start.
	/// </summary>
	private GameObject commandCenter;
	private CCProperties ccProperties;
	private CCSetInit ccSetInit;
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			SetCommandCenter();
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			// Unless loop is set, active_gl latches after the first matching event, so later
			// matching events are ignored.
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private void SetCommandCenter()
	{
		commandCenter = GameObject.Find("CommandCenter");
		ccProperties = commandCenter.GetComponent(typeof(CCProperties)) as CCProperties;
		ccSetInit = commandCenter.GetComponent(typeof(CCSetInit)) as CCSetInit;

		ccProperties.aTPMax = healthMaxPoints;
        ccProperties.aTPCurrentPoints = healthCurrentPoints;
        
		ccSetInit.SetPosCommandCenter(position);
	}
}
