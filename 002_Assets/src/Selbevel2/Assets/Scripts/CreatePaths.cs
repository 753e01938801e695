/*
 * Lets the user draw a path in the scene with the mouse. Each LateUpdate casts a ray from the
 * cursor; F2 appends the hit point, its normal and the dotted name of the hit object to
 * pathPointArray, and Backspace or Delete drops the last point unless left Shift is held. While
 * drawing, the main LineRenderer keeps one extra vertex that follows the cursor, and a red or blue
 * guide line shows the segment from the last point. Return, with more than one point placed, hands
 * a copy of the points to XMLPaths through its static fields, clones the Path object with the
 * drawn line and resets for the next path.
 */
using UnityEngine;
using System.Collections;

public class CreatePaths : MonoBehaviour {

    Ray mouseRay;
    Ray pathRay;

    RaycastHit mouseHit;
    RaycastHit pathHit;
    RaycastHit tempHit;

    bool mouseHitting;
    bool enterPressed;

    string selected;
    
    /// <summary>
    /// The last placed point, used as the start of the guide lines and the distance label;
    /// Vector3.zero means no point has been placed.
    /// </summary>
    Vector3 actualPoint;
    Vector3 distanceFromTarget;

    /// <summary>
    /// Number of placed points; the line holds lineVertex + 1 vertices, and the last one tracks the
    /// mouse.
    /// </summary>
    int lineVertex;
    
    LineRenderer line;
    GameObject lineRedGO;
    LineRenderer lineRed;
    GameObject lineBlueGO;
    LineRenderer lineBlue;
    GameObject path;

    /// <summary>
    /// Set to false when an undo leaves one point or none, and set back to true on F2.
    /// </summary>
    bool lineBlueIsVisible = true;

    //El objeto anterior no coincide con los visibles en el  gizmo.
    string objAnterior;

    string objActual;

    //Contiene los RoadsVo que consta cada ruta.
    ArrayList pathPointArray;
    PathPoint pathPoint;

    /// <summary>
    /// True while left Shift is held, which makes the undo keys do nothing.
    /// </summary>
    bool cantChange;

	// Use this for initialization
	void Start () 
	{

        // LineRed, LineBlue and Path are looked up by name, so those objects must exist in the
        // scene at start.
        line = GetComponent(typeof(LineRenderer)) as LineRenderer;

        lineRedGO = GameObject.Find("LineRed");
        lineRed = (lineRedGO.GetComponent(typeof(LineRenderer)) as LineRenderer);
        lineRed.SetVertexCount(2);

        lineBlueGO = GameObject.Find("LineBlue");
        lineBlue = (lineBlueGO.GetComponent(typeof(LineRenderer)) as LineRenderer);
        lineBlue.SetVertexCount(2);

        path = GameObject.Find("Path");

        pathPointArray = new ArrayList();
        pathPoint = new PathPoint();

	
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
        mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        
        // The cursor ray reaches at most 200 units; beyond that nothing is selected and no point
        // can be added.
        if (Physics.Raycast(mouseRay, out mouseHit, 200))
        {
            selected = mouseHit.collider.gameObject.name;
            mouseHitting = true;
        } else
        {
            selected = string.Empty;
            mouseHitting = false;
        }
        
        GUITextToMouse();

        //Si el número de vértices de la línea renderer es cero, desactivamos las líneas.
        if (lineVertex == 0)
        {
            line.enabled = false;
            lineBlue.enabled = false;
            lineRed.enabled = false;
        }

        if (Input.GetKeyDown(KeyCode.F2) && mouseHitting) 
        {
            line.enabled = true;
            lineBlueIsVisible = true;
            // Plus 2: the new point goes at index lineVertex, and one trailing vertex follows the
            // cursor.
            line.SetVertexCount(lineVertex + 2);
            line.SetPosition(lineVertex, mouseHit.point);

            actualPoint = mouseHit.point;

            objAnterior = mouseHit.collider.gameObject.name;

            pathPoint = new PathPoint();
            pathPoint.point = mouseHit.point;
            pathPoint.normal = mouseHit.normal;
            pathPoint.name = searchParents(mouseHit.collider.transform);
    

            pathPointArray.Add(pathPoint);
            pathPoint = null;

            lineVertex++;
            // pathCreated is true only once two or more points exist.
            if (lineVertex > 1)
            {
            XMLPaths.pathCreated = true;
            } else
            {
                XMLPaths.pathCreated = false;
            }
        } 

        if (lineVertex >=  1 && mouseHitting)
        {
            line.SetPosition(lineVertex, mouseHit.point);

            objActual = mouseHit.collider.gameObject.name;
            
            lineRed.enabled = false;
            lineBlue.enabled = false;

            // When the cursor is over a different object than the last point, a ray from the last
            // point toward the cursor, up to 150 units, finds the first surface, and the red line
            // runs from that hit to the cursor.
            if (string.Compare(objActual, objAnterior) != 0)
            {
                lineRed.enabled = true;

                pathRay = new Ray(actualPoint, (mouseHit.point - actualPoint).normalized);

                Physics.Raycast(pathRay, out pathHit, 150);

                lineRed.SetPosition(0,pathHit.point);
                lineRed.SetPosition(1, mouseHit.point);
            } else
            {
                if (lineBlueIsVisible)
                {
                    lineBlue.enabled = true;
                } else
                {
                    lineBlue.enabled = false;
                }
                lineBlue.SetPosition(0, actualPoint);
                lineBlue.SetPosition(1, mouseHit.point);
            }
        }
        
        
        //Cuando pulsamos enter, termina la ruta y se crea el nuevo objeto.
        if (Input.GetKeyDown(KeyCode.Return) && lineVertex > 1)
        {
            line.enabled = false;
            lineRed.enabled = false;
            lineBlue.enabled = false;
            lineVertex = 0;
            XMLPaths.roadNumbers++;

            // A new ArrayList copy, so the Clear below does not empty the list XMLPaths received.
            XMLPaths.roadsArray = new ArrayList(pathPointArray);
            XMLPaths.enterPressed = true;
            if (pathPointArray.Count > 1)
            {
                PathCreated();
            }
            pathPointArray.Clear();
            actualPoint = Vector3.zero;
        }

        //Con shift, no tenemos en cuenta las teclas de borrado.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            cantChange = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            cantChange = false;
        }
        if (!cantChange)
        {
            //Retroceder el proceso con suprimir o backspace la última coordenada.
            if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
            {
                if (lineVertex > 0)
                {
                    lineVertex = lineVertex - 1;
                    // The vertex count stays at lineVertex + 1 to keep the trailing cursor vertex.
                    line.SetVertexCount(lineVertex + 1);

                    pathPoint = new PathPoint();
               
                    if (lineVertex > 1) { 

                        // Count - 2 is the second-to-last point, which becomes the last one after
                        // the RemoveAt below; with 3 points, actualPoint moves to point 2.
                        pathPoint = (PathPoint)pathPointArray[(pathPointArray.Count - 2)];
                        XMLPaths.pathCreated = true;
                    } else
                    {
                        XMLPaths.pathCreated = false;
                    }
                    
                    if (lineVertex <= 1)
                    {
                        lineBlueIsVisible = false;
                    }

                    actualPoint = pathPoint.point;
       
                    pathPoint = null;

                    pathPointArray.RemoveAt(pathPointArray.Count - 1);
                }
            }
        }
    }

    void GUITextToMouse ()
    {
        guiText.pixelOffset = Input.mousePosition;
        // A zero actualPoint, set after Return, hides the distance part of the label.
        if (actualPoint != Vector3.zero)
        {
            guiText.text = selected + " [" + Vector3.Distance(actualPoint, mouseHit.point) + "]";
        } else
        {
            guiText.text = selected;
        }
    }

    //Este método crea un clon del original con la ruta dibujada.
    //El exportador como tiene que transformar las coordenadas locales del GameObject original
    //tiene que hacerse una copia con esa ruta para serializarlos a Unity.
    void PathCreated ()
    {
        int i = 0;
        // The clone keeps Path's transform, is tagged lineClon and gets one vertex per stored
        // world hit point.
        GameObject pathClon = Instantiate(path, path.transform.position, path.transform.rotation) as GameObject;
        pathClon.tag = "lineClon";
        LineRenderer lineClon = pathClon.GetComponent(typeof(LineRenderer)) as LineRenderer;
        lineClon.SetVertexCount(pathPointArray.Count);
        foreach (PathPoint point in pathPointArray)
        {
            lineClon.SetPosition(i, point.point);
            i++;
        }
    }

string searchParents (Transform myTransform)
{
    // Builds the name from the root down, for example "Level.Block3.Wall" for a Wall under Block3
    // under Level.
    string stringfinal = myTransform.name;

        while (myTransform.parent != null){
            stringfinal = myTransform.parent.name + "." + stringfinal;
            myTransform = myTransform.parent;
        }
        if (myTransform.parent == null)
        {
            myTransform = null;
        }
    return stringfinal;
}

}
