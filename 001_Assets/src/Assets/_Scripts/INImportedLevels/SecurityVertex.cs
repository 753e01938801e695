/*
 * Adds six extra air nodes around the object named CommandCenter and ties them into the node graph
 * held by MasterLevel. On the first Update with checkCommandCenter false, SetObjectNodes places
 * the nodes 17 units out along the center's local up, down, forward, back, right and left axes.
 * SetCommandCenterConnections then links the six to each other, and each one to its nearest
 * unblocked existing node. Nodes with links are appended to masterLevel.allAirNodes, and
 * allImported and securityVertexOk are raised. The nearest-node search covers whatever allAirNodes
 * holds when that first Update runs.
 */
using UnityEngine;
using System.Collections;

public class SecurityVertex : MonoBehaviour 
{
	public bool checkCommandCenter;
	public bool allImported;
	
	/// <summary>
	/// Distance from the center to each extra node. Opposite nodes end up 34 apart, and nodes on
	/// neighbouring axes about 24.04 apart (17·√2).
	/// </summary>
	private float distanceFromCC = 17f;
	private MasterLevel masterLevel;
	private GameObject commandCenter;
	private ArrayList commandCenterNodes = new ArrayList();
	// Use this for initialization
	void Start() 
	{
		commandCenter = GameObject.Find("CommandCenter");
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}
	
	// Update is called once per frame
	void Update() 
	{
		
		// Runs the setup once. Clearing the flag runs it again and adds another six nodes to
		// commandCenterNodes.
		if (!checkCommandCenter)
		{
			SetObjectNodes();
			SetCommandCenterConnections();
			checkCommandCenter = true;
		}
	}
	
	//setea las coordenadas de los "Nodos externos"
	void SetObjectNodes()
	{
		GameObject commandCenterNodesParent = new GameObject();
			
		Vector3 up = commandCenter.transform.position + commandCenter.transform.up * distanceFromCC;
		Vector3 down = commandCenter.transform.position - commandCenter.transform.up * distanceFromCC;
		Vector3 forward = commandCenter.transform.position + commandCenter.transform.forward * distanceFromCC;
		Vector3 back = commandCenter.transform.position - commandCenter.transform.forward * distanceFromCC;
		Vector3 right = commandCenter.transform.position + commandCenter.transform.right * distanceFromCC;
		Vector3 left = commandCenter.transform.position - commandCenter.transform.right * distanceFromCC;

			
		commandCenterNodesParent.name = "commandCenterNodesParent";
		commandCenterNodesParent.transform.parent = this.transform.parent;
		
		commandCenterNodes.Add(SetAirNode(up, 1001, 1000, commandCenterNodesParent.transform));
		
		commandCenterNodes.Add(SetAirNode(down, 1002, 1000, commandCenterNodesParent.transform));
		
		commandCenterNodes.Add(SetAirNode(forward, 1003, 1000, commandCenterNodesParent.transform));
		
		commandCenterNodes.Add(SetAirNode(back, 1004, 1000, commandCenterNodesParent.transform));
		
		commandCenterNodes.Add(SetAirNode(right, 1005, 1000, commandCenterNodesParent.transform));
		
		commandCenterNodes.Add(SetAirNode(left, 1006, 1000, commandCenterNodesParent.transform));
	}
	
	/// <summary>
	/// Builds an AirNode marked as a dinamic node, whose sphereRelated object is a new empty
	/// GameObject named ccNode at the same position.
	/// </summary>
	AirNode SetAirNode(Vector3 position, int id, int capa, Transform parent)
	{
		AirNode ANode = new AirNode();
		
		ANode.id = id;
		ANode.capa = capa;
		ANode.position = position;
		GameObject ANodeObject = new GameObject();
		ANodeObject.transform.position = position;
		ANodeObject.name = "ccNode";
		ANodeObject.transform.parent = parent;
		ANode.sphereRelated = ANodeObject;
		ANode.dinamicNode = true;
		return ANode;
	}
	
	void SetCommandCenterConnections()
	{
		RaycastHit hit = new RaycastHit();
		LayerMask myLayerMask = 1 << LayerMask.NameToLayer("Navigation");
		
		float distance = 0f;
		float minDistance = Mathf.Infinity;
		
		AirNodeConn connect = new AirNodeConn();
		AirNodeConn connect2 = new AirNodeConn();
		
		
		
		// Links every ordered pair of the six nodes when both opposite rays, each distance - 1
		// long, hit nothing on the Navigation layer.
		foreach (AirNode CC_node in commandCenterNodes)
		{
			foreach (AirNode CC_other_node in commandCenterNodes)
			{
				distance = Vector3.Distance(CC_node.position, CC_other_node.position);
				if (!Physics.Raycast(CC_node.position, (CC_other_node.position - CC_node.position).normalized, out hit, distance-1, myLayerMask))
				{
					if (!Physics.Raycast(CC_other_node.position, (CC_node.position - CC_other_node.position).normalized, out hit, distance-1, myLayerMask))
					{
						AirNodeConn ANC = new AirNodeConn();
						ANC.distance = distance;
						ANC.dinamicConn = true;
						ANC.idConn = CC_other_node.id;
						ANC.position = CC_other_node.position;
						CC_node.connects.Add(ANC);
					}
				}
			}
		}
		
		// For each extra node, picks the closest existing node that is unblocked and has no
		// dinamic link yet, then links the two in both directions.
		foreach (AirNode CC_node in commandCenterNodes)
		{
			foreach (AirNode allAirNodes in masterLevel.allAirNodes)
			{
				distance = Vector3.Distance(CC_node.position, allAirNodes.position);
				if (!Physics.Raycast(allAirNodes.position, (CC_node.position - allAirNodes.position).normalized, out hit, distance-1, myLayerMask))
				{
					if (!Physics.Raycast(CC_node.position, (allAirNodes.position - CC_node.position).normalized, out hit, distance-1, myLayerMask))
					{
						// Once an existing node gets a dinamic link it fails this test, so each
						// existing node receives at most one link from this pass.
						if (distance < minDistance && allAirNodes.haveDinamicConn == false)
						{
							minDistance = distance;
							
							connect = new AirNodeConn();
							connect.distance = minDistance;
							connect.dinamicConn = true;
							connect.idConn = allAirNodes.id;
							connect.position = allAirNodes.position;
						}
					}
				}
			}
			
			// minDistance stays infinite when nothing qualified. In that case no link is added,
			// and the connect value left from an earlier node is ignored.
			if (minDistance < Mathf.Infinity)
			{
				CC_node.connects.Add(connect);
				CC_node.haveDinamicConn = true;
			}
			
			
			// Finds the chosen node by id and stops at the first match to add the reverse link.
			foreach (AirNode allAirNodes in masterLevel.allAirNodes)
			{
				if (minDistance < Mathf.Infinity && allAirNodes.id == connect.idConn)
				{
					connect2 = new AirNodeConn();
					connect2.distance = minDistance;
					connect2.dinamicConn = true;
					connect2.idConn = CC_node.id;
					connect2.position = CC_node.position;
					allAirNodes.connects.Add(connect2);
					allAirNodes.haveDinamicConn = true;
					break;
				}
			}
			// Reset so that the next extra node starts its own search.
			minDistance = Mathf.Infinity;
		}
		
		// The extra nodes are registered only now, so the search above never picks one extra node
		// for another.
		foreach (AirNode CC_node in commandCenterNodes)
		{
			if (CC_node.connects.Count != 0)
			{
				masterLevel.allAirNodes.Add(CC_node);
			}
		}
		allImported = true;
		masterLevel.securityVertexOk = true;
	}
}
