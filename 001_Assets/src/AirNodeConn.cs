/*
 * One link of an air node: idConn holds the other node's id, distance its edge weight.
 */
using UnityEngine;

public class AirNodeConn {
	public int idConn;
	public float distance;
	public Vector3 position;
	public bool dinamicConn;
}
