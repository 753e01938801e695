/*
 * Base screen size; scripts divide camera pixel height by HEIGHT.
 */
using UnityEngine;

public class GUIBaseResolution {
	
	public static float WIDTH = 1024;
	public static float HEIGHT = 768;
	
}
