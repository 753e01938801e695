/*
 * When its input event arrives, clones the GUIHArrow3D template onto glucose groups found by the
 * glucosaGroupTag tag and enables each clone's Arrow3DGUIH, then raises output. When oneArrow is
 * set, only the first group returned by the search gets an arrow; otherwise every tagged group
 * does. Without loop it acts only once.
 */
using UnityEngine;

public class GL_SetArrowToGlucosas : GameLogic 
{
	public bool oneArrow;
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
			SetArrow3DToGlucosa();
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
	
	
	/// <summary>
	/// Same placement as SetArrow3DToGlucosa, but clones GUIHArrowDown, enables its ArrowGUIH and
	/// tags the clones arrowDownTag.
	/// </summary>
	void SetArrowToGlucosa()
	{
		GameObject arrow=GameObject.Find("GUIHArrowDown");
		
		ArrowGUIH arrowGUIH ;
		GameObject[] glucosaGroups=GameObject.FindGameObjectsWithTag("glucosaGroupTag");
		int forTmp=glucosaGroups.Length;
		// Example: with four tagged groups and oneArrow set, the loop runs once, for
		// glucosaGroups[0].
		if(oneArrow)
		{
			forTmp=1;
		}
		for(int i=0;i<forTmp;i++)
		{
			GameObject arrowClon=Instantiate(arrow,glucosaGroups[i].transform.position,glucosaGroups[i].transform.rotation)as GameObject;
			arrowClon.transform.parent=glucosaGroups[i].transform;
			
			arrowGUIH= arrowClon.GetComponent(typeof(ArrowGUIH))as ArrowGUIH;
			
			arrowGUIH.enabled=true;
			arrowClon.tag="arrowDownTag";
		}
	}
	void SetArrow3DToGlucosa()
	{
		// The template is found by name in the scene. Each clone takes its group's position and
		// rotation.
		GameObject arrow=GameObject.Find("GUIHArrow3D");
		
		Arrow3DGUIH arrowGUIH ;
		GameObject[] glucosaGroups=GameObject.FindGameObjectsWithTag("glucosaGroupTag");
		int forTmp=glucosaGroups.Length;
		if(oneArrow)
		{
			forTmp=1;
		}
		for(int i=0;i<forTmp;i++)
		{
			GameObject arrowClon=Instantiate(arrow,glucosaGroups[i].transform.position,glucosaGroups[i].transform.rotation)as GameObject;
			// Parenting each clone to its group makes the arrow follow that group as it moves.
			arrowClon.transform.parent=glucosaGroups[i].transform;
			
			arrowGUIH= arrowClon.GetComponent(typeof(Arrow3DGUIH))as Arrow3DGUIH;
			
			arrowGUIH.enabled=true;
			// Clones are tagged arrow3DTag after their Arrow3DGUIH is enabled.
			arrowClon.tag="arrow3DTag";
		}
	}
}
