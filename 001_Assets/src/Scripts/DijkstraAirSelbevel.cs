/*
 * Computes, on request, shortest air routes between one chosen node and every other air node, and
 * stores them on the parent MasterLevel. Once the level's vertices are imported, Update sizes the
 * arrays from masterLevel.allAirNodes. Each request then moves the chosen node to index 0, builds
 * the distance matrix, runs Dijkstra into D, and starts one coroutine per node. Each coroutine
 * walks D backwards and saves a BestAirPath. pendingPaths blocks a new request until every
 * coroutine has ended, because they all read the shared matrix, D and graphs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class DijkstraAirSelbevel : MonoBehaviour {
	float[,] matrix;
	float[] C;
	/// <summary>
	/// D[i] is the best known distance from index 0; -1 means not reached yet.
	/// </summary>
	float[] D;
	int rank;
	MasterLevel masterLevel;
	public bool calculateAPath;
	public int nodeToCalculate;
	public bool initializeVars; 

	ArrayList graphs = new ArrayList();
	int pendingPaths;

	void Start () {
		masterLevel = transform.parent.GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	void Update () {
		if(!masterLevel.securityVertex.allImported) {
			return;
		}
		if(!initializeVars) {
			graphs = masterLevel.allAirNodes;
			rank = graphs.Count;
			matrix = new float[rank, rank];
			C = new float[rank];
			D = new float[rank];
			
			initializeVars = true;
		}
		// A search starts only when no earlier path coroutine still reads matrix and D;
		// calculateAPath is cleared even when the node is unknown or was already calculated.
		if(calculateAPath && pendingPaths == 0) {
			if(CheckNodeExistence(nodeToCalculate) && !CheckExistPath(nodeToCalculate)) {
				OrderGraph(nodeToCalculate);
				matrix = DijkstraUtils.CreateAdyacenceMatrix(matrix, graphs);
				Initialize_C_And_D_Vectors();
				RunDijkstra();
				RetrieveAllPaths();
				masterLevel.airDijkstrasCalculated.Add(nodeToCalculate);
			}
			calculateAPath = false;
		}
	}

	bool CheckNodeExistence(int nodeObjetive) {
		bool exist = false;
		AirNode auxNode;
		foreach(AirNode eachNode in graphs) {
			auxNode = (AirNode)eachNode;
			if(nodeObjetive == auxNode.id) {
				exist = true;
				break;
			}
		}
		return exist;
	}

	/// <summary>
	/// Swaps the node with this id into index 0, which every later step treats as the source; if it
	/// is already at index 0, nothing moves.
	/// </summary>
	void OrderGraph (int nodeObjetive) {
		AirNode auxNode; 
		AirNode auxNode2; 
		
		auxNode = (AirNode)graphs[0]; 
		
		for(int i = 1; i < rank; i++){
			auxNode2 = new AirNode();
			auxNode2 = (AirNode)graphs[i];
			if(auxNode2.id == nodeObjetive){
				graphs[i] = auxNode; 
				graphs[0] = auxNode2; 
				break;
			}
		}
	}
	
	void Initialize_C_And_D_Vectors() {
		for(int i = 0; i < rank; i++){
			C[i] = i;
		}
		C[0] = -1; 
		for(int i = 1; i < rank; i++){
			D[i] = matrix[0, i];
		}
	}
	
	/// <summary>
	/// Each of the rank-1 rounds settles the unsettled node with the smallest positive D and then
	/// relaxes its edges; the test D &gt; 0 skips both unreached nodes (-1) and the source (0).
	/// Example: with D = [0, 4, -1] and an edge 1→2 of 3, node 1 is settled with w = 4, and D[2]
	/// becomes 7.
	/// </summary>
	void RunDijkstra() {
		float w; 
		int j; 
		for(int u = 1; u < rank; u++){
			w = Mathf.Infinity;
			j = 0; 
			for(int i = 0; i < rank; i++){
				if(C[i] == -1) {
					continue;
				}
				if(D[i] > 0 && D[i] < w) {
					w = D[i]; 
					j = i;
				}
			}
			C[j] = - 1;
			for(int i = 0; i < rank; i++) {
				if(matrix[j, i] < 0) {
					continue;
				}
				if(D[i] < 0) {
					D[i] = w + matrix[j, i];
				} else if(D[j] + matrix[j, i] < D[i]) {
					D[i] = w + matrix[j, i];
				}
			}
		}
	}
	
	void RetrieveAllPaths() {
		for(int i = 0; i < rank; i++) {
			pendingPaths++;
			StartCoroutine(RetrieveSinglePath(i));
		}
	}
	
	/// <summary>
	/// Walks from indexNode back to index 0, one step per frame, each time taking the first
	/// neighbour whose D equals the current D minus the edge, compared in tenths: 7.3 − 2.1 gives
	/// 52, which matches D = 5.2. The list runs from the start node to the source.
	/// </summary>
	IEnumerator RetrieveSinglePath(int indexNode) {
		ArrayList Path;
		int dPath;
		float nodeD;
		int nextNode;
		float nextDistance;
		float nextD = 0;
		
		Path = new ArrayList(); // Path node for node selected
		dPath = indexNode; // Save D path to check broke circle
		nodeD = D[indexNode];
		if(indexNode != 0 && nodeD != -1) {
			Path.Add(indexNode);
		}
		while(indexNode != 0) {
			nodeD = D[indexNode];
			if(nodeD != -1){
				for(int i = 0; i < rank; i++) {
					if(matrix[indexNode, i] != -1) {
						nextNode = i;
						nextDistance = matrix[indexNode, nextNode];
						nextD = D[nextNode];
						
						if(Mathf.Round((nodeD - nextDistance) * 10) == Mathf.Round(nextD * 10)) {
							indexNode = nextNode;
							Path.Add(indexNode);
							break;
						}
					}
				}
			} else {
				indexNode = 0;
			}
			yield return 0;
		}
		if(Path.Count == 0 && indexNode == 0 && nodeD != -1) {
			Path.Add(indexNode);
		}
		if(Path.Count == 0 && nodeD == -1) {
			Path.Add(-1);
			Path.Add(dPath);
		}
		SavePathsToMemory(Path);
		pendingPaths--;
		Path = null;
	}
	
	/// <summary>
	/// Turns the index list into a BestAirPath: [0] gives a one-point path at the source, and [-1,
	/// k] gives pathIds {-1}, idInit from node k, idFinal from the source and no points.
	/// </summary>
	void SavePathsToMemory(ArrayList path) {
		BestAirPath bestAirPath = new BestAirPath();
		AirNode auxNode;
		int cont = 0;
		if((int)path[0] == 0) {
			auxNode = new AirNode();
			auxNode = (AirNode)graphs[0];
			bestAirPath.idInit = auxNode.id;
			bestAirPath.idFinal = auxNode.id;
			bestAirPath.pathIds = new int[1];
			bestAirPath.pathIds[0] = auxNode.id;
			bestAirPath.pathPoints = new Vector3[1];
			bestAirPath.pathPoints[0] = auxNode.position;
		} else if((int)path[0] > 0) {
			bestAirPath.pathIds = new int[path.Count];
			bestAirPath.pathPoints = new Vector3[path.Count];
			foreach(int eachPath in path) {
				if(eachPath != -1) {
					auxNode = new AirNode();
					auxNode = (AirNode)graphs[eachPath];
					bestAirPath.pathIds[cont] = auxNode.id;
					bestAirPath.pathPoints[cont] = auxNode.position;
				}
				cont++;
			}
			bestAirPath.idInit = bestAirPath.pathIds[0];
			bestAirPath.idFinal = bestAirPath.pathIds[bestAirPath.pathIds.Length-1];
		} else if((int)path[0] == -1) {
			auxNode = new AirNode();
			auxNode = (AirNode)graphs[(int)path[1]];
			bestAirPath.idInit = auxNode.id;
			auxNode = new AirNode();
			auxNode = (AirNode)graphs[0];
			bestAirPath.idFinal = auxNode.id;
			
			bestAirPath.pathIds = new int[1];
			bestAirPath.pathIds[0] = -1;
		}
		
		masterLevel.bestAirPaths.Add(bestAirPath);
	}
	
	bool CheckExistPath(int objetive) {
		bool exist = false;
		foreach(int eachNode in masterLevel.airDijkstrasCalculated) {
			if(eachNode == objetive) {
				exist = true;
				break;
			}
		}
		return exist;
	}
}
