/*
 * A vertex of the air-path graph: its id, position and a list of AirNodeConn links.
 */
using UnityEngine;
using System.Collections;

public class AirNode {
	// Properties
	public int id;
	public int capa;
	public ArrayList connects = new ArrayList();
	public Vector3 position;
	public GameObject sphereRelated;
	public bool dinamicNode;
	public bool haveDinamicConn;
}
