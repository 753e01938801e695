/*
 * Handles a localized button that releases a wave of viruses and then flies the camera to where
 * they enter. Each accepted click moves wayNumber through 1 to 6 in turn and adds an AppearVirus
 * component to VirusesGO, set up with that spline path and the fixed wave settings. It then runs
 * CameraFlyToVirus. Both this button and the bacteria button stay locked until the flight ends.
 * Update recomputes the screen ratio, picks a font when the height changes, reloads the label text
 * when the language changes, and publishes hover state. The three newest AppearVirus components
 * are kept in a rolling list, and the oldest is told to break its invasion when a fourth arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Needed for lists
using System.Xml;
using System.Globalization;

public partial class SpawnVirusBtn : MonoBehaviour {
	private float left = PanelLeftGUI.panelLeft + 10;
	private float top = PanelLeftGUI.panelTop + 10;
	private float width = 140;
	private float height = 40;
	public GUIStyle buttonStyle;
	private Rect buttonRect;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	// ###########
	private Camera mainCamera;
	
	private float reasonScr;
	
	/// <summary>
	/// Shared lock: it is cleared together with spawnBacteriaBtn.bAvailableBtn when a wave starts,
	/// and both are set again only when the camera flight ends.
	/// </summary>
	public bool bAvailableBtn = true;
		
	/// <summary>
	/// This value, the two delays, pathDuration and lifePoints are copied into every new
	/// AppearVirus unchanged.
	/// </summary>
	private int quantity = 10; // Quantity of viruses to release
	private float minDelayAppear = 5f;
	private float maxDelayAppear = 6f;
	
	// Origin-Destination of the viruses
	private int wayNumber = 0;
	private float pathDuration = 60f;
	private int lifePoints = 20; // Life points of the viruses, for the attack
	
	/// <summary>
	/// Holds up to three wave components in creation order; virusListNum counts the filled slots
	/// and stops growing at 3.
	/// </summary>
	public AppearVirus[] appearVirusList = new AppearVirus[3];
	private int virusListNum = 0;
	
	// ###########
	// Settings for lang
	private string infoBtn = " ";
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;
	
	// ###########
	// Change Fonts by Resolution
	private AllFontsToGame allFontsToGame;
	private bool screenChanged = false;
	public Font currentFont;
	
	private float lastScreenSize = 0;
    private float screenHeight;
    
	/// <summary>
	/// Offset added to the arial index chosen for each height band in ChangeFonts.
	/// </summary>
	private int increaseFont = 2;
	
	
	
	private SpawnBacteriaBtn spawnBacteriaBtn;
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	
	
	/// <summary>
	/// Indexed by wayNumber - 1, so path n pairs with camera point Vir_n_point.
	/// </summary>
	private GameObject[] flyPoints = new GameObject[6];

    // FUNCTIONS                               
    void Start () {
    	mainCamera = Camera.mainCamera;
    	
    	mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof (MouseOnGUI)) as MouseOnGUI;
    	infoLabelController = GameObject.Find ("CommonInfoController").GetComponent (typeof (InfoLabelController)) as InfoLabelController;
    	allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof (AllFontsToGame)) as AllFontsToGame;
    	spawnBacteriaBtn = GameObject.Find ("GUISpawnBacteria").GetComponent (typeof (SpawnBacteriaBtn)) as SpawnBacteriaBtn;
    	
    	// Settings for lang
		// ###########
		xmlTree = "selbevel_language/teachers/virusbtn/lang";
    	// ###########
    	
		
		// Label
		
		
		buttonStyle.wordWrap = true;
		buttonStyle.clipping = TextClipping.Clip;
        buttonStyle.normal.textColor = Color.white;
   		buttonStyle.alignment = TextAnchor.MiddleCenter;
   		
   		
    	flyPoints[0] = GameObject.Find("Vir_1_point");
    	flyPoints[1] = GameObject.Find("Vir_2_point");
    	flyPoints[2] = GameObject.Find("Vir_3_point");
    	flyPoints[3] = GameObject.Find("Vir_4_point");
    	flyPoints[4] = GameObject.Find("Vir_5_point");
    	flyPoints[5] = GameObject.Find("Vir_6_point");
    	
    	
	}
	
    // FUNCTIONS                               
    void Update() {
    	reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	   	
	   	UpdateOnScreenChanged();
	   	screenHeight = mainCamera.pixelHeight;
	   	ChangeFonts();
		
		
		// Lang
		// ####
		CheckLanguage();
		// ####
	   	
	   	CheckOnMouse();
 	}
    

    void OnGUI () {
    
    	if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// set the depth
		GUI.depth = -1;
		
		
		// It will only produce a virus when game is started
		if (GUI.Button (buttonRect, infoBtn, buttonStyle)) {
			SoundsFXUtil.fx_click02.audio.Play();
			if (GUIProperties.FUNCTIONS_ACTIVE && bAvailableBtn ) {
				
				// wayNumber starts at 0, so the first click uses path 1; clicks go 1, 2, …, 6,
				// then back to 1.
				wayNumber += 1;
				
				if(wayNumber > 6) {
					wayNumber = 1;
				}
				
				MakeVirus();
				
				bAvailableBtn = false;
				spawnBacteriaBtn.bAvailableBtn = false;
			}
		}
     }
    
    
    
    private void MakeVirus() {
    	
    	// The agregued component will be AppearVirus.cs
    	AppearVirus newVirus_script =  GameObject.Find("VirusesGO").AddComponent(typeof (AppearVirus)) as AppearVirus;
    	
    	// Keeps the object name and the flyPoints index valid if MakeVirus runs with an
    	// out-of-range wayNumber.
    	if(wayNumber < 1 || wayNumber > 6) {
    		wayNumber = 1;
    	}
    	
    	// With wayNumber 3 this looks up "SplineWayVirusIn03". Its child Sphere01 becomes the
    	// camera's look target.
    	GameObject myPath = GameObject.Find("SplineWayVirusIn0"+wayNumber+"");
    	
    	GameObject finalPath = myPath.transform.FindChild("Sphere01").gameObject;
    	
    	// Assigned a Fixing Virus
    	newVirus_script.virus = GameObject.Find("Virus_1");
    	
    	// Assigned a Fixing Path
    	newVirus_script.pathWay = myPath;
    	
    	// Assigned a quantity
    	newVirus_script.quantity = quantity;
    	
    	// Assigned a Minimum Delay time between appear of Virus
    	newVirus_script.minDelay = minDelayAppear;
    	
    	// Assigned a Maximun Delay time between appear of Virus
    	newVirus_script.maxDelay = maxDelayAppear;
    	
    	// Assigned a pathDuration
    	newVirus_script.pathDuration = pathDuration;
    	
    	// Assigned a Life Points of Virus (damage)
    	newVirus_script.virLifePoints = lifePoints;
    	
    	// Assign the virus instance to the list AppearVirus[]
    	
    	// Activate the spawn virus process
    	newVirus_script.startAppear = true;
    	
    	// The fourth wave works like this: slot 0 is flagged breakInvasion, slots 1 and 2 shift
    	// down, and the new component takes slot 2, so only the latest three stay referenced.
    	if (virusListNum < 3) {
    		appearVirusList[virusListNum] = newVirus_script;
    		virusListNum++;
    	}
    	else {    	
    		appearVirusList[0].breakInvasion = true;
    		appearVirusList[0] = appearVirusList[1];
			appearVirusList[1] = appearVirusList[2];
			appearVirusList[2] = newVirus_script;
		}
		
		// Runs after the wave is configured. The camera therefore flies while the viruses start
		// appearing.
		StartCoroutine (CameraFlyToVirus(finalPath, flyPoints[wayNumber-1]));
    }
    
     /// <summary>
     /// Waits until the global language is not none. On the next frame it loads the text once, and
     /// after that it reloads whenever SelbevelLanguages.currentLang differs from the remembered
     /// language.
     /// </summary>
     private void CheckLanguage() {
		if (currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
        }
        else if (currentLanguage != SelbevelLanguage.none && langLoaded == false) {
        	ActualiceData ();
        	langLoaded = true;
        }
		
		if(langLoaded == true && currentLanguage != SelbevelLanguages.currentLang) {
			ActualiceData ();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	private void ActualiceData() {
		// SelectSingleNode returns null when the path is absent, and the following line would then
		// throw, so the language XML must contain this node.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode (xmlTree);
		infoBtn = infoNode.InnerText.ToString (CultureInfo.InvariantCulture);
	}
	
	
	// ChangeFonts by Resolution
	// #################
	void ChangeFonts() {
		// Change Fonts default
		if(mainCamera.pixelHeight == lastScreenSize) {
			screenChanged = false;
		}
		else {
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		
		if(screenChanged == false) {
			return;
		}
		
		if (screenHeight >= 480 && screenHeight < 576 && buttonStyle.font != allFontsToGame.arial[1]) {
			currentFont = allFontsToGame.arial[1 + increaseFont];
		}
		else if(screenHeight >= 576 && screenHeight < 600 && buttonStyle.font != allFontsToGame.arial[2]) {
			currentFont = allFontsToGame.arial[2 + increaseFont];
		}
		else if(screenHeight >= 600 && screenHeight < 720 && buttonStyle.font != allFontsToGame.arial[3]) {
			currentFont = allFontsToGame.arial[3 + increaseFont];
		}
		else if(screenHeight >= 720 && screenHeight < 768 && buttonStyle.font != allFontsToGame.arial[5]) {
			currentFont = allFontsToGame.arial[5 + increaseFont];
		}
		else if(screenHeight >= 768 && screenHeight < 800 && buttonStyle.font != allFontsToGame.arial[6]) {
			currentFont = allFontsToGame.arial[6 + increaseFont];
		}
		else if(screenHeight >= 800 && screenHeight < 864 && buttonStyle.font != allFontsToGame.arial[7]) {
			currentFont = allFontsToGame.arial[7 + increaseFont];
		}
		else if(screenHeight >= 864 && screenHeight < 900 && buttonStyle.font != allFontsToGame.arial[8]) {
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}
		else if(screenHeight >= 900 && screenHeight < 960 && buttonStyle.font != allFontsToGame.arial[8]) {
			currentFont = allFontsToGame.arial[8 + increaseFont];
		}
		else if(screenHeight >= 960 && screenHeight < 1024 && buttonStyle.font != allFontsToGame.arial[9]) {
			currentFont = allFontsToGame.arial[9 + increaseFont];
		}
		else if(screenHeight >= 1024 && buttonStyle.font != allFontsToGame.arial[10]) {
			currentFont = allFontsToGame.arial[10 + increaseFont];
		}
		
		buttonStyle.font = currentFont;
	}
	
	
	
	
	private void CheckOnMouse() {
		// Uses the same bottom-to-top y flip as the other GUI buttons before testing the rect.
		if(((Input.mousePosition.x >= buttonRect.xMin) && (Input.mousePosition.x <= buttonRect.xMax)) && ((mainCamera.pixelHeight-Input.mousePosition.y >= buttonRect.yMin) && (mainCamera.pixelHeight-Input.mousePosition.y <= buttonRect.yMax))) {
			infoLabelController.createVirusBtnOnMouse = true;
			mouseOnGUI.createVirusBtnOnMouse = true;
		}
		else {
			infoLabelController.createVirusBtnOnMouse = false;
			mouseOnGUI.createVirusBtnOnMouse = false;
		}
	}
	
	
	
	
	/// <summary>
	/// Disables SelbevelCamera so it cannot move the camera during the flight. The first phase
	/// moves the camera for 1 s from its position to the path's fly point. The second phase moves
	/// it for 8 s toward a spot near Sphere01. The camera faces Sphere01 every frame throughout.
	/// </summary>
	IEnumerator CameraFlyToVirus(GameObject lookAt, GameObject flyPoint) {
		// Get the Camera's SelbevelCamera script and assign it to temp
		SelbevelCamera tempCam = mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
			
		float timeToFly = 1.0f;
		float countdown = timeToFly;
		Vector3 cameraPosi = mainCamera.transform.position;
		Vector3 virusPosi = flyPoint.transform.position;
		
		tempCam.enabled = false;
	
		while(countdown > 0) {
			countdown -= Time.deltaTime;
			// As countdown falls from timeToFly to 0, t goes from 1 to 0, so the camera moves from
			// its start position to the fly point.
			mainCamera.transform.position = Vector3.Lerp(virusPosi, cameraPosi, countdown / timeToFly);        
			mainCamera.transform.LookAt(lookAt.transform);
			
			yield return 0;
		}
		
		timeToFly = 8.0f;
		countdown = timeToFly;
		cameraPosi = mainCamera.transform.position;
		virusPosi = lookAt.transform.position;
		// The end point sits 3 units short of the target on the camera-to-target line; from 10
		// units away the camera stops 7 units further on, 3 units from Sphere01.
		virusPosi = virusPosi - (virusPosi-cameraPosi).normalized * 3.0f; // Estamos moviendo el punto virusPosi por cada llamada de la funcion
		
		while(countdown > 0) {
			countdown -= Time.deltaTime;
			mainCamera.transform.position = Vector3.Lerp(virusPosi, cameraPosi, countdown / timeToFly);        
			mainCamera.transform.LookAt(lookAt.transform);
			
			yield return 0;
		}
		
		// Assign back the radio of a selbevel camera
		float temp_radio = Vector3.Distance(mainCamera.transform.position, Vector3.zero);
		tempCam.radio = temp_radio;
		tempCam.enabled = true;

		// Both spawn buttons unlock only now, roughly 9 seconds after the click.
		bAvailableBtn = true;
		spawnBacteriaBtn.bAvailableBtn = true;
	}
	

}
