/*
 * When its input event arrives, switches ATP collection on or off for the pre-cached nanobot named
 * Nanobot_2, then raises output. Unless loop is set it acts only once.
 */
using UnityEngine;

public class GL_NBDisableATPColect : GameLogic 
{
	public bool disableAtp;
	
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () 
	{
		logicLevel=GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel))as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void HandlerEvent(string eventInput)
	{
		if(eventInput==input && !active_gl)
		{
			DisableATPColect();
			if(output!="" || output!=" "||output!="  ")
			{
				logicLevel.dLOGIC_GAME(output);
			}	
			if(!loop)
			{
				active_gl=true;
			}	
		}
	}
	
	void DisableATPColect()
	{
		// Searches only objects tagged nanobotPreCacheTag and stops at the first one named
		// Nanobot_2. If none matches, nothing changes.
		GameObject[] nanobotsPreCache= GameObject.FindGameObjectsWithTag("nanobotPreCacheTag");
		for(int i=0;i<nanobotsPreCache.Length;i++)
		{
			if(nanobotsPreCache[i].name=="Nanobot_2")
			{
				GameObject nanobotPreCacheTmp=nanobotsPreCache[i];
				NBToCollectATP nanobotPrecacheToCollectATP= nanobotPreCacheTmp.GetComponent(typeof(NBToCollectATP))as NBToCollectATP;
				NBATPAttachedIcon nbAttachedIcon=nanobotPreCacheTmp.GetComponent(typeof(NBATPAttachedIcon))as NBATPAttachedIcon;
				// The collector and its attached icon both take the inverse of disableAtp, so true
				// turns them off.
				nanobotPrecacheToCollectATP.enabled=!disableAtp;
				nbAttachedIcon.enabled=!disableAtp;
				break;
			}
		}
		
	}
}
