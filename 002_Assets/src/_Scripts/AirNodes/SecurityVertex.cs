using UnityEngine;
using System.Collections;

/// <summary>
/// Places six nodes around CommandCenter. It links them to each other and each to its nearest free
/// global node, then adds them to allAirNodes.
/// </summary>
public class SecurityVertex : MonoBehaviour {

	// Gets
	private MasterLevel masterLevel;			// MasterLevel.
	private GameObject commandCenter;			// Command Center.
	private ArrayList commandCenterNodes = new ArrayList();	// All nodes around the Command Center.
	/// <summary>
	/// Each node sits 17 units out along one of the command center's local axes, both signs.
	/// </summary>
	private float distanceFromCC = 17f;			// Distance for surround the command center.
	
	// Sets
	public bool checkCommandCenter = false;	// Check if the command center is check, if false, begin to work to handle this surrounded.
	public bool allImported = false;			// Flag.
	
	private void Start () {		
		// Getting the command center GameObject and the instance for MasterLevel.cs		
		commandCenter = GameObject.Find("CommandCenter");
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;			
	}
	
	private void Update () {
		// Done in Update rather than Start, so the scene objects' Start calls, where
		// DodecaedroVertex fills allAirNodes, have already run. The flag limits it to one pass.
		if (!checkCommandCenter) {
			// 1.- First we need set the nodes.
			SetObjectNodes();
			
			// 2.- Now, we calculate the connections for each node and the command Center.
			SetCommandCenterConnections();
			checkCommandCenter = true;
		}	
	}
	
	// 1.- Create the nodes for process.
	private void SetObjectNodes(){
		GameObject commandCenterNodesParent = new GameObject();
		Vector3 upPos = commandCenter.transform.position + (commandCenter.transform.up * distanceFromCC);
		Vector3 downPos = commandCenter.transform.position - (commandCenter.transform.up * distanceFromCC);
		Vector3 forwardPos = commandCenter.transform.position + (commandCenter.transform.forward * distanceFromCC);
		Vector3 backPos = commandCenter.transform.position - (commandCenter.transform.forward * distanceFromCC);
		Vector3 rigthPos = commandCenter.transform.position + (commandCenter.transform.right * distanceFromCC);
		Vector3 leftPos = commandCenter.transform.position - (commandCenter.transform.right * distanceFromCC);
		
		commandCenterNodesParent.name = "commandCenterNodesParent";
		commandCenterNodesParent.transform.parent = transform.parent;
		
		// Ids 1001–1006 stay clear of the dodecahedron ids only while there are fewer than 51
		// layers: 51 layers reach id 1019.
		commandCenterNodes.Add(SetAirNode(upPos,1001,1000,commandCenterNodesParent.transform));
		commandCenterNodes.Add(SetAirNode(downPos,1002,1000,commandCenterNodesParent.transform));
		commandCenterNodes.Add(SetAirNode(forwardPos,1003,1000,commandCenterNodesParent.transform));
		commandCenterNodes.Add(SetAirNode(backPos,1004,1000,commandCenterNodesParent.transform));
		commandCenterNodes.Add(SetAirNode(rigthPos,1005,1000,commandCenterNodesParent.transform));
		commandCenterNodes.Add(SetAirNode(leftPos,1006,1000,commandCenterNodesParent.transform));
	}
	
	// This node is a wrapper for the other class, remember, the AirNode contains a hide gameobject related.
	private AirNode SetAirNode(Vector3 position, int id, int capa, Transform parent){
		AirNode node = new AirNode();
		node.id = id;
		node.capa = capa;
		node.position = position;
		GameObject sphereNode = new GameObject();
		sphereNode.transform.position = position;
		sphereNode.name = "ccNode";
		sphereNode.transform.parent = parent;
		node.sphereRelated = sphereNode;
		// Marks these as nodes made at run time.
		node.dinamicNode = true;
		return node;
	}
	
	// 2.- Now, we calculate the connections for each node and the command Center.
	// This step calculate the distances from node to node and from node to the masterLevel
	// unions, because the command center, are ONLY unions, not like an airnode, the unions are
	// created in the execution of the aplication, and for all that this node have ONE conex with
	// command center.
	// Notice that the command center have ONLY connected with the nodes that around and NOT with all
	// environment, if we conect the command center directly with the masterLevel, the node provides
	// to more connections that necessary, and the system confuse to the to calculate the paths.
	private void SetCommandCenterConnections(){
		RaycastHit hit;
		LayerMask mask = 1 << LayerMask.NameToLayer("Navigation");
		float distanceParts = 0f;
		float distanceTotal = Mathf.Infinity;
		AirNodeConn newConnection = new AirNodeConn();
		AirNodeConn newConnectionM = new AirNodeConn();
		// First for check all nodes for the CommandCenter.
		foreach(AirNode ccNode in commandCenterNodes){
			// The loop visits every ordered pair, so each clear pair gets an edge in both
			// directions.
			foreach(AirNode ccNode2 in commandCenterNodes){
				distanceParts = Vector3.Distance(ccNode.position,ccNode2.position);
				if (!Physics.Raycast(ccNode.position, (ccNode2.position - ccNode.position).normalized, out hit, (distanceParts-1f), mask)){
					if (!Physics.Raycast(ccNode2.position, (ccNode.position - ccNode2.position).normalized, out hit, (distanceParts-1f), mask)){
						AirNodeConn conn = new AirNodeConn();
						conn.distance = distanceParts;
						conn.dinamicConn = true;
						conn.idConn = ccNode2.id;
						conn.position = ccNode2.position;
						ccNode.connects.Add(conn);
					}
				}
			}
		}
		// Now, we hide the connection from ccNode with global nodes.
		foreach(AirNode ccNode in commandCenterNodes){
			foreach(AirNode globalNode in masterLevel.allAirNodes){
				distanceParts = Vector3.Distance(ccNode.position,globalNode.position);
				if (!Physics.Raycast(globalNode.position, (ccNode.position - globalNode.position).normalized, out hit, (distanceParts-1f), mask)){
					if (!Physics.Raycast(ccNode.position, (globalNode.position - ccNode.position).normalized, out hit, (distanceParts-1f), mask)){
						// Takes the nearest visible global node that has no dynamic link yet.
						// Since the chosen node is flagged below, no two cc nodes share a global
						// node. cc nodes are not in allAirNodes yet, so they are never candidates
						// here.
						if(distanceParts < distanceTotal && !globalNode.haveDinamicConn){
							distanceTotal = distanceParts;
							newConnection = new AirNodeConn();
							newConnection.distance = distanceTotal;
							newConnection.dinamicConn = true;
							newConnection.idConn = globalNode.id;
							newConnection.position = globalNode.position;
						}
					}
				}
			}
			// Now, we found out one connection for one node of  command Center, go to the node and put the connection.
			if(distanceTotal != Mathf.Infinity){
			ccNode.connects.Add(newConnection);
			ccNode.haveDinamicConn = true;
			// The reverse edge goes to the first node with that id.
			foreach(AirNode globalNode in masterLevel.allAirNodes){
				if(globalNode.id == newConnection.idConn){
					newConnectionM = new AirNodeConn();
					newConnectionM.distance = distanceTotal;
					newConnectionM.dinamicConn = true;
					newConnectionM.idConn = ccNode.id;
					newConnectionM.position = ccNode.position;
					globalNode.connects.Add(newConnectionM);
					globalNode.haveDinamicConn = true;
					break;
				}
			}
			}
			// Reset so the next cc node searches from scratch.
			distanceTotal = Mathf.Infinity;
		}
		// Final step, set the connection to the masterLevel.
		foreach(AirNode ccNode in commandCenterNodes){
			if(ccNode.connects.Count != 0){
				masterLevel.allAirNodes.Add(ccNode);
			}
		}
		allImported = true;		
		// Set only after the cc nodes are in allAirNodes.
		masterLevel.securityVertexOk = true;
	}
	
}
