/*
 * Holds one route between two node ids, with matching id and point arrays.
 */
using UnityEngine;

public class BestAirPath {
	
	public int idInit;
	public int idFinal;
	public int[] pathIds;
	public Vector3[] pathPoints;

}
