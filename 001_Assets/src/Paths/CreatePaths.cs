/*
 * Editor helpers for drawing paths. Start finds the LineRed, LineBlue and Path scene objects and
 * sets both guide lines to two vertices. PathCreated clones Path as a "lineClon" line through the
 * points collected in pathPointArray. GUITextToMouse labels the cursor, and searchParents builds a
 * dotted hierarchy name.
 */
using UnityEngine;
using System.Collections;
using System;

public class CreatePaths : MonoBehaviour {

	private Ray mouseRay;

	private Ray pathRay;

	private RaycastHit mouseHit;

	private RaycastHit pathHit;

	private RaycastHit tempHit;

	private bool mouseHitting;

	private bool enterPressed;

	private bool lineBlueIsVisible = true;

	private string selected;

	private Vector3 actualPoint;

	private Vector3 distanceFromTarget;

	private int lineVertex;

	private LineRenderer line;

	private GameObject lineRedGO;

	private LineRenderer lineRed;

	private GameObject lineBlueGO;

	private LineRenderer lineBlue;


	private GameObject path;

	private string objAnterior;
	private string objActual;


	private ArrayList pathPointArray;
	private PathPoint pathPoint;

	private bool cantChange;

	// Use this for initialization
	void Start () {
		line = GetComponent(typeof(LineRenderer)) as LineRenderer ;
		// GameObject.Find returns null if no active object has this name, and the GetComponent
		// call then throws.
		lineRedGO = GameObject.Find ("LineRed") ;
		lineRed = lineRedGO.GetComponent(typeof(LineRenderer)) as LineRenderer ;
		lineRed.SetVertexCount (2);
		lineBlueGO = GameObject.Find ("LineBlue") ;
		lineBlue = lineBlueGO.GetComponent(typeof(LineRenderer)) as LineRenderer ;
		lineBlue.SetVertexCount (2);

		path = GameObject.Find("Path");

		pathPointArray = new ArrayList();
		pathPoint = new PathPoint();
	}

	void GUITextToMouse(){
		guiText.pixelOffset = Input.mousePosition ;
		if(actualPoint != Vector3.zero){
			// The label is followed by the distance from actualPoint to the last mouse hit; a zero
			// actualPoint counts as no point chosen.
			guiText.text = selected + " [" + Vector3.Distance(actualPoint,mouseHit.point) + "]";
		}else{
			guiText.text = selected;
		}
	}

	void PathCreated(){
		GameObject clonRoad ;
		LineRenderer clonLine ;
		int i = 0 ;

		clonRoad = Instantiate(path, path.transform.position, path.transform.rotation) as GameObject;
		// The "lineClon" tag is what DeletePath searches for when it clears drawn lines.
		clonRoad.tag = "lineClon";

		clonLine = clonRoad.GetComponent(typeof(LineRenderer)) as LineRenderer ;
		clonLine.SetVertexCount(pathPointArray.Count);

		foreach(PathPoint pp in pathPointArray){
			clonLine.SetPosition (i, pp.point);
			i++;
		}
	}

	/// <summary>
	/// Walks up to the root, prefixing each parent's name with a dot: Leaf under Child under Root
	/// gives "Root.Child.Leaf".
	/// </summary>
	string searchParents(Transform myTransform){
		string name = myTransform.name;

		while(myTransform.parent != null){
			name = myTransform.parent.name + "." + name ;
			myTransform = myTransform.parent ;
		}
		if(myTransform.parent == null)
			myTransform = null ;
		return name ;
	}
}
