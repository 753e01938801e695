/*
 * Builds the edge-weight matrix for the air-node search from each node's connection list.
 */
using UnityEngine;
using System.Collections;

public class DijkstraUtils {
	public DijkstraUtils() {
	}

	/// <summary>
	/// Fills and returns the passed matrix, which must be at least Count square: [i, j] is the
	/// distance of node i's first connection to node j's id, else -1, including on the diagonal.
	/// </summary>
	public static float[,] CreateAdyacenceMatrix(float[,] matrix, ArrayList graph) {
		AirNode auxNode;
		AirNode auxNode2;
		float AMNC = -1;
		for (int i = 0; i < graph.Count; i++){
			auxNode = new AirNode();
			auxNode = (AirNode)graph[i];
			for (int j = 0; j < graph.Count; j++) {
				if(i == j) {
					matrix[i, j] = -1;
				} else {
					auxNode2 = new AirNode();
					auxNode2 = (AirNode)graph[j];
					AMNC = -1;
					foreach(AirNodeConn eachNodeConn in auxNode.connects) {
						if(auxNode2.id == eachNodeConn.idConn) {
							AMNC = eachNodeConn.distance;
							break;
						} else {
							AMNC = -1;
						}
					}
					matrix[i, j] = AMNC;
				}
			}
		}
		return matrix;
	} 
}
