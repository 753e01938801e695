/*
 * Draws the air node graph once. Each frame it waits until the level reports all nodes imported,
 * then clones the LineConn renderer into one two-point line per connection. The lines are grouped
 * under a new LineConns object parented to this one.
 */
using System;
using UnityEngine;


public class ShowAirPaths : MonoBehaviour {
	private MasterLevel masterLevel;
	private bool pathsShowed;

	void Start () {
	  // Get Object-Component
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}

	void Update () {
		if(!pathsShowed){
			if(masterLevel.securityVertex.allImported){
				DebugShowLines();
				// Set after the single draw so later frames skip it; without it the lines would be
				// cloned again every frame.
				pathsShowed = true;
			}
		}	   
	} 	
 
	//DEBUG METHODS
	private void DebugShowLines(){	
	  GameObject modelo = GameObject.Find("LineConn");
	  LineRenderer modelline = modelo.GetComponent(typeof(LineRenderer)) as LineRenderer;
	  GameObject allLines = new GameObject();
	  allLines.name = "LineConns";
	  allLines.transform.parent = gameObject.transform;
	  
	  foreach (AirNode node in masterLevel.allAirNodes){
	    foreach (AirNodeConn connect in node.connects){
	      foreach(AirNode nodeConn in masterLevel.allAirNodes){
	      	if(connect.idConn == nodeConn.id){
			LineRenderer newLine = Instantiate(modelline) as LineRenderer;
	    		newLine.name = node.id.ToString()+"_to_"+nodeConn.id.ToString();
	    		newLine.transform.parent = allLines.transform;
	    		newLine.SetVertexCount(2);
	    		newLine.SetPosition(0,node.position);
	    		newLine.SetPosition(1,nodeConn.position);
	    		newLine.useWorldSpace = false;
	    		newLine.gameObject.layer = LayerMask.NameToLayer("Default");
	    		// Only the first node whose id matches the connection gets a line; the search
	    		// stops there.
	    		break;
	      	}
	      }
	    }
	  }
	}
}
