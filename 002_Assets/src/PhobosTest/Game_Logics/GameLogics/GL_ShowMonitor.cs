/*
 * On its input event, enables every KK_HUDObject on GUIHMonitor when bShow is set, or else sets
 * bUseAnimationOut on each. It then stays inactive regardless of loop and sends no output.
 */
using UnityEngine;

public class GL_ShowMonitor : GameLogic {
	
	//LOGIC VARS
		public bool bShow;
	

		
	public void HandlerEvent(string eventInput){

		if (eventInput == input){
			if(active_gl == false){
				ShowMonitor();
				active_gl = true;
			}
		}
	
	}


	private void ShowMonitor(){
		
		GameObject guihMonitorGO = GameObject.Find("GUIHMonitor");
		
		KK_HUDObject[] kk_HUDObjects = guihMonitorGO.GetComponents<KK_HUDObject>();


		foreach(KK_HUDObject kk_HUD in kk_HUDObjects){

			if(bShow){
				kk_HUD.enabled = bShow;
			}else{
				kk_HUD.bUseAnimationOut = true; //se activan las animaciones para hacer visual la desaparición
			}

		}
		
	}
	
}
