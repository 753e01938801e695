/*
 * On its input event, shows or hides the CommandCenter object, optionally plays its transformer
 * animation, and adds or removes a 3D arrow marker parented under it. show drives both the
 * VisorSwitchMaterial component and the renderers of the whole hierarchy, anim triggers the
 * animation, and arrow decides whether the marker exists. Output is then forwarded through the
 * LogicLevel cached in Start, and without loop the logic stays inactive.
 */
using UnityEngine;

public class GL_ShowCommandCenter : GameLogic {
	
	private LogicLevel logicLevel;
	
		//vars logic
		public bool show;
		public bool anim; 
		public bool arrow;

	
	// Use this for initialization
	void Start () {	
				GameObject logicLevelGO = GameObject.Find("LogicLevelGO");
				logicLevel = logicLevelGO.GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void HandlerEvent(string eventInput){
		
		if (eventInput == input){
			if(active_gl == false){
				ShowCommandCenter();

				//block output 
				if(output != string.Empty && output != " " && output != "  ")
					logicLevel.dLOGIC_GAME.Invoke(output);
				
				if(loop == false){
					active_gl = true;
				}
			}
		}
		
	}

	private void ShowCommandCenter(){
		
		GameObject commandCenter = GameObject.Find("CommandCenter");
		VisorSwitchMaterial visorSwitchMaterialComponent = commandCenter.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;

		if(show){
			visorSwitchMaterialComponent.enabled = true;

			// Children's renderers switch too, so the whole hierarchy appears or vanishes along
			// with the material switcher.
			GameObjectsUtils.ActivateGORendersIncludeChildrens(commandCenter, true);
		}else{
			visorSwitchMaterialComponent.enabled = false;

			
			GameObjectsUtils.ActivateGORendersIncludeChildrens(commandCenter, false);
		}

		// Plays whenever anim is set, even when show is false.
		if(anim){
			commandCenter.animation.Play("transformer");
		}
		
		SetHelper3D(commandCenter);
		
	}
    
    
    
	private void SetHelper(GameObject commandCenter){
        
        if(!arrow){
			
			Transform existingArrow = commandCenter.transform.Find("GUIHArrowDown(Clone)");
			if(existingArrow != null)
				Destroy(existingArrow.gameObject);
			
		}else{
			
			Transform existingArrow = commandCenter.transform.Find("GUIHArrowDown(Clone)");
			if(existingArrow == null){
	        
				GameObject guihArrowDown = GameObject.Find("GUIHArrowDown");
				
				GameObject guihArrowDownClone = Instantiate(guihArrowDown, commandCenter.transform.position, commandCenter.transform.rotation) as GameObject;
				guihArrowDownClone.name = "GUIHArrowDown(Clone)";
				guihArrowDownClone.tag = "arrowDownTag";
				
				guihArrowDownClone.transform.parent = commandCenter.transform;
				
				ArrowGUIH arrowGUIH_component = guihArrowDownClone.GetComponent(typeof(ArrowGUIH)) as ArrowGUIH;
				arrowGUIH_component.enabled = true;
	
			}
		
		}
    }
	
	private void SetHelper3D(GameObject commandCenter){
        
        // The marker is found by its exact clone name under the command center. That name, set
        // below, lets a call with arrow false destroy it and lets a repeated true call skip making
        // a second one.
        if(!arrow){
			
			Transform existingArrow = commandCenter.transform.Find("GUIHArrow3D(Clone)");
			if(existingArrow != null)
				Destroy(existingArrow.gameObject);
			
		}else{
			
			Transform existingArrow = commandCenter.transform.Find("GUIHArrow3D(Clone)");
			if(existingArrow == null){
	        
				GameObject guihArrow3D = GameObject.Find("GUIHArrow3D");
				
				// A copy of the scene's GUIHArrow3D is placed at the command center's position and
				// rotation, then parented to it so it follows the center.
				GameObject guihArrow3DClone = Instantiate(guihArrow3D, commandCenter.transform.position, commandCenter.transform.rotation) as GameObject;
				guihArrow3DClone.name = "GUIHArrow3D(Clone)";
				guihArrow3DClone.tag = "arrow3DTag";
				
				guihArrow3DClone.transform.parent = commandCenter.transform;
				
				Arrow3DGUIH arrowGUIH_component = guihArrow3DClone.GetComponent(typeof(Arrow3DGUIH)) as Arrow3DGUIH;
				arrowGUIH_component.enabled = true;
	
			}
		
		}
    }
    
}
