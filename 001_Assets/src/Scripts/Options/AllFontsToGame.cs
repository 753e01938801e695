/*
 * Holds three inspector-assigned font arrays; PauseGame picks from arial by screen height.
 */
using UnityEngine;

public class AllFontsToGame : MonoBehaviour {	
	public Font[] arial;
	public Font[] comic;
	public Font[] agency;	
}
