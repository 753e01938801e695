/*
 * Builds a navigation graph file from a road file whenever a save is requested. Update loads the
 * roads XML named by EditorControl, createGraphXML starts an empty selbevel/graph document, and
 * CreatePairs turns each road point into a node linked to its neighbours on the same road, with
 * their distances. FilterPairs then merges nodes that share an id, so links from several roads
 * gather on one node, and FilterNodes deletes the nodes left with no links. The fields
 * roadsXMLtoGraphs, graphXML, graph and roadNumbers are shared state set up in that order, so the
 * steps only work when called in this sequence.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;

public class CreateGraphs : MonoBehaviour
{


    /// <summary>
    /// Static gate set from outside this class; while it is false, Update does nothing, even on F12
    /// or saved progress.
    /// </summary>
    public static bool canSaveGraphs;

    //Nodos tipo Road de entrada.
    XmlDocument roadsXMLtoGraphs;
    //Nodo graph de salida.
    XmlDocument graphXML;

    /// <summary>
    /// The document parts are kept as fields because graph is the parent of every node CreatePairs
    /// appends, so createGraphXML must run before it.
    /// </summary>
    XmlDeclaration declaration;
    XmlElement selbevel;
    XmlElement graph;

    /// <summary>
    /// Number of road elements in the loaded file, counted in Update before CreateRoadPairs walks
    /// roads 1..roadNumbers.
    /// </summary>
    int roadNumbers;

    EditorControl editorControl;


    // Use this for initialization
    void Start ()
    {
        // Update reads this component's flags and file names every frame once canSaveGraphs is on,
        // so the parent object must carry an EditorControl.
        editorControl = (transform.parent.GetComponent(typeof(EditorControl)) as EditorControl);
        graphXML = new XmlDocument();
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (canSaveGraphs)
        {
            // progressSaved is cleared at the end of this block, so one save produces one export
            // instead of one per frame.
            if (Input.GetKeyDown(KeyCode.F12) || editorControl.progressSaved)
            {
                // A fresh document for each export; if neither roadCreated nor roadLoaded is set,
                // nothing is loaded, every count below is zero and no file is written.
                roadsXMLtoGraphs = new XmlDocument();
                if (editorControl.roadCreated)
                {
                    roadsXMLtoGraphs.Load(editorControl.newRoad + ".xml");
                }
                if (editorControl.roadLoaded)
                {
                    roadsXMLtoGraphs.Load(editorControl.loadRoad + ".xml");
                }

                //Calcula cuántos nodos Roads tiene el road.
                roadNumbers = roadsXMLtoGraphs.SelectNodes("selbevel/navigation/road").Count;

                // A new graph document on every run, so nodes from an earlier export do not pile
                // up.
                graphXML = new XmlDocument();

                createGraphXML();

                // Order matters: FilterPairs needs every node present to find shared ids, and
                // FilterNodes must follow it to drop the nodes the merge emptied.
                CreateRoadPairs();
                FilterPairs();
                FilterNodes();

                if (editorControl.roadCreated)
                {
                    // The output name is the input base name plus "G.xml"; for example, map1.xml
                    // is read and map1G.xml is written.
                    graphXML.Save(editorControl.newRoad + "G.xml");
                }
                if (editorControl.roadLoaded)
                {
                    graphXML.Save(editorControl.loadRoad + "G.xml");
                }
                editorControl.progressSaved = false;
            }

        }
    }

    void createGraphXML()
    {
        //Crea <declaration>.
        declaration = graphXML.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
        graphXML.AppendChild(declaration);

        //Crea el elemento raíz <selbevel> en el DOM.
        selbevel = graphXML.CreateElement("selbevel");
        graphXML.AppendChild(selbevel);

        //Crea el elemento <graph> dentro del <selbevel>.
        graph = graphXML.CreateElement("graph");
        selbevel.AppendChild(graph);
    }

    //Dependiendo del número de roads que tenga el mapa, crea un par de nodos por cada road.
    void CreateRoadPairs()
    {
        // XPath positions start at 1, so the loop runs from 1 to roadNumbers inclusive.
        for (int i = 1; i <= roadNumbers; i++) 
        {
            CreatePairs(i);
        }

    }

    //Crea un par de nodos por cada road, donde par es cada punto que aparezca en el road.
    void CreatePairs(int road)
    {
        // Points are counted per road, and their XPath indexes are also 1-based.
        int pointNumbers = roadsXMLtoGraphs.SelectNodes("selbevel/navigation/road[" + road + "]/point").Count;

        for (int i = 1; i <= pointNumbers; i++)
        {
            // Each child is read by its own query; if one is missing, SelectSingleNode gives null
            // and the InnerText reads below throw a NullReferenceException.
            XmlNode pointId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road["+ road +"]/point[" + i + "]/nodeId");
            XmlNode pointCelPart = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/cellPart");
            XmlNode pointX = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/x");
            XmlNode pointY = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/y");
            XmlNode pointZ = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/z");
            XmlNode pointXN = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/xN");
            XmlNode pointYN = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/yN");
            XmlNode pointZN = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + i + "]/zN");

            // One node per point, in road order and then point order; a point that appears on
            // several roads becomes several nodes here until FilterPairs merges them.
            XmlElement node = graphXML.CreateElement("node");
            graph.AppendChild(node);

            XmlElement id = graphXML.CreateElement("id");
            node.AppendChild(id);

            // InnerText is already a string, so the text is copied unchanged into the new element.
            XmlText nID = graphXML.CreateTextNode(pointId.InnerText.ToString(CultureInfo.InvariantCulture));
            id.AppendChild(nID);

            XmlElement celPart = graphXML.CreateElement("cellPart");
            node.AppendChild(celPart);

            XmlText nPart = graphXML.CreateTextNode(pointCelPart.InnerText.ToString(CultureInfo.InvariantCulture));
            celPart.AppendChild(nPart);

            XmlElement x = graphXML.CreateElement("x");
            node.AppendChild(x);

            XmlText nX = graphXML.CreateTextNode(pointX.InnerText.ToString(CultureInfo.InvariantCulture));
            x.AppendChild(nX);

            XmlElement y = graphXML.CreateElement("y");
            node.AppendChild(y);

            XmlText nY = graphXML.CreateTextNode(pointY.InnerText.ToString(CultureInfo.InvariantCulture));
            y.AppendChild(nY);

            XmlElement z = graphXML.CreateElement("z");
            node.AppendChild(z);

            XmlText nZ = graphXML.CreateTextNode(pointZ.InnerText.ToString(CultureInfo.InvariantCulture));
            z.AppendChild(nZ);

            XmlElement xN = graphXML.CreateElement("xN");
            node.AppendChild(xN);

            XmlText nXN = graphXML.CreateTextNode(pointXN.InnerText.ToString(CultureInfo.InvariantCulture));
            xN.AppendChild(nXN);

            XmlElement yN = graphXML.CreateElement("yN");
            node.AppendChild(yN);

            XmlText nYN = graphXML.CreateTextNode(pointYN.InnerText.ToString(CultureInfo.InvariantCulture));
            yN.AppendChild(nYN);

            XmlElement zN = graphXML.CreateElement("zN");
            node.AppendChild(zN);

            XmlText nZN = graphXML.CreateTextNode(pointZN.InnerText.ToString(CultureInfo.InvariantCulture));
            zN.AppendChild(nZN);

            //Miramos el punto anterior y el siguiente para averiguar sus nodeConn.
            //Primer caso particular, añadir el punto siguiente;
            if (pointNumbers == 1)
            {
                //Un único punto, no tiene conexiones.
            }
            else if (i - 1 == 0)
            {
                // The first point links only to point 2; for a road with ids 10, 11 and 12, node
                // 10 gets a single nodeConn to 11.
                int next = i + 1;
                // pointId is reused to hold the neighbour's id, now that this point's own id has
                // been written.
                pointId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/nodeId");
                XmlNode connX = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/x");
                XmlNode connY = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/y");
                XmlNode connZ = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/z");

                XmlElement nodeConn = graphXML.CreateElement("nodeConn");
                node.AppendChild(nodeConn);

                XmlElement idConn = graphXML.CreateElement("idConn");
                nodeConn.AppendChild(idConn);

                XmlText nIdConn = graphXML.CreateTextNode(pointId.InnerText.ToString(CultureInfo.InvariantCulture));
                idConn.AppendChild(nIdConn);

                XmlElement distance = graphXML.CreateElement("distance");
                nodeConn.AppendChild(distance);

                // The distance uses only x, y and z of both points; xN, yN and zN are copied but
                // not used here.
                XmlText nDistance = graphXML.CreateTextNode(calculateDistance(pointX, pointY, pointZ, connX, connY, connZ));
                distance.AppendChild(nDistance);
            }
            //Segundo caso particular, añadir el punto anterior;
            else if (i == pointNumbers)
            {
                // The last point links only back; in the 10, 11, 12 example, node 12 gets one
                // nodeConn to 11.
                int prev = i - 1;
                pointId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/nodeId");
                XmlNode connX = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/x");
                XmlNode connY = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/y");
                XmlNode connZ = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/z");

                XmlElement nodeConn = graphXML.CreateElement("nodeConn");
                node.AppendChild(nodeConn);

                XmlElement idConn = graphXML.CreateElement("idConn");
                nodeConn.AppendChild(idConn);

                XmlText nIdConn = graphXML.CreateTextNode(pointId.InnerText.ToString(CultureInfo.InvariantCulture));
                idConn.AppendChild(nIdConn);

                XmlElement distance = graphXML.CreateElement("distance");
                nodeConn.AppendChild(distance);

                XmlText nDistance = graphXML.CreateTextNode(calculateDistance(pointX, pointY, pointZ, connX, connY, connZ));
                distance.AppendChild(nDistance);
            }
            //Caso general, añadir el punto anterior y el punto siguiente.
            else
            {
                // A middle point gets two nodeConn elements, previous first and then next; node 11
                // links to 10 and then to 12.
                int prev = i - 1;
                pointId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/nodeId");
                XmlNode connX = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/x");
                XmlNode connY = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/y");
                XmlNode connZ = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + prev + "]/z");

                XmlElement nodeConn = graphXML.CreateElement("nodeConn");
                node.AppendChild(nodeConn);

                XmlElement idConn = graphXML.CreateElement("idConn");
                nodeConn.AppendChild(idConn);

                XmlText nIdConn = graphXML.CreateTextNode(pointId.InnerText.ToString(CultureInfo.InvariantCulture));
                idConn.AppendChild(nIdConn);

                XmlElement distance = graphXML.CreateElement("distance");
                nodeConn.AppendChild(distance);

                XmlText nDistance = graphXML.CreateTextNode(calculateDistance(pointX, pointY, pointZ, connX, connY, connZ));
                distance.AppendChild(nDistance);

                int next = i + 1;
                pointId = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/nodeId");
                connX = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/x");
                connY = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/y");
                connZ = roadsXMLtoGraphs.SelectSingleNode("selbevel/navigation/road[" + road + "]/point[" + next + "]/z");

                nodeConn = graphXML.CreateElement("nodeConn");
                node.AppendChild(nodeConn);

                idConn = graphXML.CreateElement("idConn");
                nodeConn.AppendChild(idConn);

                nIdConn = graphXML.CreateTextNode(pointId.InnerText.ToString(CultureInfo.InvariantCulture));
                idConn.AppendChild(nIdConn);

                distance = graphXML.CreateElement("distance");
                nodeConn.AppendChild(distance);

                nDistance = graphXML.CreateTextNode(calculateDistance(pointX, pointY, pointZ, connX, connY, connZ));
                distance.AppendChild(nDistance);
            }

        }
    }

        void FilterPairs()
        {
            // The node count stays fixed here, because this method moves links but removes no
            // nodes.
            int nodeCount = graphXML.SelectNodes("selbevel/graph/node").Count;
            XmlNode beginID;
            XmlNode endID;
            XmlNode nodeIDConn;
            XmlNode nodeParent;

            int begin;
            int end;
            int childCount;

            // Each pair i<j is compared once; if nodes 1, 2 and 3 all have id 5, the links of 2
            // and 3 move to 1, and the later 2-to-3 check finds node 3 already empty.
            for (int i = 1; i < nodeCount; i++)
            {
                for (int j = i + 1; j <= nodeCount; j++)
                {
                    beginID = graphXML.SelectSingleNode("selbevel/graph/node[" + i + "]/id");
                    endID = graphXML.SelectSingleNode("selbevel/graph/node[" + j + "]/id");

                    // Ids are compared as numbers truncated to int, so "5" and "5.0" match.
                    begin = (int)Convert.ToDouble(beginID.InnerText.ToString(), CultureInfo.InvariantCulture);
                    end = (int)Convert.ToDouble(endID.InnerText.ToString(), CultureInfo.InvariantCulture);
                    if (begin == end)
                    {
                        childCount = endID.ParentNode.SelectNodes("nodeConn").Count;

                        //Mover los nodeConn.
                        while (childCount != 0)
                        {
                            // Appending a node that is already in the document moves it, so each
                            // pass shortens node j's list, and the recount below ends the loop
                            // once it is empty.
                            nodeIDConn = endID.ParentNode.SelectSingleNode("nodeConn[1]");
                            nodeParent = beginID.ParentNode;
                            nodeParent.AppendChild(nodeIDConn);
                            childCount = endID.ParentNode.SelectNodes("nodeConn").Count;

                        }
                    }
                }
            }
        }


    void FilterNodes()
    {
        int nodeCount = graphXML.SelectNodes("selbevel/graph/node").Count;
        XmlNode graphNode;
        int childNodes;

        // i advances only when a node is kept, because removing node i shifts the next node into
        // position i.
        int i = 1;
        while (i <= nodeCount)
        {
            graphNode = graphXML.SelectSingleNode("selbevel/graph/node[" + i + "]");

            childNodes = graphNode.SelectNodes("nodeConn").Count;

            // Nodes without nodeConn are those from single-point roads and the copies emptied by
            // FilterPairs.
            if (childNodes == 0)
            {
                graphNode.ParentNode.RemoveChild(graphNode);
                nodeCount = graphXML.SelectNodes("selbevel/graph/node").Count;
            }
            else
            {
                i++;
            }
        }

    }



    //Calcular la distancia del punto.
    string calculateDistance (XmlNode x, XmlNode y, XmlNode z, XmlNode xAlt, XmlNode yAlt, XmlNode zAlt)
    {
        // Coordinates are parsed with the invariant culture, so '.' is the decimal separator;
        // unparsable text throws a FormatException.
        Vector3 myPoint;
        myPoint.x = (float)Convert.ToDouble(x.InnerText.ToString(), CultureInfo.InvariantCulture);
        myPoint.y = (float)Convert.ToDouble(y.InnerText.ToString(), CultureInfo.InvariantCulture);
        myPoint.z = (float)Convert.ToDouble(z.InnerText.ToString(), CultureInfo.InvariantCulture);

        Vector3 altPoint;
        altPoint.x = (float)Convert.ToDouble(xAlt.InnerText.ToString(), CultureInfo.InvariantCulture);
        altPoint.y = (float)Convert.ToDouble(yAlt.InnerText.ToString(), CultureInfo.InvariantCulture);
        altPoint.z = (float)Convert.ToDouble(zAlt.InnerText.ToString(), CultureInfo.InvariantCulture);
        
        // For points (0,0,0) and (3,4,0), this returns "5".
        string sDistance = Vector3.Distance(myPoint, altPoint).ToString(CultureInfo.InvariantCulture);
        return sDistance;
    }


}
