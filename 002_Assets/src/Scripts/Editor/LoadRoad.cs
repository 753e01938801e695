/*
 * Loads a saved road once. It reads the road file and its graph file, both named from
 * EditorControl.loadRoad, and draws every road as a LineRenderer cloned from the Path object. It
 * then shares the road document through XMLPaths.roadsXML and records the highest graph node id in
 * lastId. EditorControl enables this component on Load, which runs Start, and Start disables it
 * again, so the work happens once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class LoadRoad : MonoBehaviour {
	
	private EditorControl editorControl;
	private XmlDocument roadXML;
	private XmlDocument graphXML;
	private int roadNumbers;
	private int nodeNumbers;
	private GameObject path;
	private GameObject[] pathsGO;
	public int lastId;
	
	// Use this for initialization
	void Start () {
		
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl;
		
		roadXML = new XmlDocument();
		// Both files must exist; EditorControl only checks the .xml one before enabling this
		// component.
		roadXML.Load(editorControl.loadRoad + ".xml");
		roadNumbers = roadXML.SelectNodes("selbevel/navigation/road").Count;
		
		graphXML = new XmlDocument();
		graphXML.Load(editorControl.loadRoad + "G.xml");
		nodeNumbers = graphXML.SelectNodes("selbevel/graph/node").Count;
		
		path = GameObject.Find("Path");
		
		DrawAllRoads();
		// DeletePath edits and saves this same document through XMLPaths.roadsXML.
		XMLPaths.roadsXML = roadXML;
		CheckId();
		
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	private void DrawAllRoads(){
		
		int lineVertex;
		// XPath positions start at 1, hence the 1-based loops here and the i-1 vertex index when
		// setting positions.
		for(int i=1; i<=roadNumbers; i++){
			lineVertex = roadXML.SelectNodes("selbevel/navigation/road["+ i +"]/point").Count;
			DrawOneRoad(lineVertex, i);
		}
	}
	
	private void DrawOneRoad(int lineVertex, int line){
		
		GameObject path_clon = (GameObject) Instantiate(path, path.transform.position, path.transform.rotation);
		path_clon.tag = "lineClon";
		LineRenderer lr = path_clon.GetComponent(typeof(LineRenderer)) as LineRenderer;
		lr.SetVertexCount(lineVertex);
		
		Vector3 pointRead;
		for(int i=1; i<=lineVertex; i++){
			XmlNode newNodeX = roadXML.SelectSingleNode("selbevel/navigation/road["+line+"]/point["+i+"]/x");
			XmlNode newNodeY = roadXML.SelectSingleNode("selbevel/navigation/road["+line+"]/point["+i+"]/y");
			XmlNode newNodeZ = roadXML.SelectSingleNode("selbevel/navigation/road["+line+"]/point["+i+"]/z");
			
			pointRead.x = float.Parse(newNodeX.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			pointRead.y = float.Parse(newNodeY.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			pointRead.z = float.Parse(newNodeZ.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			
			lr.SetPosition(i-1, pointRead);
		}
	}
	
	private void CheckId(){
		
		XmlNode idAux;
		List<int> idList = new List<int>();
		for(int i=1; i<=nodeNumbers; i++){
			idAux = graphXML.SelectSingleNode("selbevel/graph/node[" + i + "]/id");
			// Ids are parsed as double and truncated, so "12.0" becomes 12.
			idList.Add((int)(double.Parse(idAux.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat)));
		}
		
		idList.Sort();
		// After the ascending sort the last entry is the maximum, e.g. ids 3, 7, 5 give 7; at
		// least one graph node is required.
		lastId = idList[nodeNumbers-1];
	}
}
