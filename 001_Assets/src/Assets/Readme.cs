/*
 * Builds a navigation graph XML from the road XML the editor saved, and writes it next to that
 * file with a "G" suffix. Update waits for the static canSaveGraphs flag plus either F12 or the
 * editor's progressSaved flag, then reloads the road file. It then runs four steps in a fixed
 * order. createGraphXML makes the selbevel/graph skeleton, and CreateRoadPairs adds one node per
 * road point, linked to its neighbours on the same road. FilterPairs merges nodes that share an id
 * by moving their links onto the first such node, and FilterNodes drops nodes left without links.
 * The graph document is rebuilt from scratch on each save, so nothing carries over between saves.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

/// <summary>
/// Create graphs.
/// </summary>
public class CreateGraphs : MonoBehaviour {

	/// <summary>
	/// Static, so any script can turn graph saving on or off; while it is false, Update does
	/// nothing.
	/// </summary>
	public static bool canSaveGraphs;

	/// <summary>
	/// Road document reloaded from disk on every save, so edits already written by other scripts
	/// are seen.
	/// </summary>
	private XmlDocument roadsXMLtoGraphs ;

	private XmlDocument graphXML ;
	private XmlDeclaration declaration;
	private XmlElement selbevel;
	/// <summary>
	/// The graph element every node is appended to; createGraphXML sets it, so createGraphXML must
	/// run before CreatePairs.
	/// </summary>
	private XmlElement graph;

	/// <summary>
	/// Road count taken in Update; CreateRoadPairs visits roads 1 to this count because XPath
	/// positions start at 1.
	/// </summary>
	private int roadNumbers;

	private EditorControl editorControl ;
	// Use this for initialization
	void Start () {
		// Needs EditorControl on the parent object; its flags decide which file name is read and
		// written.
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl ;
		graphXML = new XmlDocument() ;
	}

	// Update is called once per frame
	void Update () {
		if(canSaveGraphs){
			// progressSaved lets another script request a save; it is cleared at the end so one
			// request yields one save.
			if(Input.GetKeyDown(KeyCode.F12) || editorControl.progressSaved){
				// Se carga el documento nuevamente para reflejar los cambios
				roadsXMLtoGraphs = new XmlDocument() ;

				// The road file name is newRoad or loadRoad plus ".xml"; the graph below is saved
				// under the same name plus "G.xml".
				if(editorControl.roadCreated)
					roadsXMLtoGraphs.Load(editorControl.newRoad + ".xml") ;

				if(editorControl.roadLoaded)
					roadsXMLtoGraphs.Load(editorControl.loadRoad + ".xml") ;

				roadNumbers = roadsXMLtoGraphs.SelectNodes("selbevel/navigation/road").Count;
				// A fresh document is needed because createGraphXML appends a declaration and a
				// root, and a document may hold only one of each.
				graphXML = new XmlDocument() ;
				createGraphXML() ;
				CreateRoadPairs() ;
				// FilterPairs must come after all roads are added so that points shared by two
				// roads (same nodeId) can be joined; FilterNodes then removes the emptied
				// duplicates and the nodes of single-point roads.
				FilterPairs() ;
				FilterNodes() ;

				/*  Se guarda el grafo  */
				if(editorControl.roadCreated)
					graphXML.Save(editorControl.newRoad + "G.xml") ;

				if(editorControl.roadLoaded)
					graphXML.Save(editorControl.loadRoad + "G.xml") ;

				/*  Se setea a false el bool que determina cuando guardar el grafo  */
				editorControl.progressSaved = false ;
			}
		}
	}

	/// <summary>
	/// Estructura del grafo
	/// </summary>
	private void createGraphXML(){
		/// Nodo declaration ///
		declaration = graphXML.CreateXmlDeclaration("1.0","ISO-8859-1",null);
		graphXML.AppendChild(declaration);

		/// Nodo selbevel ///
		selbevel = graphXML.CreateElement("selbevel");
		graphXML.AppendChild(selbevel);

		graph = graphXML.CreateElement("graph") ;
		selbevel.AppendChild(graph) ;


	}

	private void CreateRoadPairs(){
		for (int road = 1; road <= roadNumbers; road++) {
			CreatePairs(road) ;
		}
	}

	/// <summary>
	/// Copies each point of one road into a graph node (nodeId, cellPart, x, y, z, xN, yN, zN as
	/// text) and adds nodeConn links to the points just before and after it on the same road, each
	/// with the straight-line distance. For a road of three points, point 1 links to 2, point 2
	/// links to 1 and 3, and point 3 links to 2. A one-point road gets no links here.
	/// </summary>
	private void CreatePairs(int road){
		int navPoints = roadsXMLtoGraphs.SelectNodes("selbevel/navigation/road[" + road + "]/point").Count;

		XmlNode nodeId;
		XmlNode cellPart;
		XmlNode x;
		XmlNode y;
		XmlNode z;
		XmlNode xN;
		XmlNode yN;
		XmlNode zN;

		// Nodo Node
		XmlElement node ;

		// Nodo id
		XmlElement id;
		XmlText text;

		// Nodo cellPart
		XmlElement cellPartElement;
		XmlText cellPartText;

		// Nodo x
		XmlElement xElement;
		XmlText xText;

		// Nodo y
		XmlElement yElement;
		XmlText yText;

		// Nodo z
		XmlElement zElement;
		XmlText zText;

		// Nodo xN
		XmlElement xNElement;
		XmlText xNText;

		// Nodo yN
		XmlElement yNElement;
		XmlText yNText;

		// Nodo zN
		XmlElement zNElement;
		XmlText zNText;


		for (int i = 1; i <= navPoints; i++) {
			// Every point must have all eight child elements; a missing one gives a null node, and
			// the InnerText read below then throws.
			nodeId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/nodeId");
			cellPart= roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/cellPart");
			x = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/x");
			y = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/y");
			z = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/z");
			xN = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/xN");
			yN = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/yN");
			zN = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/zN");

			node = graphXML.CreateElement("node") ;
			graph.AppendChild(node) ;

			id = graphXML.CreateElement("id") ;
			node.AppendChild(id) ;
			// InnerText is already a string, so the culture argument leaves the text unchanged.
			text = graphXML.CreateTextNode(nodeId.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			id.AppendChild(text) ;

			cellPartElement = graphXML.CreateElement("cellPart") ;
			node.AppendChild(cellPartElement) ;
			cellPartText = graphXML.CreateTextNode(cellPart.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			cellPartElement.AppendChild(cellPartText) ;

			xElement = graphXML.CreateElement("x") ;
			node.AppendChild(xElement) ;
			xText = graphXML.CreateTextNode(x.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			xElement.AppendChild(xText) ;

			yElement = graphXML.CreateElement("y") ;
			node.AppendChild(yElement) ;
			yText = graphXML.CreateTextNode(y.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			yElement.AppendChild(yText) ;

			zElement = graphXML.CreateElement("z") ;
			node.AppendChild(zElement) ;
			zText = graphXML.CreateTextNode(z.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			zElement.AppendChild(zText) ;

			xNElement = graphXML.CreateElement("xN") ;
			node.AppendChild(xNElement) ;
			xNText = graphXML.CreateTextNode(xN.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			xNElement.AppendChild(xNText) ;

			yNElement = graphXML.CreateElement("yN") ;
			node.AppendChild(yNElement) ;
			yNText = graphXML.CreateTextNode(yN.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			yNElement.AppendChild(yNText) ;

			zNElement = graphXML.CreateElement("zN") ;
			node.AppendChild(zNElement) ;
			zNText = graphXML.CreateTextNode(zN.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
			zNElement.AppendChild(zNText) ;

			// The single-point check comes first, since for such a road i is both the first and
			// the last point.
			if(navPoints == 1){
				// ruta de un solo punto ; no hay conexiones propias
			}else if(i-1 == 0){																			// el 1er punto de la ruta
				// hay 1 conexion ; le sigue
				int j = i+1 ;
				// nodeId is reused for the neighbour's id; this works only because the node's own
				// id was already copied above.
				nodeId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/nodeId");
				XmlNode x2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/x");
				XmlNode y2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/y");
				XmlNode z2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/z");

				XmlElement nodeConn , idConn , distance ;
				XmlText idText , distText;

				nodeConn = graphXML.CreateElement("nodeConn") ;
				node.AppendChild(nodeConn) ;

				//id
				idConn = graphXML.CreateElement("idConn") ;
				nodeConn.AppendChild(idConn) ;
				idText = graphXML.CreateTextNode(nodeId.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
				idConn.AppendChild(idText) ;

				//distance
				distance = graphXML.CreateElement("distance") ;
				nodeConn.AppendChild(distance) ;
				// x, y and z still hold the current point, so the distance runs from this point to
				// its neighbour.
				distText = graphXML.CreateTextNode(calculateDistance(x,y,z,x2,y2,z2)) ;
				distance.AppendChild(distText) ;
			}else if(i == navPoints){																// el ultimo punto de la ruta
				// hay 1 conexion ; le precede
				int j = i-1 ;
				nodeId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/nodeId");
				XmlNode x2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/x");
				XmlNode y2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/y");
				XmlNode z2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/z");

				XmlElement nodeConn , idConn , distance ;
				XmlText idText , distText;

				nodeConn = graphXML.CreateElement("nodeConn") ;
				node.AppendChild(nodeConn) ;

				//id
				idConn = graphXML.CreateElement("idConn") ;
				nodeConn.AppendChild(idConn) ;
				idText = graphXML.CreateTextNode(nodeId.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
				idConn.AppendChild(idText) ;

				//distance
				distance = graphXML.CreateElement("distance") ;
				nodeConn.AppendChild(distance) ;
				distText = graphXML.CreateTextNode(calculateDistance(x,y,z,x2,y2,z2)) ;
				distance.AppendChild(distText) ;
			}else{																					// el resto de los puntos de la ruta
				// hay 2 conexiones ; le precede y le sigue
				int j = i-1 ;
				// For a middle point the previous neighbour is linked first, then the next, so its
				// links appear in road order.
				nodeId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/nodeId");
				XmlNode x2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/x");
				XmlNode y2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/y");
				XmlNode z2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/z");

				XmlElement nodeConn , idConn , distance ;
				XmlText idText , distText;

				nodeConn = graphXML.CreateElement("nodeConn") ;
				node.AppendChild(nodeConn) ;

				//id
				idConn = graphXML.CreateElement("idConn") ;
				nodeConn.AppendChild(idConn) ;
				idText = graphXML.CreateTextNode(nodeId.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
				idConn.AppendChild(idText) ;

				//distance
				distance = graphXML.CreateElement("distance") ;
				nodeConn.AppendChild(distance) ;
				distText = graphXML.CreateTextNode(calculateDistance(x,y,z,x2,y2,z2)) ;
				distance.AppendChild(distText) ;

				j = i+1 ;
				nodeId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/nodeId");
				x2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/x");
				y2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/y");
				z2 = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + j + "]/z");

				nodeConn = graphXML.CreateElement("nodeConn") ;
				node.AppendChild(nodeConn) ;

				//id
				idConn = graphXML.CreateElement("idConn") ;
				nodeConn.AppendChild(idConn) ;
				idText = graphXML.CreateTextNode(nodeId.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture)) ;
				idConn.AppendChild(idText) ;

				//distance
				distance = graphXML.CreateElement("distance") ;
				nodeConn.AppendChild(distance) ;
				distText = graphXML.CreateTextNode(calculateDistance(x,y,z,x2,y2,z2)) ;
				distance.AppendChild(distText) ;
			}
		}

	}

	/// <summary>
	/// Compares every pair of graph nodes i &lt; j by id; when they are equal, all nodeConn
	/// children of node j are moved to the end of node i's list. Node j remains but has no links,
	/// and FilterNodes removes it later. With three nodes sharing id 7, nodes 2 and 3 both end up
	/// empty and node 1 holds all the links.
	/// </summary>
	private void FilterPairs() {
		/* Recorre todos los nodos */
		int graphNodeCount = graphXML.SelectNodes("selbevel/graph/node").Count;
		XmlNode nodoAct,nodoCom;
		int id1,id2,count;
		XmlNode nodeConn , parentAct ;

		for (int i = 1; i < graphNodeCount; i++) {
			for (int j = i+1; j <= graphNodeCount; j++) {
				nodoAct = graphXML.SelectSingleNode("selbevel/graph/node[" + i + "]/id");
				nodoCom = graphXML.SelectSingleNode("selbevel/graph/node[" + j + "]/id");

				// Ids are parsed as double and truncated, so "4" and "4.0" match, and "4.9" counts
				// as 4.
				id1 = (int)Convert.ToDouble(nodoAct.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);
				id2 = (int)Convert.ToDouble(nodoCom.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);
				/* Compara los id de los nodos de a dos elementos */
				if(id1 == id2){

					/* Empieza a copiar los nodos conexos y los acopla al nodo siguiente en el xml en la ultima posicion */

					count = nodoCom.ParentNode.SelectNodes("nodeConn").Count;

					// AppendChild on a node already in the document first removes it from its old
					// parent, so each pass shrinks node j's count by one until it reaches 0.
					while(count != 0){
						nodeConn = nodoCom.ParentNode.SelectSingleNode ("nodeConn[1]") ;
						parentAct = nodoAct.ParentNode;
						parentAct.AppendChild(nodeConn);
						count = nodoCom.ParentNode.SelectNodes("nodeConn").Count;
					}

					/* Procede a borrar los nodos que copio anteriormente */
					while(count != 0){
						nodeConn = nodoCom.ParentNode.SelectSingleNode("nodeConn[1]");
						if(nodeConn != null){
							nodeConn.ParentNode.RemoveChild(nodeConn);
							count = nodoCom.ParentNode.SelectNodes("nodeConn").Count;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes every node without nodeConn children. i advances only when a node is kept, since
	/// removing node[i] shifts the next node into position i. With nodes A (no links) and B
	/// (links), A is removed, B becomes node[1] and is kept.
	/// </summary>
	private void FilterNodes(){
		int count;
		XmlNode node;
		int nodeConnCount;
		int i = 1;
		count = graphXML.SelectNodes("selbevel/graph/node").Count;

		while (i <= count)
		{
			node = graphXML.SelectSingleNode("selbevel/graph/node[" + i + "]");
			nodeConnCount = node.SelectNodes("nodeConn").Count;
			if (nodeConnCount == 0)
			{
				node.ParentNode.RemoveChild(node);
				count = graphXML.SelectNodes("selbevel/graph/node").Count;
			}
			else
			{
				i++;
			}
		}
	}

	/// <summary>
	/// Parses both points with invariant culture, so decimals use a dot, and returns their
	/// Euclidean distance as an invariant-culture string; (0,0,0) and (3,4,0) give "5".
	/// </summary>
	private string calculateDistance(XmlNode x,XmlNode y,XmlNode z,XmlNode xAlt,XmlNode yAlt,XmlNode zAlt){
		Vector3 vector1;
		vector1.x = (float)Convert.ToDouble(x.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);
		vector1.y = (float)Convert.ToDouble(y.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);
		vector1.z = (float)Convert.ToDouble(z.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);

		Vector3 vector2;
		vector2.x = (float)Convert.ToDouble(xAlt.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);
		vector2.y = (float)Convert.ToDouble(yAlt.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);
		vector2.z = (float)Convert.ToDouble(zAlt.InnerText.ToString(),System.Globalization.CultureInfo.InvariantCulture);

		float a = Vector3.Distance(vector1,vector2);
		a.ToString();
		return Vector3.Distance(vector1,vector2).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}
