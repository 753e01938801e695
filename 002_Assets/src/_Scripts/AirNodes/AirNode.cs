using UnityEngine;
using System.Collections;

/// <summary>
/// Graph vertex for air navigation. Ids must be unique within allAirNodes, because connections find
/// their target only by id.
/// </summary>
public class AirNode {
	
	public int id;							// Identification of each AirNode.
	public int capa;						// Substructure identification, this give the information of one layer or level of the node.
	public Vector3 position;				// Position of each node
	public ArrayList connects = new ArrayList(); // Nodes related with this. Each element is AirNodeConn.
	public GameObject sphereRelated;		// Node to order by Raycasting and other posibilities.
	public bool dinamicNode;				// If the system consider this node as a dinamicNode or node created on run-time. 
	public bool haveDinamicConn;			// If the node have dinamicConnections.
	
}
