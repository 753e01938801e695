/*
 * Static globals: the 1024x768 base size that GUI layouts scale from, and flags such as ON_SCREEN
 * that OnGUI code checks before drawing or acting.
 */
using UnityEngine;

public class GUIBaseResolution {

	public static float WIDTH = 1024;
	public static float HEIGHT = 768;
	
}


public class GUIProperties {	
	
	public static bool ON_SCREEN = true;
	public static bool FUNCTIONS_ACTIVE = true;
	public static bool QUESTS_ON_SCREEN = true;
	public static bool TUTORIAL_ON_SCREEN = true;
	
	
}
