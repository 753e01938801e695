/*
 * Once MasterLevel reports that securityVertex has finished importing, draws one LineRenderer for
 * each air-node connection. Each line is cloned from the "LineConn" scene object and placed under
 * a new "LineConns" child of this object. The pathsShowed flag makes the lines get built only
 * once.
 */
using UnityEngine;
using System.Xml.XPath;

public class ShowAirPaths : MonoBehaviour {

    private MasterLevel masterLevel;
    private bool pathsShowed = false;


    private void Start() {

        masterLevel = (MasterLevel)(GameObject.Find("MasterLevelGO")).GetComponent(typeof(MasterLevel));
    }


    private void Update() {

        if (!pathsShowed && masterLevel.securityVertex.allImported) {
            DebugShowLines();

            pathsShowed = true;
        }
    }


    private void DebugShowLines() {

        GameObject prefabLineConn = GameObject.Find("LineConn");
        LineRenderer line = prefabLineConn.GetComponent(typeof(LineRenderer)) as LineRenderer;
        GameObject goLines = new GameObject();

        goLines.name = "LineConns";
        goLines.transform.parent = gameObject.transform;

        foreach (AirNode node in masterLevel.allAirNodes) {

            foreach (AirNodeConn nodeToConn in node.connects) {

                // Searches linearly for the node whose id equals idConn. The break stops at the
                // first match, and a connection to an id that no node has draws nothing.
                foreach (AirNode node2 in masterLevel.allAirNodes) {

                    if (nodeToConn.idConn == node2.id) {
                        LineRenderer goLine = Instantiate(line) as LineRenderer;

                        goLine.name = node.id.ToString() + "_to_" + node2.id.ToString();
                        goLine.transform.parent = goLines.transform;
                        goLine.SetVertexCount(2);
                        goLine.SetPosition(0, node.position);
                        goLine.SetPosition(1, node2.position);
                        // With world space off, the two positions are read relative to the clone's
                        // own transform, which sits under LineConns.
                        goLine.useWorldSpace = false;

                        goLine.gameObject.layer = LayerMask.NameToLayer("Default");
                        break;
                    }
                }
            }
        }
    }
}
