/*
 * Holds the two outcome flags that each mission overlay checks, so it can stand aside for the
 * other.
 */
using UnityEngine;

public class MissionState : MonoBehaviour 
{
	public bool missionSuccess;
	public bool missionFail;
}
