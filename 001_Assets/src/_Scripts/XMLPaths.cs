/*
 * Turns points collected elsewhere into road elements and saves the road file. Other scripts fill
 * the static roadsArray and raise enterPressed and pathCreated. On the next LateUpdate with both
 * flags set, a new road gets its header when needed, and CreaRoad appends one road, saves it, sets
 * CreateGraphs.canSaveGraphs and empties the array. Both flags are then reset, and for a loaded
 * road point ids continue after LoadRoad.lastId.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization; 

public class XMLPaths : MonoBehaviour {
	
	public static ArrayList roadsArray = new ArrayList();
	public static int roadNumbers=0;
	public static XmlDocument roadsXML;

	XmlDeclaration declaration;

	XmlElement selbevel;
	XmlElement navigation;
	XmlElement road;
	XmlElement point;
	
	XmlElement nodeId;
	XmlText nodeIdText;
	/// <summary>
	/// Next point id: 0 for a new road, LoadRoad.lastId+1 for a loaded one.
	/// </summary>
	int nodeIdInt;
	
	XmlElement cellPart;
	XmlText cellPartText;

	XmlElement x;
	XmlText xText;
	XmlElement y;
	XmlText yText;
	XmlElement z;
	XmlText zText;

	XmlElement xN;
	XmlText xNText;
	XmlElement yN;
	XmlText yNText;
	XmlElement zN;
	XmlText zNText;

	public static  bool enterPressed;
	public static bool pathCreated;
	
	EditorControl editorControl ;
	GameObject loadRoadGO;
	LoadRoad loadRoad;
	bool nodeIntCheked;

	void Start () {
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl;
		
		roadsXML = new XmlDocument();
	}

	void LateUpdate (){
		
		if( enterPressed && pathCreated){
			if( editorControl.roadCreated ){
				CreaEncabezado();
			}
			CreaRoad();
			enterPressed = false;
			pathCreated = false;

		}
		// Runs once, the first time roadLoaded is seen; for lastId 41 the first new point gets id
		// 42.
		if( editorControl.roadLoaded && !nodeIntCheked ){
			loadRoadGO = GameObject.Find("LoadRoadGO");
			loadRoad = loadRoadGO.GetComponent(typeof(LoadRoad)) as LoadRoad;
		
			nodeIdInt = loadRoad.lastId+1;
			nodeIntCheked=true;
		}
	}

	void OnGUI(){

		Rect rectL =  new Rect (5, 25, 90, 18);
		GUI.Label (rectL, "Roads ("+roadNumbers+")");

	}

	void CreaEncabezado(){
		// The header is built only for the first road and only once, guarded by declaration;
		// CreaRoad needs the selbevel/navigation element it creates.
		if( roadNumbers == 1 && declaration==null ){
			//Define the headers to the XML file
			declaration = roadsXML.CreateXmlDeclaration("1.0","ISO-8859-1",null);
			roadsXML.AppendChild(declaration);
			//Define the first element in the XML file
			selbevel = roadsXML.CreateElement("selbevel");
			roadsXML.AppendChild(selbevel);
			navigation = roadsXML.CreateElement("navigation");
			
			selbevel.AppendChild(navigation);
		}
	}
	
	void CreaRoad(){

		// Requires selbevel/navigation, either from CreaEncabezado or from the document LoadRoad
		// assigned to roadsXML.
		XmlNode path = roadsXML.SelectSingleNode("selbevel/navigation");
		
		road = roadsXML.CreateElement("road");
		path.AppendChild(road);
		// each array position must be stored on the XML file

		foreach(PathPoint pathPoint in roadsArray){
			point = roadsXML.CreateElement("point");
			road.AppendChild(point);
			
			nodeId = roadsXML.CreateElement("nodeId");
			nodeIdText =roadsXML.CreateTextNode( nodeIdInt.ToString(CultureInfo.InvariantCulture));
			point.AppendChild(nodeId);
			nodeId.AppendChild(nodeIdText);
			// The id keeps counting across roads in this session, so later roads continue the
			// sequence.
			nodeIdInt++;

			cellPart = roadsXML.CreateElement("cellPart");
			cellPartText =roadsXML.CreateTextNode( pathPoint.name );
			point.AppendChild(cellPart);
			cellPart.AppendChild(cellPartText);

			x = roadsXML.CreateElement("x");
			// The invariant culture keeps the decimal point that LoadRoad and SetObjetives expect
			// when parsing.
			xText = roadsXML.CreateTextNode( pathPoint.point.x.ToString(CultureInfo.InvariantCulture) );
			point.AppendChild(x);
			x.AppendChild(xText);
			
			y = roadsXML.CreateElement("y");
			yText = roadsXML.CreateTextNode( pathPoint.point.y.ToString(CultureInfo.InvariantCulture) );
			point.AppendChild(y);
			y.AppendChild(yText);
			
			z = roadsXML.CreateElement("z");
			zText = roadsXML.CreateTextNode( pathPoint.point.z.ToString(CultureInfo.InvariantCulture) );
			point.AppendChild(z);
			z.AppendChild(zText);

			xN = roadsXML.CreateElement("xN");
			xNText = roadsXML.CreateTextNode( pathPoint.normal.x.ToString(CultureInfo.InvariantCulture) );
			point.AppendChild(xN);
			xN.AppendChild(xNText);

			yN = roadsXML.CreateElement("yN");
			yNText = roadsXML.CreateTextNode( pathPoint.normal.y.ToString(CultureInfo.InvariantCulture) );
			point.AppendChild(yN);
			yN.AppendChild(yNText);

			zN = roadsXML.CreateElement("zN");
			zNText = roadsXML.CreateTextNode( pathPoint.normal.z.ToString(CultureInfo.InvariantCulture) );
			point.AppendChild(zN);
			zN.AppendChild(zNText);
		}

		if( editorControl.roadCreated ){
			roadsXML.Save(editorControl.newRoad+".xml");
		}
		if( editorControl.roadLoaded ){

			roadsXML.Save(editorControl.loadRoad+".xml");

		}


		// roadsArray is emptied only after saving, ready for the next road.
		CreateGraphs.canSaveGraphs=true;
		roadsArray.Clear();
	}
	
}
