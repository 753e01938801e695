/*
 * Lets the user mark graph nodes as objectives and keeps them in an objectives XML file next to
 * the road. Start loads the road's graph file, then either writes a fresh empty objectives file
 * for a new road or loads the existing one. It draws a marker for each stored objective whose id
 * is still in the graph and drops those that are not. In LateUpdate, F3 adds markers for nearby
 * nodes and Shift+F3 over a marker removes it. New ids wait in nodesObjetivesId until
 * EditorControl raises objetivesSaved, and every write goes through UpdateFile, which also writes
 * an encrypted copy.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class SetObjetives : MonoBehaviour {
	
	private GameObject nodeObjetive;
	private Ray mouseRay;
	private RaycastHit mouseHit;
	private Vector3 position;
	private XmlDocument graphsXML;
	private XmlDocument objetivesXML;
	private EditorControl editorControl;
	/// <summary>
	/// Number of node elements in the graph file, the upper bound for the 1-based node[i] lookups.
	/// </summary>
	private int rank;
	private bool objetivesTreesCreated;
	private XmlElement objetivesTree;
	private bool shiftPressed;
	/// <summary>
	/// Ids picked since the last save; objectives already in the file are not listed here.
	/// </summary>
	private ArrayList nodesObjetivesId = new ArrayList();
	/// <summary>
	/// Stale objective elements found in Start, removed afterwards so the positional node[i]
	/// lookups are not shifted mid-loop.
	/// </summary>
	private ArrayList nodesToDelete = new ArrayList();
	
	// Use this for initialization
	void Start () {
		
		nodeObjetive = GameObject.Find("NodeObjetive");
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl;
		graphsXML = new XmlDocument();
		objetivesXML = new XmlDocument();
		
		if(editorControl.roadCreated){
			graphsXML.Load(editorControl.newRoad + "G.xml");
			CreateXMLHeader();
		}
		if(editorControl.roadLoaded){
			graphsXML.Load(editorControl.loadRoad + "G.xml");
			if(System.IO.File.Exists(editorControl.loadRoad + "O.xml")){
				objetivesXML.Load(editorControl.loadRoad + "O.xml");
			}
			else{
				// A loaded road without an objectives file starts from the same empty skeleton
				// that CreateXMLHeader builds; it reaches disk when FixObjetives calls UpdateFile.
				objetivesXML.LoadXml("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><selbevel><objetives /></selbevel>");
			}
		}
		
		rank = graphsXML.SelectNodes("selbevel/graph/node").Count;
		SearchExistingObjetives();
		FixObjetives();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		// The shift state is tracked from key-down and key-up events, so only presses seen while
		// this component is enabled count.
		if(Input.GetKeyDown(KeyCode.LeftShift)){
			shiftPressed = true;
		}
		if(Input.GetKeyUp(KeyCode.LeftShift)){
			shiftPressed = false;
		}
		
		if(!shiftPressed && Input.GetKeyDown(KeyCode.F3)){
			mouseRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			// A miss or a hit beyond 200 units does nothing; otherwise the hit point becomes the
			// search centre for SearchNodeObjetive.
			if(Physics.Raycast(mouseRay, out mouseHit, 200)){
				position = mouseHit.point;
				SearchNodeObjetive(mouseHit.collider.gameObject);
			}
		}
		
		if(shiftPressed && Input.GetKeyDown(KeyCode.F3)){
			mouseRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(mouseRay, out mouseHit, 200)){
				position = mouseHit.point;
				SearchNodeObjetive(mouseHit.collider.gameObject);
			}
		}
		
		// With nothing pending the flag stays raised, so the next added objective is written on
		// the following frame.
		if(editorControl.objetivesSaved && nodesObjetivesId.Count != 0){
			AddObjetivesToXml();
			editorControl.objetivesSaved = false;
		}
	}
	
	private void CreateXMLHeader(){
		
		XmlDeclaration xmlDeclaration = objetivesXML.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
		objetivesXML.AppendChild(xmlDeclaration);
		XmlElement selbevel = objetivesXML.CreateElement("selbevel");
		objetivesXML.AppendChild(selbevel);
		XmlElement objetives = objetivesXML.CreateElement("objetives");
		selbevel.AppendChild(objetives);
		// A new road's objectives file is written at once, before any objective is chosen.
		objetivesXML.Save(editorControl.newRoad + "O.xml");
		
		// Encrypt file.
		SecurityGame.EncryptFile(editorControl.newRoad + "O.xml", editorControl.newRoad + "Oe.xml", SecurityGame.secretKey);
	}
	
	private void SearchNodeObjetive(GameObject collide){
		
		// Every graph node within the radius is handled, so one press can add several objectives;
		// e.g. a hit at (0,0,0) adds a node at (0.3,0,0.3), about 0.42 away.
		for(int i=1; i<=rank; i++){
			
			XmlNode newNode = graphsXML.SelectSingleNode("selbevel/graph/node["+i+"]");
			float pointX = float.Parse(newNode.SelectSingleNode("x").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat); 
			float pointY = float.Parse(newNode.SelectSingleNode("y").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			float pointZ = float.Parse(newNode.SelectSingleNode("z").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			Vector3 pointRead = new Vector3(pointX, pointY, pointZ);
			
			float distance = Vector3.Distance(pointRead, position);
			if(!shiftPressed){
				if(distance < .5f){
					int currentId = (int)(double.Parse(newNode.SelectSingleNode("id").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat));
					nodesObjetivesId.Add(currentId);
					DrawOneObjetive(pointRead, currentId);		
				}
			}
			else{
				// The delete radius is slightly larger than the add radius.
				if(distance < .6f){
					int currentId = (int)(double.Parse(newNode.SelectSingleNode("id").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat));
					DeleteOneObjetive(pointRead, currentId, collide);
				}
			}
		}
	}
		
	private void SearchExistingObjetives(){
		
		XmlNode objetivesInXML = objetivesXML.SelectSingleNode("selbevel/objetives");
		
		int existingObjetives = 0;
		if(objetivesInXML != null){
			existingObjetives = objetivesInXML.SelectNodes("node").Count;
			for(int i=1; i<=existingObjetives; i++){
				
				XmlNode currentNodeObj = objetivesInXML.SelectSingleNode("node["+i+"]");
				int nodeObj =  (int)(double.Parse(currentNodeObj.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat));
			
				// Each stored id is compared with every graph node; if the last node (j == rank)
				// still does not match, the element is stale. With zero graph nodes the inner loop
				// never runs, and nothing is drawn or marked.
				for(int j=1; j<=rank; j++){
					XmlNode currentNodeGraph = graphsXML.SelectSingleNode("selbevel/graph/node["+j+"]/id");
					int nodeGraph = (int)(double.Parse(currentNodeGraph.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat));
					
					if(nodeGraph == nodeObj){
						
						currentNodeGraph = currentNodeGraph.ParentNode;
						float pointX = float.Parse(currentNodeGraph.SelectSingleNode("x").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat); 
						float pointY = float.Parse(currentNodeGraph.SelectSingleNode("y").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
						float pointZ = float.Parse(currentNodeGraph.SelectSingleNode("z").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
						Vector3 pointRead = new Vector3(pointX, pointY, pointZ);
						
						DrawOneObjetive(pointRead, nodeGraph);
						break;
					}
					else{
						if(j == rank){
							nodesToDelete.Add(currentNodeObj);
						}
					}
				}
			}
		}
	}
	
	private void DeleteOneObjetive(Vector3 point, int idNode, GameObject collide){
		
		// Only instantiated markers, which Unity names with the (Clone) suffix, are destroyed; for
		// any other hit the data stays unchanged, but the file is still rewritten below.
		if(string.Compare(collide.name, "NodeObjetive(Clone)") == 0){
		
			Destroy(collide);
			nodesObjetivesId.Remove(idNode);
			
			XmlNode objetivesInXML = objetivesXML.SelectSingleNode("selbevel/objetives");
			int objetivesNumber = objetivesInXML.SelectNodes("node").Count;
			for(int i=1; i<=objetivesNumber; i++){
				
				XmlNode currentNode = objetivesInXML.SelectSingleNode("node["+i+"]");
				int currentId =  (int)(double.Parse(currentNode.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat));
				// Only the first element with this id is removed.
				if(currentId == idNode){
					currentNode.ParentNode.RemoveChild(currentNode);
					break;
				}
			}
		}
		UpdateFile();
	}
	
	private void DrawOneObjetive(Vector3 point, int nodeId){
		
		// Clones keep the template's rotation and carry the node id so hovering can show it; the
		// tag lets them be found as a group.
		GameObject node_clon = (GameObject) Instantiate(nodeObjetive, point, nodeObjetive.transform.rotation);
		NodeObjetiveId node_clonId = node_clon.GetComponent(typeof(NodeObjetiveId)) as NodeObjetiveId;
		node_clonId.nodeId = nodeId;
		node_clon.tag = "nodesObjetive";
	}
	
	private void AddObjetivesToXml(){
		
		XmlNode objetivesInXML = objetivesXML.SelectSingleNode("selbevel/objetives");
		foreach(int currentNode in nodesObjetivesId){
			XmlElement newNode = objetivesXML.CreateElement("node");
			objetivesInXML.AppendChild(newNode);
			
			XmlText newText = objetivesXML.CreateTextNode(currentNode.ToString(CultureInfo.InvariantCulture.NumberFormat));
			newNode.AppendChild(newText);
		}
		// Clearing after the write keeps the same ids from being appended again on the next save.
		nodesObjetivesId.Clear();
		UpdateFile();
	}
	
	private void FixObjetives(){
		foreach(XmlNode node in nodesToDelete){
			node.ParentNode.RemoveChild(node);
		}
		UpdateFile();
	}

	// In order to know if the road is being loaded or was
	// just created, update on file must be done on two ways.
	// This function solves it.
	private void UpdateFile(){
		if(editorControl.roadCreated){
			objetivesXML.Save(editorControl.newRoad + "O.xml");
			SecurityGame.EncryptFile(editorControl.newRoad + "O.xml", editorControl.newRoad + "Oe.xml", SecurityGame.secretKey);
		}
		// EditorControl sets only one of the two flags, so one file pair is written.
		if(editorControl.roadLoaded){
			objetivesXML.Save(editorControl.loadRoad + "O.xml");
			SecurityGame.EncryptFile(editorControl.loadRoad + "O.xml", editorControl.loadRoad + "Oe.xml", SecurityGame.secretKey);
		}
	}
}
