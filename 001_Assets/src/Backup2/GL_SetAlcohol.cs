/*
 * Spawns the Alcohol prefab from Resources on its input event, then removes its child layers one
 * by one as self-destruct events arrive. Each entry of input_selfDestruct pairs by index with the
 * prefab child of the same index, so event i destroys layer i. Self-destruct events are ignored
 * until SetAlcohol has run.
 */
using UnityEngine;

public class GL_SetAlcohol : GameLogic 
{
	public string[] input_selfDestruct;
	
	/// <summary>
	/// Marks layers that are already gone so a repeated event does not destroy the same layer
	/// twice.
	/// </summary>
	private bool[] layerDestroyed;
	
	
	private GameObject[] alcoholLayers;
	private LogicLevel logicLevel;
	
	private bool existAlcohol=false;
	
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
			SetAlcohol();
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
	public void HandlerEvent_selfDestruct(string eventInput)
	{
		for(int i=0;i<input_selfDestruct.Length;i++)
		{
			if(eventInput==input_selfDestruct[i] && existAlcohol)
			{
				if(!layerDestroyed[i]){
					layerDestroyed[i]=true;
					DestroyLayer(i);
				}
			}
			
		}
	}
	
	void SetAlcohol()
	{
		GameObject alcohol=Instantiate(Resources.Load("Alcohol"))as GameObject;
		// Both arrays are sized from the spawned instance's direct children, taken in hierarchy
		// order.
		alcoholLayers = new GameObject[alcohol.transform.childCount];
		layerDestroyed= new bool[alcohol.transform.childCount];
		for(int i=0; i<alcoholLayers.Length;i++)
			alcoholLayers[i]=alcohol.transform.GetChild(i).gameObject;
		existAlcohol=true;
	}
	void DestroyLayer(int layer)
	{
		Destroy(alcoholLayers[layer]);
	}
}
