/*
 * Merges the hover flags written by individual GUI widgets into isMouseOnGUI each frame; it is
 * true while any of them is set.
 */
using UnityEngine;

public class MouseOnGUI : MonoBehaviour {	
	public bool isMouseOnGUI;
	public bool isMouseClickOnGUI;
	public bool visor0OnMouse;
	public bool visor1OnMouse;
	public bool visor2OnMouse;
	public bool visor3OnMouse;
	public bool nanobotBtn1OnMouse;
	public bool nanobotBtn2OnMouse;
	public bool nanobotBtn3OnMouse;
	public bool nanobotBtnROnMouse;
	public bool skillNB3OnMouse_1;// skill 1
	public bool skillNB3OnMouse_2;// skill 2
	public bool adjustCameraOnMouse;

	void Update(){
		// Each flag keeps its last value until its widget clears it; isMouseClickOnGUI is not part
		// of this check.
		if(visor0OnMouse || visor1OnMouse || visor2OnMouse || visor3OnMouse 
			|| nanobotBtn1OnMouse || nanobotBtn2OnMouse || nanobotBtn3OnMouse || nanobotBtnROnMouse
			|| adjustCameraOnMouse || skillNB3OnMouse_1 || skillNB3OnMouse_2){
			isMouseOnGUI = true;
		} else {
			isMouseOnGUI = false;
		}
	}
}
