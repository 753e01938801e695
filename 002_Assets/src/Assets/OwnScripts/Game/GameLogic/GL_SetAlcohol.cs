/*
 * Spawns the Alcohol resource on its input event and lets later events remove its child layers one
 * by one: entry i of input_selfDestruct destroys child i.
 */
using UnityEngine;

public class GL_SetAlcohol : GameLogic {
	
	/// <summary>
	/// Indexed in parallel with the spawned object's children, so this array must not be longer
	/// than the child count.
	/// </summary>
	public string[] input_selfDestruct;
	
	private bool[] layerDestroyed;
	private GameObject[] alcoholLayers;
	private LogicLevel logicLevel;
	private bool existAlcohol;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
		
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			SetAlcohol();
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		
		}
		
	}
	
	public void HandlerEvent_selfDestruct(string eventInput){
		
		for(int i=0; i<input_selfDestruct.Length; i++){
			
			// existAlcohol is tested before layerDestroyed[i], so events that arrive before the
			// spawn never read the null array; layerDestroyed stops a layer from being destroyed
			// twice.
			if(eventInput==input_selfDestruct[i] && existAlcohol && !layerDestroyed[i]){
		
				layerDestroyed[i] = true;
				DestroyLayer(i);
				
			}
			
		}
		
	}
	
	private void SetAlcohol(){
		
		GameObject goAlcohol = Instantiate(Resources.Load("Alcohol")) as GameObject;
		alcoholLayers = new GameObject[goAlcohol.transform.GetChildCount()];
		layerDestroyed = new bool[goAlcohol.transform.GetChildCount()];
		for(int i=0; i<alcoholLayers.Length; i++){
			alcoholLayers[i] = goAlcohol.transform.GetChild(i).gameObject;
		}
		existAlcohol = true;
		
	}
	
	private void DestroyLayer(int layer){
		
		Destroy(alcoholLayers[layer]);
		
	}
}
