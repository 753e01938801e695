/*
 * Result of one path search: node ids and positions ordered from idInit to idFinal.
 */
using UnityEngine;

public class BestAirPath {
	public Vector3[] pathPoints;
	public int idInit;
	public int idFinal;
	public int[] pathIds;
}
