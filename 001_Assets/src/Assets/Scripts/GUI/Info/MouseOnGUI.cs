/*
 * Each frame, combines the per-button hover flags, which other scripts set, into isMouseOnGUI; it
 * is true while any one of them is set.
 */
using UnityEngine;

public class MouseOnGUI : MonoBehaviour {

	public bool isMouseOnGUI, isMouseClickOnGUI;
	public bool visor0OnMouse, visor1OnMouse, visor2OnMouse, visor3OnMouse, 
				nanobotBtn1OnMouse, nanobotBtn2OnMouse, nanobotBtn3OnMouse, nanobotBtnROnMouse, 
				skillNB3OnMouse_1, skillNB3OnMouse_2, createVirusBtnOnMouse, createBacteriaBtnOnMouse, cleanBtnOnMouse,
				adjustCameraOnMouse;

	void Update () 
	{
		// A new hover flag counts only once it is added to this condition.
		if( visor0OnMouse || visor1OnMouse || visor2OnMouse || visor3OnMouse || 
			nanobotBtn1OnMouse || nanobotBtn2OnMouse || nanobotBtn3OnMouse ||
			nanobotBtnROnMouse || adjustCameraOnMouse || skillNB3OnMouse_1  || skillNB3OnMouse_2 ||
			createVirusBtnOnMouse || createBacteriaBtnOnMouse || cleanBtnOnMouse)
		{
			isMouseOnGUI = true;
		}
		else
		{
			isMouseOnGUI = false;
		}
	}

}
