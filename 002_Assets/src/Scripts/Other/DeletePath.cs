/*
 * Edits the road document shared in XMLPaths.roadsXML. Shift+click selects every road with a point
 * within 0.5 units of the hit and redraws it with materialSelected, and Shift+Backspace deletes
 * the selection. Deletion first empties the selected roads, then FilterRoads removes the empty
 * road elements, and UpdateFile saves the document under the current road name and redraws. Each
 * redraw replaces every object tagged lineClon, including the lines LoadRoad made, so the scene
 * matches the document.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class DeletePath : MonoBehaviour {

	private Ray mouseRay;
	private RaycastHit mouseHit;
	private GameObject[] pathsGO;
	private GameObject path;
	private ArrayList toDelete = new ArrayList();
	private int roadNumbers;
	/// <summary>
	/// Material applied to the lines of selected roads.
	/// </summary>
	public Material materialSelected;
	private bool firstChange = false;

	private EditorControl editorControl;

	// Use this for initialization
	void Start () {
		path = GameObject.Find("Path");
		editorControl = transform.parent.GetComponent(typeof(EditorControl)) as EditorControl;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetMouseButtonDown(0)){

			mouseRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(mouseRay, out mouseHit, 200)){
				// The selection is rebuilt from scratch on each click; DrawOneRoad refills
				// toDelete.
				toDelete.Clear();
				SearchRoad(mouseHit.point);
			}
		}

		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Backspace)){
			// Roads are only emptied here, not removed, so the stored 1-based indices keep
			// pointing at the right elements while several roads are deleted.
			foreach(int index in toDelete){
				DeleteOnePath(index);
			}
			FilterRoads();
			UpdateFile();
			toDelete.Clear();
		}		
	}
	
	private void SearchRoad(Vector3 point){
		
		XmlNode point1Aux, point1;
		int numPoints;
		float pointX, pointY, pointZ;
		Vector3 pointRead;
		ArrayList roadIndex = new ArrayList();
		bool hasFind = false;
		
		roadNumbers = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;
		for(int road=1; road<=roadNumbers; road++){
			point1Aux = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+road+"]");
			numPoints = point1Aux.SelectNodes("point").Count;
			for(int pointIndex=1; pointIndex<=numPoints; pointIndex++){
				point1 = point1Aux.SelectSingleNode("point["+pointIndex+"]");
				pointX = float.Parse(point1.SelectSingleNode("x").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat); 
				pointY = float.Parse(point1.SelectSingleNode("y").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
				pointZ = float.Parse(point1.SelectSingleNode("z").InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
				pointRead = new Vector3(pointX, pointY, pointZ);
				
				float distance = Vector3.Distance(pointRead, point);
				// A road is added once per close point, so roadIndex can hold the same road
				// several times; DrawAllRoads only tests whether it is present.
				if(distance < 0.5f){
					hasFind = true;
					roadIndex.Add(road);
				}
			}
		}
		
		if(hasFind){
			DeletePaths();
			DrawAllRoads(roadIndex);
			toDelete.Sort();
		}
		else{
			DeletePaths();
			DrawAllRoads(new ArrayList());
			toDelete.Clear();
		}
	}
	
	private void DeletePaths(){
		
		// The list is taken before any new clones are made, so only the old lines are destroyed.
		pathsGO = GameObject.FindGameObjectsWithTag("lineClon");
		for(int i=0; i<pathsGO.Length; i++){
			Destroy(pathsGO[i]);
		}
	}
	
	private void DrawAllRoads(ArrayList roadIndex){
		
		int lineVertex;
		bool rowIndex = false;
		for(int i=1; i<=roadNumbers; i++){
			
			rowIndex = false;
			lineVertex = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road["+ i +"]/point").Count;
			foreach(int index in roadIndex){
				if(i == index)
					rowIndex = true;
			}
			DrawOneRoad(lineVertex, i, rowIndex);
		}
	}
	
	private void DrawOneRoad(int lineVertex, int roadIndex, bool isSelected){
		
		GameObject path_clon = (GameObject) Instantiate(path, path.transform.position, path.transform.rotation);
		path_clon.tag = "lineClon";
		LineRenderer lr = path_clon.GetComponent(typeof(LineRenderer)) as LineRenderer;
		lr.SetVertexCount(lineVertex);
		
		// Each selected road enters toDelete exactly once, as it is drawn.
		if(isSelected){
			lr.material = materialSelected;
			toDelete.Add(roadIndex);
		}
		
		Vector3 pointRead;
		for(int i=1; i<lineVertex+1; i++){
			XmlNode newNodeX = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadIndex+"]/point["+i+"]/x");
			XmlNode newNodeY = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadIndex+"]/point["+i+"]/y");
			XmlNode newNodeZ = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+roadIndex+"]/point["+i+"]/z");
			
			pointRead.x = float.Parse(newNodeX.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			pointRead.y = float.Parse(newNodeY.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			pointRead.z = float.Parse(newNodeZ.InnerText.ToString(), CultureInfo.InvariantCulture.NumberFormat);
			
			lr.SetPosition(i-1, pointRead);
		}
	}
	
	private void DeleteOnePath(int road){
		
		XmlNode navigation = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation");
		XmlNode roadNode = navigation.SelectSingleNode("road["+road+"]");
		
		int countPoints = roadNode.SelectNodes("point").Count;
		// point[1] is removed repeatedly until the count reaches zero, leaving an empty road
		// element for FilterRoads.
		while(countPoints != 0){
			XmlNode pointNode = roadNode.SelectSingleNode("point[1]");
			pointNode.ParentNode.RemoveChild(pointNode);
			countPoints = roadNode.SelectNodes("point").Count;
		}
	}
	
	private void FilterRoads(){
		int roadNum = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;
		// i advances only when a road is kept, because removing road i moves the next one into
		// position i; e.g. with three roads and road 2 empty, road 2 is removed, the count drops
		// to 2, and the old road 3 is checked at i = 2.
		for(int i=1; i<=roadNum;){
			XmlNode road = XMLPaths.roadsXML.SelectSingleNode("selbevel/navigation/road["+i+"]");
			int countPoints = road.SelectNodes("point").Count;
			if(countPoints == 0){
				print("roadToDelete : " + i);
				road.ParentNode.RemoveChild(road);
				roadNum = XMLPaths.roadsXML.SelectNodes("selbevel/navigation/road").Count;
			}
			else
				i++;
		}
	}
	
	/// <summary>
	/// Unlike SetObjetives.UpdateFile, no encrypted copy is written here.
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
