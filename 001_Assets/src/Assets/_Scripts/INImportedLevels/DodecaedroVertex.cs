/*
 * Builds a graph of air navigation nodes on nested shells shaped like regular dodecahedra, with
 * one shell for each entry of proportionsCapas. For each layer, Start creates twenty nodes under a
 * new parent and rotates that parent about the Y axis. It then refreshes the node positions, links
 * nearest neighbours inside the layer with raycast-checked connections, and stores the layer in
 * capas. Once every layer exists, matching vertices of neighbouring layers are linked. Nodes that
 * have connections are pushed into MasterLevel.allAirNodes, and allAirNodesOk is raised so other
 * code can tell the node list is complete.
 */
using UnityEngine;
using System.Collections;

public partial class DodecaedroVertex : MonoBehaviour 
{
	/// <summary>
	/// One scale factor per layer. Its length sets how many layers are built, and
	/// rotationAngleCapas must hold at least as many entries because it is indexed by the same
	/// layer number.
	/// </summary>
	public float[] proportionsCapas;
	public float[] rotationAngleCapas;
	
	/// <summary>
	/// Each element is the ArrayList of AirNode objects for one layer. Every layer uses the same
	/// vertex order, and SetConnectionsInterCapas relies on that to pair nodes by index.
	/// </summary>
	private ArrayList capas = new ArrayList();
	float coordA; // coordenada base, el elemento más chiquito
	float coordB;
	float coordC;
	MasterLevel masterLevel;
	/// <summary>
	/// Shared counter for node ids. It is not reset between layers, so layer k gets ids 20k to
	/// 20k+19.
	/// </summary>
	int ids = 0;

	// Use this for initialization
	void Start() 
	{
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		for (int capa = 0; capa < proportionsCapas.Length; capa++)
		{
			GameObject parent = new GameObject();
			parent.name = "dodecaedro_" + capa;
			parent.transform.parent = this.transform.parent;
			// With proportion 10 the values are coordA = 10, coordB ≈ 16.18 and coordC ≈ 6.18. The
			// twenty points below are the cube corners (±A,±A,±A) plus the cyclic permutations of
			// (0,±C,±B), which is the vertex set of a regular dodecahedron.
			coordA = 1 * proportionsCapas[capa];
			coordB = (1 + Mathf.Sqrt(5)) / 2;
			coordC = 1 / coordB;

			// coordC is derived from the unscaled coordB, so it has to be computed before this
			// scaling.
			coordB *= proportionsCapas[capa];
			coordC *= proportionsCapas[capa];
			
			// estaba generando un ERROR con los List<Vector3>. 
			ArrayList vertex = new ArrayList();

			vertex.Add(SetAirNode(coordA, coordA, coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordA, coordA, -coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordA, -coordA, -coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordA, -coordA, -coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordA, -coordA, coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordA, coordA, coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordA, -coordA, coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordA, coordA, -coordA, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(0f, coordC, coordB, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(0f, coordC, -coordB, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(0f, -coordC, -coordB, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(0f, -coordC, coordB, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordC, coordB, 0f, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordC, -coordB, 0f, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordC, -coordB, 0f, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordC, coordB, 0f, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordB, 0f, coordC, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(coordB, 0f, -coordC, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordB, 0f, -coordC, ids, capa, parent.transform));
			ids++;
			vertex.Add(SetAirNode(-coordB, 0f, coordC, ids, capa, parent.transform));
			ids++;
			
			// ResetPositions then reads positions back from the scene objects, so the checks below
			// use wherever those objects sit after this rotation.
			parent.transform.rotation = Quaternion.AngleAxis(rotationAngleCapas[capa], Vector3.up);
			ResetPositions(vertex);
			CheckConnectionsOnSolid(vertex);
			capas.Add(vertex);
		}
		
		// Runs only after the loop, because it needs every layer to be in capas.
		SetConnectionsInterCapas();
		
		SetAirNodesToMasterLevel();
		
		// Set last, after the nodes have been registered.
		masterLevel.allAirNodesOk = true;
	}
	
	// Update is called once per frame
	void Update() {}
	
	/// <summary>
	/// Copies each node's sphereRelated world position into node.position. Later distances and
	/// raycasts use node.position, not the scene objects.
	/// </summary>
	void ResetPositions(ArrayList vertex)
	{
		foreach (AirNode node in vertex)
		{
			node.position = node.sphereRelated.transform.position;
		}
	}
	
	
	//Controlo que no existan colisiones en todas las direcciones.
	void CheckConnectionsOnSolid(ArrayList vertex)
	{
		// There are two passes. The first finds the smallest distance between any two distinct
		// nodes of the layer, and the second links every ordered pair whose distance is within 1
		// unit of that minimum. With proportion 10, (0, 6.18, 16.18) and (0, -6.18, 16.18) are
		// about 12.36 apart, so pairs between 11.36 and 13.36 apart are linked.
		RaycastHit hit = new RaycastHit();
		// Only colliders on the Navigation layer can block a link.
		LayerMask myLayerMask = 1 << LayerMask.NameToLayer("Navigation");
		float MinDistance = Mathf.Infinity;
		
		foreach (AirNode item1 in vertex)
		{
			foreach (AirNode item2 in vertex)
			{
				if (item1 != item2)
				{
					if (MinDistance > Vector3.Distance(item1.position, item2.position))
						MinDistance = Vector3.Distance(item1.position, item2.position);
				}
			}
		}
		
		foreach (AirNode item1 in vertex)
		{
			foreach (AirNode item2 in vertex)
			{
				if (item1 != item2)
				{
					if ( Vector3.Distance(item1.position, item2.position) >= MinDistance-1 && Vector3.Distance(item1.position, item2.position) <= MinDistance+1)
					{
						AirNodeConn ANConn = new AirNodeConn();
						ANConn.idConn = item2.id;
						// The stored distance is the layer minimum, not the exact distance of this
						// pair.
						ANConn.distance = MinDistance;
						ANConn.position = item2.position;
						ANConn.dinamicConn = false;
						// The link is kept only if rays cast in both directions, each MinDistance
						// - 1 long, hit nothing. Each pair is visited in both orders, so both
						// nodes get an entry for each other, or neither does.
						if (!Physics.Raycast(item1.position, (item2.position - item1.position).normalized, out hit, MinDistance-1, myLayerMask))
						{
							if (!Physics.Raycast(item2.position, (item1.position - item2.position).normalized, out hit, MinDistance-1, myLayerMask))
							{
								item1.connects.Add(ANConn);
							}
						}
					}
				}
			}
		}
	}
	
	void SetConnectionsInterCapas()
	{
		RaycastHit hit = new RaycastHit();
		LayerMask myLayerMask = 1 << LayerMask.NameToLayer("Navigation");
		
		// Pairs the node at index id in each layer with the same index in the next layer, in both
		// directions, when the rays are not blocked. capas[0] is read, so at least one layer must
		// exist. With a single layer the inner loop does nothing.
		for (int id = 0; id < (capas[0] as ArrayList).Count; id++)
		{
			float distance;
			
			for (int indexCapa = 0; indexCapa < capas.Count-1; indexCapa++)
			{
				//Aca la idea es ""targetear"" un nodo específico de mi capa de abajo.
				AirNode ANode =  (capas[indexCapa] as ArrayList)[id] as AirNode;
				
				AirNode ANodeSuperior =  (capas[indexCapa+1] as ArrayList)[id] as AirNode;
		
				// Unlike the in-layer links, this stores the real distance between the two nodes.
				distance = Vector3.Distance(ANode.position, ANodeSuperior.position);
				AirNodeConn ANConn = new AirNodeConn();
				ANConn.distance = distance;
				ANConn.idConn = ANodeSuperior.id;	
				ANConn.position = ANodeSuperior.position;
				ANConn.dinamicConn = false;
				AirNodeConn ANConnSuperior = new AirNodeConn();
				ANConnSuperior.distance = distance;
				ANConnSuperior.idConn = ANode.id;						
				ANConnSuperior.position = ANode.position;
				ANConnSuperior.dinamicConn = false;
				if (!Physics.Raycast(ANode.position, (ANodeSuperior.position - ANode.position).normalized, out hit, distance-1, myLayerMask))
				{
					if (!Physics.Raycast(ANodeSuperior.position, (ANode.position - ANodeSuperior.position).normalized, out hit, distance-1, myLayerMask))
					{						
						ANode.connects.Add(ANConn);
						ANodeSuperior.connects.Add(ANConnSuperior);
					}
				}
			}
		}
	}
	
	void ConnectsAllNodes()
	{
		RaycastHit hit = new RaycastHit();
		LayerMask myLayerMask = 1 << LayerMask.NameToLayer("Navigation");
		
		foreach (ArrayList vertex in capas)
		{
			foreach (AirNode item1 in vertex)
			{
				foreach (ArrayList vertex2 in capas)
				{
					foreach (AirNode item2 in vertex2)
					{
						float distance = Vector3.Distance(item1.position, item2.position);

						if (!Physics.Raycast(item1.position, (item2.position - item1.position).normalized, out hit, distance-1, myLayerMask))
						{
							if (!Physics.Raycast(item2.position, (item1.position - item2.position).normalized, out hit, distance-1, myLayerMask))
							{
								AirNodeConn ANConn = new AirNodeConn();
								ANConn.idConn = item2.id;
								ANConn.distance = distance;
								ANConn.position = item2.position;
								item1.connects.Add(ANConn);
							}
						}
					}
				}
			}
		}
	}
	
	void SetAirNodesToMasterLevel()
	{
		foreach (ArrayList vertex in capas)
		{
			foreach (AirNode item1 in vertex)
			{
				// Nodes left without any connection are not registered with MasterLevel.
				if (item1.connects.Count != 0)
				{
					masterLevel.allAirNodes.Add(item1);
				}
			}
		}
	}
}
