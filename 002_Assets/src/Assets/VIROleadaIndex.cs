/*
 * Holds the wave index that AppearVirus assigns to each spawned virus.
 */
using UnityEngine;

public class VIROleadaIndex : MonoBehaviour {
	
	public int oleadaIndex = 0;
}
