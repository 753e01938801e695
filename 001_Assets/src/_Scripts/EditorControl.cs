/*
 * Drives the editor's on-screen menu: the user either names a new road or loads one whose .xml
 * file exists, which activates node creation (and, on load, the LoadRoad script). While editing,
 * the user can raise progressSaved or switch to objective mode, which after a delay turns off node
 * creation and enables SetObjetives. In objective mode the buttons or F12 raise objetivesSaved,
 * which SetObjetives reads and clears. LoadRoad, SetObjetives and XMLPaths read the public name
 * fields and flags to pick file names and modes.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Xml.Serialization;

public class EditorControl : MonoBehaviour {

	public string newRoad;
	public string loadRoad;
	public bool roadCreated;
	public bool roadLoaded;
	
	bool setObjetives;
	GameObject createNodesGO;
	GameObject setObjetivesGO;
	SetObjetives SetObjScript;
	GameObject loadRoadGO;
	LoadRoad loadRoadScript;
	public bool progressSaved;
	public bool objetivesSaved;

	GameObject cell;
	
	void Start () {
	
		cell = GameObject.Find ("Cell");
		GameObjectsUtils.CastAndReceiveShadowsIncludeChildrens ( cell, false, false );

		newRoad="";
		loadRoad="";
		createNodesGO = GameObject.Find ("CreateNodes");
		// Node creation stays inactive until Create or Load succeeds in OnGUI.
		createNodesGO.active=false;
		setObjetivesGO = GameObject.Find ("SetObjetivesGO");
		SetObjScript = setObjetivesGO.GetComponent(typeof(SetObjetives)) as SetObjetives;
		loadRoadGO = GameObject.Find ("LoadRoadGO");
		loadRoadScript = loadRoadGO.GetComponent(typeof(LoadRoad)) as LoadRoad;

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
			
		// The Create and Load controls show only until one succeeds, so this menu never sets both
		// roadCreated and roadLoaded.
		if( !roadCreated && !roadLoaded ){
			Rect rectLNewRoad =  new Rect (5, 45, 100, 18);
			GUI.Label (rectLNewRoad, "New Road : ");
			Rect RectTFNewRoad =  new Rect (70, 45, 125, 20);
			newRoad=GUI.TextField(RectTFNewRoad, newRoad);
			Rect rectCreate =  new Rect (200, 45, 50, 20);
			// Create only needs a non-empty name; XMLPaths later writes the road under newRoad
			// plus .xml.
			if( GUI.Button(rectCreate, "Create") && string.Compare(newRoad,"")!=0 ){
				roadCreated=true;
				createNodesGO.active=true;
			}

			Rect rectLLoadRoad =  new Rect (5, 70, 100, 18);
			GUI.Label (rectLLoadRoad, "Load Road : ");
			Rect rectTFLoadRoad =  new Rect (70, 70, 125, 20);
			loadRoad=GUI.TextField(rectTFLoadRoad, loadRoad);
			Rect rectLoad =  new Rect (200, 70, 50, 20);
			if( GUI.Button(rectLoad, "Load") && string.Compare(loadRoad,"")!=0 ){
				// Load needs the .xml file to exist; otherwise the field is cleared. Typing track1
				// checks track1.xml, and LoadRoad then also reads track1G.xml.
				if( File.Exists(loadRoad+".xml") ){
					roadLoaded=true;
					loadRoadScript.enabled=true;
					createNodesGO.active=true;
				}else{
					loadRoad="";
				}
			}

		}else{
			Rect rectOUSave =  new Rect (5, 45, 200, 18);
			GUI.Label (rectOUSave, "Can Edit...");
		}
		
		if( roadCreated || roadLoaded ){
			if( !setObjetives ){
				Rect RectSaveGraph =  new Rect (5 , 65, 100, 20);
				if( GUI.Button(RectSaveGraph, "Save Progress") ){
					progressSaved=true;
				}
				Rect RectSetObjetives =  new Rect (5 , 90, 100, 20);
				if( GUI.Button(RectSetObjetives, "Set Objetives") ){
					progressSaved=true;
					StartCoroutine( LoadGraph() );
					setObjetives = true;
				}
			}
		}

		if( setObjetives ){
			// Objective mode reuses the y positions 65 and 90 of the hidden Save Progress and Set
			// Objetives buttons.
			Rect rectSaveOEdit =  new Rect (5 , 65, 120, 20);
			if( GUI.Button(rectSaveOEdit, "Save Objetives") || Input.GetKeyDown(KeyCode.F12) ){
				objetivesSaved=true;
			}
			Rect rectSaveOQuit =  new Rect (5 , 90, 120, 20);
			if( GUI.Button(rectSaveOQuit, "Save And Close") ){
				objetivesSaved=true;
				StartCoroutine( Quit() );
			}
		}

		Rect rectLFPS =  new Rect (5, 120, 140, 18);
		GUI.Label (rectLFPS, "F1  - Show FPS");
		Rect rectLDrawPath =  new Rect (5, 140, 140, 18);
		GUI.Label (rectLDrawPath, "F2  - Draw Paths");
		Rect rectLSetObjetives =  new Rect (5, 160, 140, 18);
		GUI.Label (rectLSetObjetives, "F3  - Set Objetives");
		Rect rectLRewindAnim =  new Rect (5, 180, 140, 18);
		GUI.Label (rectLRewindAnim, "F5  - Rewind Animation");
		Rect rectLAdjVertex =  new Rect (5, 200, 140, 18);
		GUI.Label (rectLAdjVertex, "F6  - Adjust Vertex");
		Rect rectLSave =  new Rect (5, 220, 140, 18);
		GUI.Label (rectLSave, "F12 - Save Progress");
		
	}
	
	/// <summary>
	/// The two-second wait comes before node creation is switched off and SetObjetives is enabled;
	/// SetObjetives.Start then loads the G.xml graph.
	/// </summary>
	IEnumerator LoadGraph(){
		yield return new WaitForSeconds(2);
		createNodesGO.active=false;
		SetObjScript.enabled=true;
	}
	
	/// <summary>
	/// The one-second delay leaves frames in which SetObjetives.LateUpdate can act on
	/// objetivesSaved before the application exits.
	/// </summary>
	IEnumerator Quit(){
		yield return new WaitForSeconds(1);
		Application.Quit();
	}
}
