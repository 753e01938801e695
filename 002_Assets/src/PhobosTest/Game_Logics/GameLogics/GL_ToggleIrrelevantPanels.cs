/*
 * On its input event, enables or disables every KK_HUDObject on GUIHAlphaToIrrelevant according to
 * bShow. It then stays inactive regardless of loop and sends no output.
 */
using UnityEngine;

public class GL_ToggleIrrelevantPanels : GameLogic {
	
	//LOGIC VARS
		public bool bShow;
	

		
	public void HandlerEvent(string eventInput){

		if (eventInput == input){
			if(active_gl == false){
				ToggleIrrelevantPanels();
				active_gl = true;
			}
		}
	
	}


	private void ToggleIrrelevantPanels(){
		
		GameObject guihAlphaToIrrelevantGO = GameObject.Find("GUIHAlphaToIrrelevant");
		
		KK_HUDObject[] kk_HUDObjects = guihAlphaToIrrelevantGO.GetComponents<KK_HUDObject>();


		foreach(KK_HUDObject kk_HUD in kk_HUDObjects){
			
			kk_HUD.enabled = bShow;
		}
		
	}
	
}
