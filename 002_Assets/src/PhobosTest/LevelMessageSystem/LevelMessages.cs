/*
 * Holds a reference to the level's current message object.
 */
using UnityEngine;

public class LevelMessages : MonoBehaviour {
	
	public GameObject currentMessage;
}
