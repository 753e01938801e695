/*
 * Plays the shared active-visor sound from SoundsFXUtil when the input event arrives, then raises
 * output. Without loop it fires only once.
 */
using UnityEngine;

public class GL_PlayActiveVisor : GameLogic 
{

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
			SoundsFXUtil.fx_activeVisor.audio.Play();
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
	
}
