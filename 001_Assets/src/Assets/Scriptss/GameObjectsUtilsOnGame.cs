/*
 * Finds the air node nearest a position that also has a clear line of sight to it, using the node
 * list held by the MasterLevel component on the object named MasterLevelGO.
 */
using UnityEngine;

public class GameObjectsUtilsOnGame: MonoBehaviour {
	
	/// <summary>
	/// Pairs a node with its distance to the query position and the length used for its visibility
	/// rays.
	/// </summary>
	private struct sNodeDistanced{
		public float distance;
		public float rayDistance;
		public AirNode airNode;
	}
	
	public static AirNode RetrieveAirNode(Vector3 nearPosition, LayerMask layerMask)
	{ 
		AirNode airNode = new AirNode();
		MasterLevel _masterLevel = GameObject.Find ("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		float tmpDistance;
		float rayDistance = 0;
		Vector3 forwardRay, backwardRay;
		sNodeDistanced[] nodesDistanceds = new sNodeDistanced[_masterLevel.allAirNodes.Count];
		int i = 0;
		
		foreach(AirNode node in _masterLevel.allAirNodes){
			tmpDistance = Vector3.Distance(node.position, nearPosition);
			// Rays are one unit shorter than the gap, with one unit as the floor: a node 5 away
			// gets 4, and one 0.5 away gets 1.
			rayDistance = Vector3.Distance(nearPosition, node.position)-1f;
			if(rayDistance <=0){
				rayDistance = 1f;
			}
			sNodeDistanced tmpNode;
			tmpNode.distance = tmpDistance;
			tmpNode.rayDistance = rayDistance;
			tmpNode.airNode = node;
			nodesDistanceds[i] = tmpNode;
			i++;
		}
		
		sNodeDistanced tmpNodeDistanced;	
		
		// Exchange sort by ascending distance, so the loop below tries the nearest node first.
		for(int x=0;x<(nodesDistanceds.Length-1);x++){
			for(int y=x+1;y<nodesDistanceds.Length;y++){
				if(nodesDistanceds[x].distance > nodesDistanceds[y].distance){
					tmpNodeDistanced = nodesDistanceds[x];
					nodesDistanceds[x] = nodesDistanceds[y];
					nodesDistanceds[y] = tmpNodeDistanced;
				}
			}
		}
		
		
		for(int z=0;z<nodesDistanceds.Length;z++){
			rayDistance = nodesDistanceds[z].rayDistance;
			backwardRay = ((nearPosition - nodesDistanceds[z].airNode.position));
			forwardRay = backwardRay.normalized;
			// A node is taken only if neither the ray from the node toward the position nor the
			// ray back from the position hits anything in layerMask; if no node passes, the
			// AirNode created at the start is returned.
			if(!Physics.Raycast(nodesDistanceds[z].airNode.position, forwardRay, rayDistance, layerMask)){
				backwardRay = ((nodesDistanceds[z].airNode.position - nearPosition));
				backwardRay = backwardRay.normalized;
				if(!Physics.Raycast(nearPosition, backwardRay, rayDistance, layerMask)){
					tmpDistance = Vector3.Distance(nodesDistanceds[z].airNode.position, nearPosition);
					airNode = new AirNode();
					airNode = nodesDistanceds[z].airNode;
					break;
				}						
			}
		}
		return airNode;
	}
}
