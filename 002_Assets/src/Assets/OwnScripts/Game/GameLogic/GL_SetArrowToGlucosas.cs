/*
 * On its input event, attaches a cloned 3D arrow marker to glucose groups found by tag and
 * forwards output; it fires once unless loop is set.
 */
using UnityEngine;

public class GL_SetArrowToGlucosas : GameLogic {
	
	/// <summary>
	/// True limits the markers to the first group returned by the tag search instead of placing one
	/// per group.
	/// </summary>
	public bool oneArrow = false;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			SetArrow3DToGlucosa();
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		}
		
	}
	
	/// <summary>
	/// Same placement as the 3D variant, but clones GUIHArrowDown with ArrowGUIH and tags the
	/// copies arrowDownTag.
	/// </summary>
	private void SetArrowToGlucosa(){
		
		GameObject arrow = GameObject.Find("GUIHArrowDown");
		ArrowGUIH arrowScript;
		GameObject[] glucosas = GameObject.FindGameObjectsWithTag("glucosaGroupTag");
		int numIters = glucosas.Length;
		if(oneArrow){
			numIters = 1;
		}
		for(int i=0; i<numIters; i++){
			GameObject go = Instantiate(arrow, glucosas[i].transform.position, glucosas[i].transform.rotation) as GameObject;
			go.transform.parent = glucosas[i].transform; 
			arrowScript = go.GetComponent(typeof(ArrowGUIH)) as ArrowGUIH;
			arrowScript.enabled = true;	
			go.tag = "arrowDownTag";
		}
		
	}
	
	private void SetArrow3DToGlucosa(){
		
		GameObject arrow = GameObject.Find("GUIHArrow3D");
		Arrow3DGUIH arrowScript;
		GameObject[] glucosas = GameObject.FindGameObjectsWithTag("glucosaGroupTag");
		int numIters = glucosas.Length;
		if(oneArrow){
			numIters = 1;
		}
		// Each clone starts at its group's position and is parented to it, so it follows the
		// group; the arrow script is enabled on the copy only.
		for(int i=0; i<numIters; i++){
			GameObject go = Instantiate(arrow, glucosas[i].transform.position, glucosas[i].transform.rotation) as GameObject;
			go.transform.parent = glucosas[i].transform; 
			arrowScript = go.GetComponent(typeof(Arrow3DGUIH)) as Arrow3DGUIH;
			arrowScript.enabled = true;	
			go.tag = "arrow3DTag";
		}
		
	}
}
