using UnityEngine;
using System.Collections;

/// <summary>
/// Builds one dodecahedron of AirNodes for each entry of proportionsCapas. It links edges within
/// each layer, then links same-index vertices of adjacent layers, and hands the connected nodes to
/// MasterLevel.
/// </summary>
public class DodecaedroVertex : MonoBehaviour {
	
	// Gets
	public float[] proportionsCapas;
	/// <summary>
	/// Indexed in step with proportionsCapas, so it needs at least as many entries.
	/// </summary>
	public float[] rotationAngleCapas;
	private ArrayList capas = new ArrayList();
	private MasterLevel masterLevel;
	
	// Sets
	private int ids = 0;
	private float coordA;
	private float coordB;
	private float coordC;
	
	private void Start () {
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		for(int i=0; i<proportionsCapas.Length; i++){
			GameObject currentParentNode = new GameObject();
			currentParentNode.name = "dodecaedro_"+i;
			currentParentNode.transform.parent = transform.parent;
			coordA = 1f*proportionsCapas[i];
			// coordB is the golden ratio φ ≈ 1.618 and coordC is 1/φ ≈ 0.618. With ±1 these give
			// the 20 dodecahedron vertices. For proportion 10: coordA 10, coordB ≈ 16.18, coordC ≈
			// 6.18, and the edge length ≈ 12.36.
			coordB = ((1+Mathf.Sqrt(5))/2);
			coordC = 1f/coordB;
			coordB = coordB*proportionsCapas[i];
			coordC = coordC*proportionsCapas[i];
			ArrayList tempParent = new ArrayList();
			// ids keeps counting across layers, so layer i gets ids 20i..20i+19. The vertex order
			// must stay the same in every layer, because SetConnectionsInterCapas pairs vertices
			// by index.
			tempParent.Add(SetAirNode(coordA,coordA,coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordA,coordA,-coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordA,-coordA,-coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordA,-coordA,-coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordA,-coordA,coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordA,coordA,coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordA,-coordA,coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordA,coordA,-coordA,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(0f,coordC,coordB,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(0f,coordC,-coordB,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(0f,-coordC,-coordB,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(0f,-coordC,coordB,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordC,coordB,0f,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordC,-coordB,0f,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordC,-coordB,0f,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordC,coordB,0f,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordB,0f,coordC,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(coordB,0f,-coordC,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordB,0f,-coordC,ids,i,currentParentNode.transform)); ids++;
			tempParent.Add(SetAirNode(-coordB,0f,coordC,ids,i,currentParentNode.transform)); ids++;			
			// The children are already placed, so this turns the whole layer about the up axis
			// through the parent's pivot. node.position still holds the unrotated coordinates
			// until ResetPositions.
			currentParentNode.transform.rotation = Quaternion.AngleAxis(rotationAngleCapas[i], Vector3.up);
			// Must follow the rotation, so that edges and raycasts use the rotated world
			// positions.
			ResetPositions(tempParent);			
			CheckConnectionsOnSolid(tempParent);
			capas.Add(tempParent);
		}
		// Runs only after every layer exists, since it pairs layer j with layer j+1.
		SetConnectionsInterCapas();
		
		// When we established all connection so far, clean and set the nodes.
		SetAirNodesToMasterLevel();
		// Set only after allAirNodes holds every connected node.
		masterLevel.allAirNodesOk = true;
		
	}
	
	private void Update () {
		
	}
	
	// Create AirNode objects and set it with some values, and create the GameObject that is on the world
	// and is related with this node.
	private AirNode SetAirNode(float xAxe,float yAxe,float zAxe, int id,int capa,Transform parent){
		AirNode node = new AirNode();
		node.id = id;
		node.capa = capa;
		node.position = new Vector3(xAxe,yAxe,zAxe);
		// An empty object that only carries a transform, so the parent's rotation moves the node's
		// point.
		GameObject sphereNode = new GameObject();
		sphereNode.transform.position = new Vector3(xAxe,yAxe,zAxe);
		sphereNode.name = capa + "_" + id;
		sphereNode.transform.parent = parent;
		node.sphereRelated = sphereNode;
		node.dinamicNode = false;
		return node;
	}
	
	// Reset the position of all nodes, with the same position that we see inside the editor (Connectors_C).
	private void ResetPositions(ArrayList vertex){
		foreach(AirNode node in vertex){
			node.position = node.sphereRelated.transform.position;
		}
	}
	
	// Function for check the connections for each node in the solid.
	// Eg. if we have a 5th dimension solid, this is a wire solid, this function establish for each vertex 
	// the posibles connections on the same level of depth. For example, if we have a wire solid draw in our minds,
	// this function is to check the connections of this solid, not the connections with other solid of same type and same level.
	// Fortunatelly in our case, all vertex have the same density of connections.
	private void CheckConnectionsOnSolid(ArrayList vertex){
		// A single-layer mask, so the raycasts only see Navigation colliders.
		RaycastHit hit;
		LayerMask mask = 1 << LayerMask.NameToLayer("Navigation");
		// The first pass finds the shortest vertex gap, which for a regular solid is the edge
		// length.
		float distanceStatic = Mathf.Infinity;
		// Calculation.
		foreach(AirNode node1 in vertex){
			foreach(AirNode node2 in vertex){
				if(node1!=node2){
					if(distanceStatic>Vector3.Distance(node1.position,node2.position)){
						distanceStatic=Vector3.Distance(node1.position,node2.position);
					}
				}
			}
		}
		// Pairs within ±1 of the edge length are linked. The next gap, the face diagonal, is φ
		// times the edge: 12.36 against 20 at proportion 10. Below a proportion of about 1.31 the
		// window also catches diagonals.
		foreach(AirNode node1 in vertex){
			foreach(AirNode node2 in vertex){
				if(node1!=node2){	// Avoid check the same node.
					if(Vector3.Distance(node1.position,node2.position)>= distanceStatic-1f  && Vector3.Distance(node1.position,node2.position)<= distanceStatic+1f){	// Avoid a connection with the same node, and no check a node that is not to near.
						AirNodeConn conn = new AirNodeConn();
						conn.idConn = node2.id;
						// Every edge in a layer stores the shortest gap, not its own measured
						// distance.
						conn.distance = distanceStatic;
						conn.position = node2.position;
						conn.dinamicConn = false;
						// Both rays must be clear. Only node1's side is added here; the reverse
						// edge is added when the loop reaches node2 as node1, with the same two
						// rays.
						if (!Physics.Raycast(node1.position, (node2.position - node1.position).normalized, out hit, (distanceStatic-1f), mask)){	// If not exist obtrusion
							if (!Physics.Raycast(node2.position, (node1.position - node2.position).normalized, out hit, (distanceStatic-1f), mask)){	// Double check
								node1.connects.Add(conn);											// Establish the conexion in this case in v1 to v0
							}
						}
					}
				}
			}
		}
	}
	
	// Now, take the all nodes and check the connections between levels.
	// This is completly related with Cell.
	// In other proyect, as our CellBody, maybe this check not be necesary.
	private void SetConnectionsInterCapas(){
		RaycastHit hit;
		LayerMask mask = 1 << LayerMask.NameToLayer("Navigation");
		// capas must be non-empty, because capas[0] gives the vertex count. Vertex i of layer j
		// links to vertex i of layer j+1, so every layer needs the same count and order.
		for(int i=0; i<(capas[0] as ArrayList).Count; i++){
			for(int j=0; j<capas.Count-1; j++){
				AirNode node1 = new AirNode();
				node1 = (capas[j] as ArrayList)[i] as AirNode;
				AirNode node2 = new AirNode();
				node2 = (capas[j+1] as ArrayList)[i] as AirNode;
				float distance = Vector3.Distance(node1.position,node2.position);
				AirNodeConn conn = new AirNodeConn();
				conn.distance = distance;
				conn.idConn = node2.id;
				conn.position = node2.position;
				conn.dinamicConn = false;
				AirNodeConn conn2 = new AirNodeConn();
				conn2.distance = distance;
				conn2.idConn = node1.id;
				conn2.position = node1.position;
				conn2.dinamicConn = false;
				// Both directions are added together, and only when both rays are clear.
				if (!Physics.Raycast(node1.position, (node2.position - node1.position).normalized, out hit, (distance-1f), mask)){
					if (!Physics.Raycast(node2.position, (node1.position - node2.position).normalized, out hit, (distance-1f), mask)){
						node1.connects.Add(conn);
						node2.connects.Add(conn2);
					}
				}
			}
		}
	}
	
	// Move from VertexClass to MasterLevelClass.
	private void SetAirNodesToMasterLevel(){	
		// Nodes with no connection are left out of the shared graph.
		foreach(ArrayList capa in capas){
			foreach(AirNode node in capa){
				if(node.connects.Count!=0){
					masterLevel.allAirNodes.Add(node);
				}
			}
		}
	}
	
}
