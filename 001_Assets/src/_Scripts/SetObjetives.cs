/*
 * Lets the user mark graph nodes as objectives and keeps them in the road's O.xml file. Start
 * loads the graph from G.xml and the objectives file, or builds an empty selbevel/objetives
 * skeleton. It draws a marker for each saved objective whose id is still in the graph and drops
 * the rest. In LateUpdate, F3 at the mouse adds nearby nodes to a pending list and Shift+F3 on a
 * marker removes it. Pending ids are appended when EditorControl raises objetivesSaved, and every
 * write goes through UpdateFile.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization; 
using System.Xml.Serialization;

public class SetObjetives : MonoBehaviour {

	GameObject nodeObjetive;
	Ray mouseRay;
	RaycastHit mouseHit;
	Vector3 position;
	XmlDocument graphsXML;
	XmlDocument objetivesXML;
	EditorControl editorControl;
	/// <summary>
	/// Ids added since the last save; objectives already in the file never enter this list, so
	/// saving does not duplicate them.
	/// </summary>
	ArrayList nodesObjetivesId = new ArrayList();
	ArrayList nodesToDelete = new ArrayList();
	/// <summary>
	/// Count of graph node elements; graph loops run from 1 to rank.
	/// </summary>
	int rank;
	bool objetivesTreesCreated;
	XmlElement objetivesTree;
	bool shiftPressed;
	
	void Start () {
		nodeObjetive = GameObject.Find("NodeObjetive");
		
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl;
		graphsXML = new XmlDocument();
		
		objetivesXML = new XmlDocument();

		// A new road gets a fresh objectives file written at once; a loaded road reuses its O.xml
		// when present.
		if( editorControl.roadCreated ){
			graphsXML.Load( editorControl.newRoad+"G.xml" );
			CreateXMLHeader();
		}
		if( editorControl.roadLoaded ){
			graphsXML.Load( editorControl.loadRoad+"G.xml" );
			if( System.IO.File.Exists( editorControl.loadRoad+"O.xml" ) ){
				objetivesXML.Load( editorControl.loadRoad+"O.xml" );
			}else{
				objetivesXML.AppendChild(objetivesXML.CreateXmlDeclaration("1.0","ISO-8859-1",null));
				objetivesXML.AppendChild(objetivesXML.CreateElement("selbevel")).AppendChild(objetivesXML.CreateElement("objetives"));
			}
		}

		rank = graphsXML.SelectNodes("selbevel/graph/node").Count;  
		
		SearchExistingObjetives();
		FixObjetives ();

	}

	void LateUpdate () {
		// Shift state comes from key-down and key-up events, and SearchNodeObjetive reads it to
		// choose between adding and deleting.
		if( Input.GetKeyDown(KeyCode.LeftShift) ){
			shiftPressed=true;
		}
		if( Input.GetKeyUp(KeyCode.LeftShift) ){
			shiftPressed=false;
		}

		// Both F3 branches cast the same ray, up to 200 units from the main camera; only
		// shiftPressed differs.
		if( !shiftPressed && Input.GetKeyDown(KeyCode.F3) ){
			mouseRay= Camera.mainCamera.ScreenPointToRay( Input.mousePosition );
			if( Physics.Raycast (mouseRay, out mouseHit, 200) ){
				position = mouseHit.point;
				SearchNodeObjetive (mouseHit.collider.gameObject);
			}
		}
		if( shiftPressed && Input.GetKeyDown(KeyCode.F3) ){
			mouseRay= Camera.mainCamera.ScreenPointToRay( Input.mousePosition );
			if( Physics.Raycast (mouseRay, out mouseHit, 200) ){
				position = mouseHit.point;
				SearchNodeObjetive (mouseHit.collider.gameObject);
			}
		}

		//GUIControl
		if( editorControl.objetivesSaved && nodesObjetivesId.Count!=0 ){
			// The flag is cleared only when ids are pending; with none it stays set, so the next
			// F3 addition is written at the end of that same LateUpdate.
			AddObjetivesToXml();
			editorControl.objetivesSaved=false;
		}
		
	}

	void CreateXMLHeader(){

		XmlDeclaration objectivesdeclaration = objetivesXML.CreateXmlDeclaration("1.0","ISO-8859-1",null);
		
		objetivesXML.AppendChild(objectivesdeclaration);

		XmlElement nObjectives = objetivesXML.CreateElement("selbevel");
		objetivesXML.AppendChild(nObjectives);

		XmlElement objectives = objetivesXML.CreateElement("objetives");
		nObjectives.AppendChild(objectives);
		
		objetivesXML.Save(editorControl.newRoad+"O.xml");
		SecurityGame.EncryptFile(editorControl.newRoad+"O.xml", editorControl.newRoad+"Oe.xml", SecurityGame.secretKey);

	}

	void SearchNodeObjetive(GameObject collide){
		XmlNode nodeGraph;
		for( int i=1;i<=rank;i++){
			nodeGraph= graphsXML.SelectSingleNode("selbevel/graph/node["+i+"]");
			
			float x = (float)System.Convert.ToDouble(nodeGraph.SelectSingleNode("x").InnerText.ToString(), CultureInfo.InvariantCulture);
			float y = (float)System.Convert.ToDouble(nodeGraph.SelectSingleNode("y").InnerText.ToString(), CultureInfo.InvariantCulture);
			float z = (float)System.Convert.ToDouble(nodeGraph.SelectSingleNode("z").InnerText.ToString(), CultureInfo.InvariantCulture);
			Vector3 v= new Vector3(x,y,z);

			float distance = Vector3.Distance(v,position);
			// Every graph node is tested, so one press can match several: nodes 0.3 and 0.45 units
			// from the hit are both added. With Shift the wider 0.6 radius applies, and each match
			// goes to DeleteOneObjetive with the same hit object.
			if(!shiftPressed){
				if( distance<0.5f ){
					int id = (int)System.Convert.ToDouble( nodeGraph.SelectSingleNode ("id").InnerText.ToString(),CultureInfo.InvariantCulture );
					nodesObjetivesId.Add (id);
					DrawOneObjetive(v,id);
				}
			}else{
				if( distance<0.6f ){
					int id = (int)System.Convert.ToDouble( nodeGraph.SelectSingleNode ("id").InnerText.ToString(),CultureInfo.InvariantCulture );
					DeleteOneObjetive(v,id,collide);
				}
			}
		}
	}

	void SearchExistingObjetives(){

		XmlNode objetives = objetivesXML.SelectSingleNode ("selbevel/objetives");
		int objetivesCount = 0;
		if( objetives != null ){
			objetivesCount = objetives.SelectNodes("node").Count;

			for( int i=1;i<=objetivesCount;i++){
				XmlNode node= objetives.SelectSingleNode("node["+i+"]");
				int nodenum = (int)System.Convert.ToDouble(node.InnerText.ToString(), CultureInfo.InvariantCulture);

				for( int j=1;j<=rank;j++){
					XmlNode nodeGraph= graphsXML.SelectSingleNode("selbevel/graph/node["+j+"]/id");
					int nodeGraphNum = (int)System.Convert.ToDouble(nodeGraph.InnerText.ToString(), CultureInfo.InvariantCulture);
					if( nodeGraphNum == nodenum ){
						nodeGraph=nodeGraph.ParentNode;

						float x = (float)System.Convert.ToDouble(nodeGraph.SelectSingleNode("x").InnerText.ToString(), CultureInfo.InvariantCulture);
						float y = (float)System.Convert.ToDouble(nodeGraph.SelectSingleNode("y").InnerText.ToString(), CultureInfo.InvariantCulture);
						float z = (float)System.Convert.ToDouble(nodeGraph.SelectSingleNode("z").InnerText.ToString(), CultureInfo.InvariantCulture);
						Vector3 v = new Vector3(x,y,z);

						DrawOneObjetive (v,nodeGraphNum);
						break;
					}
					// Reached only when no graph id matched, since a match breaks out first.
					// Removal waits for FixObjetives because deleting here would shift the node[i]
					// positions while objetivesCount stays fixed.
					if( j==rank ){
						nodesToDelete.Add(node);
					}
				}
			}
		}
	}

	void DeleteOneObjetive (Vector3 point, int idNode, GameObject collide){

		// Only hits on an instantiated marker, which Unity names with the (Clone) suffix, delete
		// anything; UpdateFile rewrites the file either way.
		if( string.Compare(collide.name,"NodeObjetive(Clone)")==0 ){
			Destroy (collide);
			// Drops the id if it is still pending, then the first saved node with that id.
			nodesObjetivesId.Remove(idNode);
			XmlNode objetives = objetivesXML.SelectSingleNode ("selbevel/objetives");
			int objetivesCount = objetives.SelectNodes("node").Count;
			
			for( int i=1;i<=objetivesCount;i++){
				XmlNode node= objetives.SelectSingleNode("node["+i+"]");
				int nodenum = (int)System.Convert.ToDouble(node.InnerText.ToString(), CultureInfo.InvariantCulture);
				if( nodenum == idNode ){
					node.ParentNode.RemoveChild(node);
					break;
				}
			}
		}
		UpdateFile();
	}

	void DrawOneObjetive(Vector3 point, int nodeId){

		GameObject nodeObjetiveClon;

		nodeObjetiveClon = Instantiate(nodeObjetive,point,nodeObjetive.transform.rotation) as GameObject;
		NodeObjetiveId nodeHitId = nodeObjetiveClon.GetComponent(typeof(NodeObjetiveId)) as NodeObjetiveId;
		nodeHitId.nodeId=nodeId;
		nodeObjetiveClon.tag="nodesObjetive";

	}

	void AddObjetivesToXml(){

		XmlElement node;
		XmlText nodeId;

		XmlNode objetivesTrees = objetivesXML.SelectSingleNode("selbevel/objetives");

		foreach(int pathPoint in nodesObjetivesId){

			node = objetivesXML.CreateElement ("node");
			objetivesTrees.AppendChild (node);

			nodeId = objetivesXML.CreateTextNode (pathPoint.ToString (CultureInfo.InvariantCulture));

			node.AppendChild (nodeId);
		}
		// Clearing stops the same ids from being appended again on the next save.
		nodesObjetivesId.Clear ();
		UpdateFile();
	}

	void FixObjetives (){
		foreach(XmlNode pp in nodesToDelete){
			pp.ParentNode.RemoveChild(pp);
		}
		UpdateFile();
	}

	void UpdateFile(){
		if( editorControl.roadCreated ){
			// O.xml is saved before EncryptFile is called with it as the source.
			objetivesXML.Save(editorControl.newRoad+"O.xml");
			SecurityGame.EncryptFile(editorControl.newRoad+"O.xml", editorControl.newRoad+"Oe.xml", SecurityGame.secretKey);
		}
		if( editorControl.roadLoaded ){
			objetivesXML.Save(editorControl.loadRoad+"O.xml");
			SecurityGame.EncryptFile(editorControl.loadRoad+"O.xml", editorControl.loadRoad+"Oe.xml", SecurityGame.secretKey);
		}
	}
}
