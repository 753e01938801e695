using UnityEngine;

public class NBProperties : MonoBehaviour {
	
	//The nanobot nome
	public string nanoName= null;
	public string nanoFamilyName;
	public int nanofamilyIndex;
	public bool isAveriated;
	public int costATPPoints;
	public int recycleATPPoints;
	public string initCellPositionName=null;
	
	// Nanobot life points
	public int lifePoints = 15;
	public bool isAlive = true;
	public float veloc = 0.3f;
	
	//Target of the nanobot
	public GameObject targetRelated;
	
	
	public bool onLisosoma;
	
	//Nano properties distance to switch animation to GUI
	public static float switchToGUIDistanceCamera = 40f;
	
}
