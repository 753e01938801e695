/*
 * Each keypad divide press flips ON_SCREEN and sets the quest and tutorial flags to the same new
 * value.
 */
using UnityEngine;

public class ShowGUIDebug : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	  if (Input.GetKeyDown(KeyCode.KeypadDivide)){
		if(GUIProperties.ON_SCREEN){
			GUIProperties.ON_SCREEN = false;
			GUIProperties.QUESTS_ON_SCREEN=false;
			GUIProperties.TUTORIAL_ON_SCREEN=false;
		}
		else if(!GUIProperties.ON_SCREEN){
			GUIProperties.ON_SCREEN = true;
			GUIProperties.QUESTS_ON_SCREEN=true;
			GUIProperties.TUTORIAL_ON_SCREEN=true;
		}
	  }
	}
}
