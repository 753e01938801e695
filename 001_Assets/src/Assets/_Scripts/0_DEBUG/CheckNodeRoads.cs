/*
 * When F6 is pressed, compares each point of each road in the shared road XML with each point of
 * every later road. If two points lie within 0.5 units of each other, the second point takes the
 * first point's nodeId, position and xN/yN/zN values, so the two roads share one node. If any
 * point was snapped, the XML is saved under the road name held by the parent's EditorControl, the
 * line-renderer clones are rebuilt from the edited data, and CreateGraphs is allowed to save
 * graphs again. Start must have run first, because it finds editorControl and the Path template.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

public class CheckNodeRoads : MonoBehaviour {

    /// <summary>
    /// Set in Update and read again by DrawAllRoads, so the redraw uses the road count from the
    /// last F6 pass.
    /// </summary>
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
    /// <summary>
    /// Set by any snap during a pass and cleared only after the save and redraw, so one save covers
    /// all snaps in that pass.
    /// </summary>
    private bool needUpdate = false;
    private XmlTextReader reader;
    private XmlNode cellPart;
    private XmlNode nodeIdA;
    private XmlNode nodeIdB;
    private XmlNode xXMLA;
    private XmlNode yXMLA;
    private XmlNode zXMLA;
    private XmlNode xXMLB;
    private XmlNode yXMLB;
    private XmlNode zXMLB;
    private XmlNode xXMLNA;
    private XmlNode yXMLNA;
    private XmlNode zXMLNA;
    private XmlNode xXMLNB;
    private XmlNode yXMLNB;
    private XmlNode zXMLNB;
    private XmlElement tempElement;
    private GameObject path;
    private GameObject[] pathsGO;
    private EditorControl editorControl;


    private void Start() {

        // Needs this object's parent to carry an EditorControl, because the save names and flags
        // are read from it.
        editorControl = (EditorControl)((transform.parent).GetComponent(typeof(EditorControl)));
        // Template for every road line drawn in DrawOneRoad, found by name in the scene.
        path = GameObject.Find("Path");
    }


    private void Update() {

        if (Input.GetKeyDown(KeyCode.F6)) {

            roadNumbers = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;

            // Taking only j greater than i checks each unordered pair once and never compares a
            // road with itself; with three roads the pairs are (1,2), (1,3) and (2,3).
            for (int i = 0; i < roadNumbers - 1; i++) {

                for (int j = i + 1; j < roadNumbers; j++) {

                    // XPath positions start at 1, so the zero-based loop indexes are shifted up by
                    // one.
                    roadA = i + 1;
                    roadB = j + 1;

                    mPoints = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road[" + roadA + "]/point").Count;
                    nPoints = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road[" + roadB + "]/point").Count;

                    for (int m = 0; m < mPoints; m++) {

                        for (int n = 0; n < nPoints; n++) {

                            // Point positions are also 1-based for XPath.
                            pointA = m + 1;
                            pointB = n + 1;

                            // first
                            nodeIdA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/nodeId");

                            xXMLA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/x");
                            yXMLA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/y");
                            zXMLA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/z");

                            // Parsing with the invariant culture reads the decimal point the same
                            // way whatever the machine's locale is.
                            vectorA.x = (float)System.Convert.ToDouble(xXMLA.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            vectorA.y = (float)System.Convert.ToDouble(yXMLA.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            vectorA.z = (float)System.Convert.ToDouble(zXMLA.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);

                            // The xN/yN/zN values play no part in the distance test; they are only
                            // read so they can be copied when a pair is snapped.
                            xXMLNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/xN");
                            yXMLNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/yN");
                            zXMLNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadA + "]/point[" + pointA + "]/zN");

                            // second
                            nodeIdB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/nodeId");

                            xXMLB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/x");
                            yXMLB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/y");
                            zXMLB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/z");

                            vectorB.x = (float)System.Convert.ToDouble(xXMLB.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            vectorB.y = (float)System.Convert.ToDouble(yXMLB.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            vectorB.z = (float)System.Convert.ToDouble(zXMLB.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);

                            xXMLNB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/xN");
                            yXMLNB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/yN");
                            zXMLNB = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadB + "]/point[" + pointB + "]/zN");

                            // check both
                            checkDistance = Vector3.Distance(vectorA, vectorB);

                            // The limit includes 0.5: A at (0,0,0) and B at (0.3,0.4,0) are
                            // exactly 0.5 apart and get merged. In each pair the later road's
                            // point is moved onto the earlier road's point, and the earlier point
                            // never changes.
                            if (checkDistance <= 0.5f) {
                                
                                // InnerText is written directly into the shared XmlDocument, so
                                // later comparisons in the same pass already see the merged
                                // values.
                                nodeIdB.InnerText = nodeIdA.InnerText.ToString();
                                xXMLB.InnerText = xXMLA.InnerText.ToString();
                                yXMLB.InnerText = yXMLA.InnerText.ToString();
                                zXMLB.InnerText = zXMLA.InnerText.ToString();

                                vectorB.x = (float)System.Convert.ToDouble(xXMLB.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                vectorB.y = (float)System.Convert.ToDouble(yXMLB.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                vectorB.z = (float)System.Convert.ToDouble(zXMLB.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);

                                xXMLNB.InnerText = xXMLNA.InnerText.ToString();
                                yXMLNB.InnerText = yXMLNA.InnerText.ToString();
                                zXMLNB.InnerText = zXMLNA.InnerText.ToString();

                                needUpdate = true;
                            }
                        }
                    }
                }
            }

            // Both flags are checked on their own, so if both are set the document is written to
            // both file names.
            if (needUpdate) {
                if (editorControl.roadCreated) {
                    XMLPaths.roadsXML.Save(editorControl.newRoad + ".xml");
                }

                if (editorControl.roadLoaded) {
                    XMLPaths.roadsXML.Save(editorControl.loadRoad + ".xml");
                }

                // The redraw runs after the save and reads the same in-memory document.
                UpdatePaths();

                needUpdate = false;
                // Static flag read elsewhere to allow the graphs to be saved again after the road
                // data changed.
                CreateGraphs.canSaveGraphs = true;
            }
        }
    }


    private void UpdatePaths() {

        // Old clones are destroyed before new ones are drawn. Doing it the other way round would
        // find and destroy the fresh clones too, since they carry the same tag.
        DeletePaths();
        DrawAllRoads();
    }


    private void DeletePaths() {

        // Finds the clones tagged "lineClon" by DrawOneRoad.
        pathsGO = GameObject.FindGameObjectsWithTag("lineClon");

        for (int i = 0; i < pathsGO.Length; i++) {
            Destroy(pathsGO[i]);
        }
    }


    private void DrawAllRoads() {

        // Road positions run from 1 to roadNumbers to match 1-based XPath indexing.
        for (int line = 1; line < roadNumbers + 1; line++) {

            int lineVertex;
            lineVertex = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road[" + line + "]/point").Count;

            DrawOneRoad(lineVertex, line);
        }
    }

    private void DrawOneRoad(int lineVertex, int line) {

        // Clones the template at its own position and rotation, and tags the clone so that the
        // next DeletePaths removes it.
        GameObject rePath = Instantiate(path, path.transform.position, path.transform.rotation) as GameObject;
        rePath.tag = "lineClon";

        LineRenderer line3D = rePath.GetComponent(typeof(LineRenderer)) as LineRenderer;
        // The vertex count is set before any SetPosition call; XML point k goes to line index k-1.
        line3D.SetVertexCount(lineVertex);

        for (int vertex = 1; vertex < lineVertex + 1; vertex++) {

            XmlNode xXML;
            XmlNode yXML;
            XmlNode zXML;
            Vector3 vector;

            xXML = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + line + "]/point[" + vertex + "]/x");
            yXML = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + line + "]/point[" + vertex + "]/y");
            zXML = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + line + "]/point[" + vertex + "]/z");
            vector.x = (float)System.Convert.ToDouble(xXML.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            vector.y = (float)System.Convert.ToDouble(yXML.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            vector.z = (float)System.Convert.ToDouble(zXML.InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            line3D.SetPosition(vertex-1, vector);
        }
    }
}
