/*
 * Rebuilds a saved road for editing from the .xml and G.xml files named by EditorControl.loadRoad.
 * Each road is drawn as a cloned LineRenderer, and the road document is handed to XMLPaths. The
 * highest graph node id is stored in lastId, which XMLPaths uses to number new points. All of this
 * runs once in Start, which then disables the component.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Xml;
using System.Globalization; 

public class LoadRoad : MonoBehaviour {
	
	EditorControl editorControl;
	XmlDocument roadXML;
	XmlDocument graphXML;
	int roadNumbers;
	int nodeNumbers;

	GameObject path;
	GameObject[] pathsGO;
	public int lastId;

	void Start () {
		
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl;

		roadXML = new XmlDocument();
		roadXML.Load (  editorControl.loadRoad+".xml" );
		roadNumbers= roadXML.SelectNodes( "selbevel/navigation/road" ).Count;
		graphXML = new XmlDocument();
		graphXML.Load (  editorControl.loadRoad+"G.xml" );
		nodeNumbers= graphXML.SelectNodes( "selbevel/graph/node" ).Count;

		path = GameObject.Find("Path");
		
		DrawAllRoads();

		XMLPaths.roadsXML=roadXML;

		CheckId();

		enabled=false;

	}
	
	void Update () {
		
	}
	
	void DrawAllRoads(){

		// XPath positions are 1-based, so roads run from 1 to roadNumbers.
		for( int road=1;road<=roadNumbers;road++){
			int lineVertex = roadXML.SelectNodes("selbevel/navigation/road["+road+"]/point").Count;
			DrawOneRoad(lineVertex,road);
		}

	}
	
	void DrawOneRoad(int lineVertex,int line){
		
		GameObject clon;
		
		clon = Instantiate(path,path.transform.position,path.transform.rotation) as GameObject;
		clon.tag="lineClon";
		
		LineRenderer line1 = clon.GetComponent(typeof(LineRenderer)) as LineRenderer;
		line1.SetVertexCount(lineVertex);
		
		Vector3 p;
		
		// Point j goes to line vertex j-1. Coordinates are parsed with the invariant culture,
		// matching how XMLPaths writes them.
		for( int j=1;j<=lineVertex;j++ ){
			XmlNode pointX = roadXML.SelectSingleNode( "selbevel/navigation/road["+line+"]/point["+j+"]/x" );
			XmlNode pointY = roadXML.SelectSingleNode( "selbevel/navigation/road["+line+"]/point["+j+"]/y" );
			XmlNode pointZ = roadXML.SelectSingleNode( "selbevel/navigation/road["+line+"]/point["+j+"]/z" );
			
			p.x = (float)System.Convert.ToDouble(pointX.InnerText.ToString(),CultureInfo.InvariantCulture);
			p.y = (float)System.Convert.ToDouble(pointY.InnerText.ToString(),CultureInfo.InvariantCulture);
			p.z = (float)System.Convert.ToDouble(pointZ.InnerText.ToString(),CultureInfo.InvariantCulture);
			line1.SetPosition(j-1, p );
		}
	}

	void CheckId(){
		XmlNode nodeID;

		ArrayList nodeIds = new ArrayList();
		
		for( int i=1;i<=nodeNumbers;i++){

			nodeID = graphXML.SelectSingleNode( "selbevel/graph/node["+i+"]/id" );
			nodeIds.Add( (int)System.Convert.ToDouble( nodeID.InnerText.ToString(),CultureInfo.InvariantCulture ) );
		}
		// After sorting, the last entry is the largest id: ids 3, 9, 5 give lastId 9. At least one
		// graph node is needed, since with none the index is -1 and the lookup throws.
		nodeIds.Sort();
		lastId = (int)nodeIds[nodeNumbers-1];
	}

}
