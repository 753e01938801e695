/*
 * When its input event arrives, enables or disables the SetAgroLisosoma component on the Cell
 * object, following agroLisosoma, then raises output. Without loop it acts only once.
 */
using UnityEngine;

public class GL_SetAgroLisosoma : GameLogic 
{
	public bool agroLisosoma;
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
			SetAgroLisosomaFunc();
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
	
	void SetAgroLisosomaFunc()
	{
		// Expects a scene object named Cell that carries a SetAgroLisosoma component.
		GameObject cell= GameObject.Find("Cell");
		SetAgroLisosoma setAgroLisosoma= cell.GetComponent(typeof(SetAgroLisosoma))as SetAgroLisosoma;
		setAgroLisosoma.enabled=agroLisosoma;
	}
}
