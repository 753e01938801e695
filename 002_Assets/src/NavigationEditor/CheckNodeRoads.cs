using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// On F6, compares every point of each pair of roads. When two points are within 0.5 units, the
/// point on the later road takes the earlier road's nodeId, position and normal. The XML is then
/// saved and the paths are redrawn.
/// </summary>
public class CheckNodeRoads : MonoBehaviour {
	private int roadNumbers;
	private int roadA;
	private int roadB;
	private int mPoints;
	private int nPoints;
	private int pointA;
	private int pointB;
	private Vector3 vectorA;
	private Vector3 vectorB;
	private float checkDistance;
	private bool needUpdate;
	private XmlTextReader reader = null; 
	private XmlNode cellPart = null; 
	private XmlNode nodeIdA = null;
	private XmlNode nodeIdB = null;
	private XmlNode xXMLA = null;
	private XmlNode yXMLA = null;
	private XmlNode zXMLA = null;
	private XmlNode xXMLB = null;
	private XmlNode yXMLB = null;
	private XmlNode zXMLB = null;
	private XmlNode xXMLNA = null;
	private XmlNode yXMLNA = null;
	private XmlNode zXMLNA = null;
	private XmlNode xXMLNB = null;
	private XmlNode yXMLNB = null;
	private XmlNode zXMLNB = null;
	private XmlElement tempElement = null;
	private GameObject path;
	private GameObject[] pathsGO; //All the path of the road
	private EditorControl editorControl;


	/// <summary>
	/// Expects EditorControl on the parent object and a scene object named "Path", which is cloned
	/// once per road when drawing.
	/// </summary>
	void Start () {
	//Get Component
		editorControl = (transform.parent.GetComponent(typeof(EditorControl)) as EditorControl);
	//Find the GameObejct
		path = GameObject.Find("Path");
	}
	
	void Update () {
	   if (Input.GetKeyDown(KeyCode.F6)){
	     roadNumbers = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;
	     // Each unordered pair of roads is visited once (i < k), and points within the same road
	     // are never compared. XPath positions are 1-based, so the loop indices get +1.
	     for(int i=0;i<roadNumbers -1;i++){
		   for(int k = i+1; k<roadNumbers; k++){
			roadA = i+1;
			roadB = k+1;
			mPoints = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road["+roadA+"]/point").Count;
			nPoints = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road["+roadB+"]/point").Count;
			   for(int m=0;m<mPoints;m++){
				   for(int n=0;n<nPoints;n++){
						pointA = m+1;
						pointB = n+1;
						//Get NodeId of the point from the XML
						nodeIdA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/nodeId");
						//Get Posicion extracted from the XML
						xXMLA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/x");
						yXMLA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/y");
						zXMLA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/z");
					//Convert does not work for floats
						vectorA.x = (float)Convert.ToDouble(xXMLA.InnerText.ToString(), CultureInfo.InvariantCulture);
						vectorA.y = (float)Convert.ToDouble(yXMLA.InnerText.ToString(), CultureInfo.InvariantCulture);
						vectorA.z = (float)Convert.ToDouble(zXMLA.InnerText.ToString(), CultureInfo.InvariantCulture);
						//Get Normal Vector extracted from the XML
						xXMLNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/xN");
						yXMLNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/yN");
						zXMLNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadA+"]/point["+pointA+"]/zN");
						//Get NodeId of the point from the XML
						nodeIdB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/nodeId");
						//Get Posicion extracted from the XML						
						xXMLB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/x");
						yXMLB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/y");
						zXMLB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/z");
					//Convert does not work for floats
						vectorB.x = (float)Convert.ToDouble(xXMLB.InnerText.ToString(), CultureInfo.InvariantCulture);
						vectorB.y = (float)Convert.ToDouble(yXMLB.InnerText.ToString(), CultureInfo.InvariantCulture);
						vectorB.z = (float)Convert.ToDouble(zXMLB.InnerText.ToString(), CultureInfo.InvariantCulture);
						//Get Normal Vector extracted from the XML
						xXMLNB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/xN");
						yXMLNB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/yN");
						zXMLNB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadB+"]/point["+pointB+"]/zN");
						//Compare distance between points
						checkDistance = (Vector3.Distance(vectorA,vectorB));
						// The check is inclusive. For example, A (0,0,0) and B (0.3,0.4,0) are
						// exactly 0.5 apart, so they merge. Values are re-read from the XML on
						// every pass, so a point already overwritten from road 1 is compared
						// against road 3 with its new coordinates.
						if(checkDistance <= 0.5f){
							//Ponemos la posicion del primer vector en el segundo
							nodeIdB.InnerText = nodeIdA.InnerText.ToString();
							xXMLB.InnerText = xXMLA.InnerText.ToString();
							yXMLB.InnerText = yXMLA.InnerText.ToString();
							zXMLB.InnerText = zXMLA.InnerText.ToString();
							
							vectorB.x = (float)Convert.ToDouble(xXMLB.InnerText.ToString(), CultureInfo.InvariantCulture);
							vectorB.y = (float)Convert.ToDouble(yXMLB.InnerText.ToString(), CultureInfo.InvariantCulture);
							vectorB.z = (float)Convert.ToDouble(zXMLB.InnerText.ToString(), CultureInfo.InvariantCulture);
							//Ponemos la normal de los vectores equivalentes
							xXMLNB.InnerText = xXMLNA.InnerText.ToString();
							yXMLNB.InnerText = yXMLNA.InnerText.ToString();
							zXMLNB.InnerText = zXMLNA.InnerText.ToString();
							
							needUpdate = true;									
						}
						
				    }
			}
		  }
		}
		// If both flags are set, the XML is saved to both file names.
		if(needUpdate){
			if(editorControl.roadCreated){
				XMLPaths.roadsXML.Save(editorControl.newRoad + ".xml");
			}
			if(editorControl.roadLoaded){
				XMLPaths.roadsXML.Save(editorControl.loadRoad + ".xml");
			}
			// Redrawing reads the saved XML, so it must come after the merge.
			UpdatePaths();
			needUpdate = false;
			CreateGraphs.canSaveGraphs = true;
		}
	   }   
	}

	void UpdatePaths(){
	  DeletePaths();
	  DrawAllRoads();
	}
    	/***********************
	* PATHS CREATION
    	*
    	*   In this section we create all the paths that are going to show thw roads
    	*
    	************************/
    void DeletePaths(){
	  // Removes every object tagged lineClon, including all clones made by DrawOneRoad.
	  pathsGO = GameObject.FindGameObjectsWithTag("lineClon");    
	  for(int i=0;i<pathsGO.Length;i++){
		Destroy(pathsGO[i]);
	  }
    }   
    	//DRAW IN UNITY ALL THE ROADS
	void DrawAllRoads(){
	  int numLineVertex; //how many vertex does the road has
	  // Uses the road count from the last F6 pass, 1-based like XPath.
	  for(int k=1;k<roadNumbers+1;k++){
		numLineVertex = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road["+k+"]/point").Count;
		DrawOneRoad(numLineVertex, k);
	  }
	}
    //Draw One road
	void DrawOneRoad(int lineVertex, int line){
		//create new GameObject 
		GameObject pathTemp = Instantiate(path, path.transform.position, path.transform.rotation) as GameObject;
		//its tag is called lineClon
		pathTemp.tag = "lineClon";
		//get component line renderer of the prefab
		LineRenderer pathLine = pathTemp.GetComponent(typeof(LineRenderer)) as LineRenderer;
		//Set Number of Vertex of the line renderer
		pathLine.SetVertexCount(lineVertex);
		
		
	    	Vector3 position;
	    	XmlNode xXML;
	    	XmlNode yXML;
	    	XmlNode zXML;
	    	
	    		// XML points are 1-based and LineRenderer positions are 0-based, hence i-1.
	    		for(int i=1;i<lineVertex+1;i++){
	    		//Search in the XML paths for the vertex
				xXML = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+line+"]/point["+i+"]/x");
				yXML = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+line+"]/point["+i+"]/y");
				zXML = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+line+"]/point["+i+"]/z");
				//Convert does not work with floats
				position.x = (float)Convert.ToDouble(xXML.InnerText.ToString(), CultureInfo.InvariantCulture);
				position.y = (float)Convert.ToDouble(yXML.InnerText.ToString(), CultureInfo.InvariantCulture);
				position.z = (float)Convert.ToDouble(zXML.InnerText.ToString(), CultureInfo.InvariantCulture);
				//SEt the position of the line renderer
				pathLine.SetPosition(i-1,position);
			}
			

	}

}
