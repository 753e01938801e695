using UnityEngine;

/// <summary>
/// One-way edge. The reverse direction is a separate AirNodeConn held by the other node.
/// </summary>
public class AirNodeConn {
	
	public int idConn;		// Id of destiny
	public float distance;	// Distance from current Node to destiny
	public Vector3 position;// Position of destiny node
	public bool dinamicConn;// If the connection is created on run-time
	
}
