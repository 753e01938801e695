/*
 * Lets the user pick and delete roads in the shared XMLPaths.roadsXML document. Shift plus left
 * click casts a ray of up to 200 units, and SearchRoad marks every road with a point within 0.5 of
 * the hit. It redraws all roads, showing the marked ones in materialSelected and storing their
 * indices in toDelete. Shift plus Backspace empties those roads, removes empty road elements,
 * saves the file and redraws.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Globalization;

public class DeletePath : MonoBehaviour {


	private Ray mouseRay;
	private RaycastHit mouseHit;

	private GameObject[] pathsGO;



	private GameObject path;

	private int roadNumbers;

	/// <summary>
	/// Road indices, 1-based as in XPath, filled by DrawOneRoad when it draws a road as selected.
	/// </summary>
	private ArrayList toDelete = new ArrayList();

	public Material materialSelected;

	private bool firstChange ;

	private EditorControl editorControl ;

	// Use this for initialization
	void Start () {
		path = GameObject.Find("Path");

		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl ;

	}

	// Update is called once per frame
	void LateUpdate () {
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetMouseButtonDown (0)){
			mouseRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition) ;



			if(Physics.Raycast(mouseRay,out mouseHit,200)){
				toDelete.Clear();
				// toDelete is cleared first because DrawOneRoad adds to it during the redraw.
				SearchRoad(mouseHit.point);
			}
		}

		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Backspace)){

			// Roads are only emptied here, not removed, so the positions in toDelete still point
			// to the right roads; removing an element first would shift every later road down by
			// one.
			foreach(int road in toDelete){
				DeleteOnePath(road);
			}

			FilterRoads();
			UpdateFile();
			toDelete.Clear();
		}

	}



	private void SearchRoad(Vector3 point){
		XmlNode road;
		XmlNode navPoint;

		int navPoints;

		ArrayList toHighlight = new ArrayList();

		bool enable = false;

		// Also stored for DrawAllRoads, which draws roads 1 to this count.
		roadNumbers = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;
		for (int i = 1; i <= roadNumbers; i++) {
			road = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + i + "]") ;
			navPoints = road.SelectNodes("point").Count;
			for (int j = 1; j <= navPoints; j++) {
				navPoint = road.SelectSingleNode("point[" + j + "]") ;

				float _x = (float)Convert.ToDouble (navPoint.SelectSingleNode("x").InnerText.ToString (),CultureInfo.InvariantCulture);
				float _y = (float)Convert.ToDouble (navPoint.SelectSingleNode("y").InnerText.ToString (),CultureInfo.InvariantCulture);
				float _z = (float)Convert.ToDouble (navPoint.SelectSingleNode("z").InnerText.ToString (),CultureInfo.InvariantCulture);

				Vector3 nodeVector = new Vector3(_x, _y, _z);

				float distance = Vector3.Distance(nodeVector,point);

				// A road with several close points is added to toHighlight more than once, but
				// DrawAllRoads still draws and marks it once.
				if(distance < 0.5f){
					enable = true;
					toHighlight.Add(i);
				}


			}
		}

		if(enable){
			DeletePaths();
			DrawAllRoads(toHighlight);
			toDelete.Sort();
		}else{
			DeletePaths();
			DrawAllRoads(new ArrayList());
			toDelete.Clear();
		}

	}

	/// <summary>
	/// Destroys every "lineClon" clone so each redraw starts with no lines on screen.
	/// </summary>
	private void DeletePaths() {
		pathsGO = GameObject.FindGameObjectsWithTag("lineClon");

		for(int i = 0 ; i < pathsGO.Length ; i++){
			Destroy(pathsGO[i]) ;
		}
	}

	private void DrawAllRoads(ArrayList roadIndex){
		int points;
		
		bool b = false;
		
		for (int i = 1; i <= roadNumbers; i++) {
			b = false;
			points = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road[" + i + "]/point").Count;
			foreach(int j in roadIndex){

				if(i == j)
					b = true;
			}
			DrawOneRoad(points,i,b);

		}
	}

	private void DrawOneRoad(int lineVertex, int roadIndex, bool isSelected){
		GameObject clonRoad ;
		LineRenderer clonLine ;
		
		clonRoad = Instantiate(path, path.transform.position, path.transform.rotation) as GameObject;
		clonRoad.tag = "lineClon";
		
		clonLine = clonRoad.GetComponent(typeof(LineRenderer)) as LineRenderer ;
		clonLine.SetVertexCount(lineVertex);
		
		if(isSelected){
			clonLine.material = materialSelected;
			toDelete.Add(roadIndex);
		}
		
		// XPath points start at 1 while LineRenderer positions start at 0, hence j-1.
		for (int j = 1; j < lineVertex+1; j++) {
			XmlNode xNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadIndex + "]/point[" + j + "]/x");
			XmlNode yNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadIndex + "]/point[" + j + "]/y");
			XmlNode zNA = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + roadIndex + "]/point[" + j + "]/z");
			
			Vector3 vectorNA;
			
			vectorNA.x = (float)Convert.ToDouble (xNA.InnerText.ToString(),CultureInfo.InvariantCulture);
			vectorNA.y = (float)Convert.ToDouble (yNA.InnerText.ToString(),CultureInfo.InvariantCulture);
			vectorNA.z = (float)Convert.ToDouble (zNA.InnerText.ToString(),CultureInfo.InvariantCulture);
			
			clonLine.SetPosition (j-1, vectorNA);
		}
	}

	private void DeleteOnePath(int road){
		XmlNode road1 = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation");

		XmlNode road2 = road1.SelectSingleNode("road[" + road + "]");

		int navPoints = road2.SelectNodes("point").Count;

		// Removes the first point and counts again after each removal until none remain; the road
		// element itself stays.
		while (navPoints != 0)
		{
			XmlNode childReferrer = road2.SelectSingleNode("point[1]");
			childReferrer.ParentNode.RemoveChild(childReferrer);

			navPoints = road2.SelectNodes("point").Count;
		}
	}

	private void FilterRoads()
	{
		int count;
		XmlNode nodo;
		int r;
		int i = 1;
		count = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;

		// i advances only when a road is kept, since removing road[i] moves the next road into
		// position i.
		while (i <= count)
		{
			nodo = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road[" + i + "]");
			r = nodo.SelectNodes("point").Count;
			if (r == 0)
			{
				print("roadToDelete : " + i);
				nodo.ParentNode.RemoveChild(nodo);
				count = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;
			}
			else
			{
				i++;
			}
		}
	}

	/// <summary>
	/// Writes to the same file name that CreateGraphs reads, then redraws with nothing selected.
	/// </summary>
	private void UpdateFile(){
		if(editorControl.roadCreated)
			XMLPaths.roadsXML.Save(editorControl.newRoad + ".xml");
		if(editorControl.roadLoaded)
			XMLPaths.roadsXML.Save(editorControl.loadRoad + ".xml");

		DeletePaths();
		DrawAllRoads(new ArrayList());
	}
}
