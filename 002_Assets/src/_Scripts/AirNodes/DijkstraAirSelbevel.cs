using UnityEngine;
using System.Collections;

/// <summary>
/// Computes the shortest air path from a requested node to every other node and adds them to
/// masterLevel.bestAirPaths; each requested node is computed once.
/// </summary>
public class DijkstraAirSelbevel : MonoBehaviour {
	
	// Gets
	private ArrayList graphs = new ArrayList();	// All Nodes
	private float[,] matrix;	// Nodes in matrix form, this has the connections with distances
	private float[] C;			// In this array, the 0 element will be the init point, and the next points depends of the position, if the point was selected, it will be marked with -1.
	private float[] D;			// This array will take the distances
	private int rank;			// Size of matrix.
	private MasterLevel masterLevel;
	private int pendingRetrievals;	// Path retrieval coroutines still running.
	
	// Sets
	public bool calculateAPath;			// If this is true, comence to calculate de Djikstra from in node given.
	public int nodeToCalculate;			// The id of node.
	public bool initializeVars;
	
	private void Start () {
		masterLevel = transform.parent.GetComponent(typeof(MasterLevel)) as MasterLevel;
	}
	
	// Update is called once per frame
	private void Update () {
		// allAirNodes is only read once securityVertex reports everything imported.
		if(!masterLevel.securityVertex.allImported){
			return;
		}
		if(!initializeVars){
			graphs = masterLevel.allAirNodes;
			rank = graphs.Count;
			// Arrays are sized once, from the node count at that moment.
			matrix = new float[rank,rank];
			C = new float[rank];
			D = new float[rank];
			initializeVars = true;
		}
		// A new request waits while the previous retrieval coroutines run, since they read graphs,
		// matrix and D, which the next run reorders and overwrites.
		if(calculateAPath && pendingRetrievals == 0){
			if(CheckNodeExistence(nodeToCalculate)){
				if(!CheckExistPath(nodeToCalculate)){
					// graphs is the same ArrayList as masterLevel.allAirNodes, so this swap
					// reorders that list too.
					OrderGraph(nodeToCalculate);
					matrix = DijkstraUtils.CreateAdyacenceMatrix(matrix,graphs);
					Initialize_C_And_D_Vectors();
					RunDijkstra();
					RetrieveAllPaths();
					masterLevel.airDijkstrasCalculated.Add(nodeToCalculate);
				}
			}
			// Cleared even when the node is unknown or already computed.
			calculateAPath = false;
		}
	}
	
	// This require that the id node given, must exist.
	private bool CheckNodeExistence(int nodeObjetive){
		bool nodeOk = false;
		foreach(AirNode node in graphs){
			if(nodeObjetive == node.id){
				nodeOk = true;
				break;
			}
		}
		return nodeOk;
	}
	
	// This function order the matrix for objetive node in to position 0.
	// The algorithm need this, because the first is the principal point.
	private void OrderGraph(int nodeObjetive){
		AirNode tempNode = graphs[0] as AirNode;	// This help to replace the nodes with Objetive and principal in the ArrayList.
		for(int i = 1;i<rank;i++){
			AirNode node = new AirNode();
			node = graphs[i] as AirNode;
			if(nodeObjetive == node.id){
				graphs[i] = tempNode;
				graphs[0] = node;
				break;
			}				
		}
	}
	
	// Initialice the all elements of C and D arrays.
	private void Initialize_C_And_D_Vectors(){
		for(int i=0;i<rank;i++){
			C[i] = i;
		}
		// -1 in C marks a node as settled; the source is settled from the start.
		C[0]=-1;
		for(int i=1;i<rank;i++){
			D[i] = matrix[0,i];
		}
	}
	
	// Run the algorithm to know the distances.
	private void RunDijkstra(){
		int j;
		float min;
		for(int i=1;i<rank;i++){
			min = Mathf.Infinity;
			j = 0;
			for(int k=0;k<rank;k++){
				if(C[k]==-1){
					continue;
				}
				// Only positive distances are candidates.
				if((D[k]>0) && (D[k] < min)){
					min = D[k];
					j = k;
				}
			}
			C[j]=-1;
			for(int k=0;k<rank;k++){
				if(matrix[j,k]<0){
					continue;
				}
				if(D[k]<0){
					D[k] = min + matrix[j,k];
				}else if((D[j] + matrix[j,k]) < D[k]){
					D[k] = min + matrix[j,k];
				}
			}
		}		
	}
	
	// With this functions we retrieve all paths.
	private void RetrieveAllPaths(){
		for(int i=0;i<rank;i++){
			pendingRetrievals++;
			StartCoroutine(RetrieveSinglePath(i));
		}		
	}
	
	// Retrieve ONLY one path per each node.
	// Invert concept, not retrieve from init to objetive, retrieve from objetive to init.
	private IEnumerator RetrieveSinglePath(int indexNode){
		// This is the path.
		ArrayList path = new ArrayList();
		int indexInit = indexNode;
		// Walks back from the node: a neighbour j is on the path when D[node] minus the edge
		// equals D[j] in tenths, so 12.34 - 2.0 gives 103 and D[j] 10.30 gives 103.
		float indexFlag = D[indexNode];
		if(indexNode!=0 && indexFlag != -1){
			path.Add(indexNode);
		}
		while(indexNode!=0){
			indexFlag = D[indexNode];
			if(indexFlag != -1){
				for(int j=0;j<rank;j++){
					if(matrix[indexNode,j] != -1){
						int indexNodeNeeded = j;
						float currentDistance = matrix[indexNode,indexNodeNeeded];
						float tempFlag = D[indexNodeNeeded];
						if(Mathf.Round((indexFlag - currentDistance) * 10) == Mathf.Round((tempFlag) * 10)){
							indexNode = indexNodeNeeded;
							path.Add(indexNode);
							break;
						}
					}
				}
			}else{
				indexNode = 0;
			}
			// One hop per frame, so a path of n hops takes n frames.
			yield return 0;
		}
		if(path.Count==0 && indexNode==0 && indexFlag != -1){
			path.Add(indexNode);
		}
		// Path encoding: [0] is the source itself, [-1, index] means unreachable, otherwise
		// indices run from the node back to the source.
		if(path.Count==0 && indexFlag == -1){
			path.Add(-1);
			path.Add(indexInit);
		}
		SavePathsToMemory(path);
		pendingRetrievals--;
		path = null;	
	}
	
	// This function save the best path assigned for each node to final Save in memory.
	private void SavePathsToMemory(ArrayList path){
		BestAirPath bestAirPath = new BestAirPath();
		AirNode node;		
		int indexPath = 0;
		
		if((int)path[0] == 0){
			node = new AirNode();
			node = graphs[0] as AirNode;
			bestAirPath.idInit = node.id;
			bestAirPath.idFinal = node.id;
			bestAirPath.pathIds = new int[1];
			bestAirPath.pathIds[0] = node.id;
			bestAirPath.pathPoints = new Vector3[1];
			bestAirPath.pathPoints[0] = node.position;
		}else if((int)path[0] > 0){
			bestAirPath.pathIds = new int[path.Count];
			bestAirPath.pathPoints = new Vector3[path.Count];
			foreach(int elmnt in path){
				if(elmnt!= -1){
					node = new AirNode();
					node = graphs[elmnt] as AirNode;
					bestAirPath.pathIds[indexPath] = node.id;
					bestAirPath.pathPoints[indexPath] = node.position;
				}
				indexPath++;
			}
			// The walk runs backwards, so idInit is the far node and idFinal the requested node.
			bestAirPath.idInit = bestAirPath.pathIds[0];
			bestAirPath.idFinal = bestAirPath.pathIds[bestAirPath.pathIds.Length-1];	
		}else if((int)path[0] == -1){
			node = new AirNode();
			node = graphs[(int)path[1]] as AirNode;
			bestAirPath.idInit = node.id;
			node = new AirNode();
			node = graphs[0] as AirNode;
			bestAirPath.idFinal = node.id;
			bestAirPath.pathIds = new int[1];
			bestAirPath.pathIds[0] = -1;			
		}		
		masterLevel.bestAirPaths.Add(bestAirPath);
	}
	
	// Check if the node is done.
	private bool CheckExistPath(int objetive){
		bool node = false;
		foreach (int nodeId in masterLevel.airDijkstrasCalculated){
			if(nodeId == objetive){
				node = true;
				break;
			}
		}	
		return node;
	}
	

}
