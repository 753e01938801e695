/*
 * Per-nanobot data read and written by other scripts; switchToGUIDistanceCamera is a single static
 * value shared by all instances.
 */
using UnityEngine;

public class NBProperties : MonoBehaviour {
	public string nanoName;
	public string nanoFamilyName;
	public int nanofamilyIndex;
	
	public bool isAveriated;
	
	public static float switchToGUIDistanceCamera = 40.0f;
	
	public int costATPPoints;
	public int recycleATPPoints;
	
	public string initCellPositionName;
	
	public GameObject targetRelated;
	
	public bool onLisosoma;
	
	public int lifePoints = 15;
	
	public bool isAlive = true;
	
	public float veloc = 0.3f;
}
