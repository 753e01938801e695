/*
 * Fills the given square matrix in place from each node's connection list, writing the connection
 * distance for linked pairs and -1 for unlinked pairs and the diagonal.
 */
using UnityEngine;
using System.Collections;


public class DijkstraUtils {

	
	// Create and anstructure the Adyacence Matrix, to run the Djiskstra algorithm.
	public static float[,] CreateAdyacenceMatrix(float[,] matrix, ArrayList graph){
		
		AirNode node1;
		AirNode node2;
		float distanciaC = -1;
		for(int i=0;i<graph.Count;i++){
			node1 = new AirNode();
			node1 = graph[i] as AirNode;
			for(int j=0;j<graph.Count;j++){
				if(i!=j){
					node2 = new AirNode();
					node2 = graph[j] as AirNode;
					foreach(AirNodeConn conn in node1.connects){								
						if(node2.id == conn.idConn){
							distanciaC = conn.distance;
							break;
						}
						// Reached only when this connection does not match, so the value stays -1
						// unless a later connection matches.
						distanciaC = -1;
					}
					matrix[i,j] = distanciaC;
				}else{
					matrix[i,j] = -1;
				}
			}
		}	
		return matrix;
	}

}
