/*
 * Drives the editor's on-screen menu as a small state machine: the user first creates a road by
 * name or loads an existing one, then edits it, then switches to setting objectives. Its public
 * flags are how the other editor scripts learn what to do. They read newRoad, loadRoad,
 * roadCreated and roadLoaded to choose file names, and poll objetivesSaved to know when to write.
 * Start must run first, so that CreateNodes is hidden and the SetObjetives and LoadRoad components
 * are found before OnGUI enables them.
 */
using UnityEngine;
using System.Collections;

public class EditorControl : MonoBehaviour {

	public string newRoad;
	public string loadRoad;
	public bool roadCreated;
	public bool roadLoaded;
	private bool setObjetives;

	// GameObjects.
	private GameObject createNodesGO;
	private GameObject setObjetivesGO;
	private SetObjetives SetObjScript;
	private GameObject loadRoadGO;
	private LoadRoad loadRoadScript;

	// Control variables.
	public bool progressSaved;
	public bool objetivesSaved;

	// Components.
	private GameObject cell;

	// Use this for initialization
	void Start () {
		cell = GameObject.Find("Cell");
		GameObjectsUtils.CastAndReceiveShadowsIncludeChildrens(cell, false, false);

		newRoad = string.Empty;
		loadRoad = string.Empty;
		createNodesGO = GameObject.Find("CreateNodes");
		// Kept hidden until a road is created or loaded; both buttons turn it back on.
		createNodesGO.active = false;
		
		setObjetivesGO = GameObject.Find("SetObjetivesGO");
		SetObjScript = setObjetivesGO.GetComponent(typeof(SetObjetives)) as SetObjetives;
		
		loadRoadGO = GameObject.Find("LoadRoadGO");
		loadRoadScript = loadRoadGO.GetComponent(typeof(LoadRoad)) as LoadRoad;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		
		if(!roadCreated && !roadLoaded){

			// New road creation.
			GUI.Label(new Rect(5, 45, 100, 18), "New Road : ");
			newRoad = GUI.TextField(new Rect(70, 45, 125, 20), newRoad);
			// GUI.Button is true only in the frame of the click, and the press counts only with a
			// name typed; roadCreated then swaps this menu for the "Can Edit..." label on the next
			// pass.
			if(GUI.Button(new Rect(200, 45, 50, 20),"Create") && string.Compare(newRoad, string.Empty) != 0){
				roadCreated = true;
				createNodesGO.active = true;
			}

			// Load road.
			GUI.Label(new Rect(5, 70, 100, 18), "Load Road : ");
			loadRoad = GUI.TextField(new Rect(70, 70, 125, 20), loadRoad);
			if(GUI.Button(new Rect(200, 70, 50, 20),"Load") && string.Compare(loadRoad, string.Empty) != 0){
				// Check if the file exist
				if(System.IO.File.Exists(loadRoad + ".xml")){
					roadLoaded = true;
					// Enabling LoadRoad runs its Start, which reads loadRoad, so the field must
					// still hold the name at this point.
					loadRoadScript.enabled = true;
					createNodesGO.active = true;
				}
				else
					loadRoad = string.Empty;
			}
		}
		else{
			GUI.Label(new Rect(5, 45, 200, 18), "Can Edit...");
		}
		
		if(roadCreated || roadLoaded){
			
			if(!setObjetives){
				if(GUI.Button(new Rect(5, 65, 100, 20), "Save Progress")){
					progressSaved = true;
				}

				// Raises progressSaved, then LoadGraph hides CreateNodes and enables SetObjetives
				// after a delay; setObjetives replaces these buttons with the objective buttons at
				// the same positions.
				if(GUI.Button(new Rect(5, 90, 100, 20), "Set Objetives")){
					progressSaved = true;
					StartCoroutine(LoadGraph());
					setObjetives = true;
				}
			}
		}
		
		// Set Objetives.
		if(setObjetives){
			if(GUI.Button(new Rect(5, 65, 120, 20), "Save Objetives") || Input.GetKeyDown(KeyCode.F12)){
				objetivesSaved = true;
			}
			
			if(GUI.Button(new Rect(5, 90, 120, 20), "Save And Close")){
				objetivesSaved = true;
				// The one-second wait leaves frames for SetObjetives.LateUpdate to see
				// objetivesSaved and write any pending objectives before the application quits.
				StartCoroutine(Quit());
			}
		}
		
		// Key instructions.
		GUI.Label(new Rect(5, 120, 140, 18), "F1  - Show FPS");
		GUI.Label(new Rect(5, 140, 140, 18), "F2  - Draw Paths");
		GUI.Label(new Rect(5, 160, 140, 18), "F3  - Set Objetives");
		GUI.Label(new Rect(5, 180, 140, 18), "F5  - Rewind Animation");
		GUI.Label(new Rect(5, 200, 140, 18), "F6  - Adjust Vertex");
		GUI.Label(new Rect(5, 220, 140, 18), "F12 - Save Progress");
	}
	
	private IEnumerator LoadGraph(){
		
		// SetObjetives is enabled, and so runs its Start and loads the road's G.xml, only after
		// this two-second wait.
		yield return new WaitForSeconds(2);
		
		createNodesGO.active = false;
		SetObjScript.enabled = true;
	}

	private IEnumerator Quit(){
		
		yield return new WaitForSeconds(1);
		
		Application.Quit();
	}
}
