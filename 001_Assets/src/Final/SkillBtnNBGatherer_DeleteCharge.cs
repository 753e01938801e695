/*
 * Draws the gatherer's delete-charge skill button and, on a click, flags each selected family-2
 * nanobot that holds a charge for deletion. Each frame Update decides whether the button shows,
 * calls UpdateOnScreenChanged, then hit-tests the mouse against buttonRect and mirrors the result
 * into onMouse and a shared MouseOnGUI flag. OnGUI reads those fields to draw either the live
 * button or the dimmed unavailable textures. Start must run before Update, which relies on the
 * scene lookups it caches.
 */
using UnityEngine;

public partial class SkillBtnNBGatherer_DeleteCharge : MonoBehaviour {

	// VARS	
	
	public GUIStyle buttonStyle;
	
	private float left = InfoLabelGUI.left + 15;
	private float top = InfoLabelGUI.top + 75;
	private float width = 38;
	private float height = 38;
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	public bool unAvailable = false;
	public bool onMouse = false;
	public bool onScreen = false;
	
	public Texture unAvailableBtn;
	public Texture unAvailableTmpBtn;
	
	public Rect buttonRect;
	
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private Camera mainCamera;
	
	
	
	// START
	
		
	void Start () {
		
		mainCamera = Camera.mainCamera;
		
		// Both lookups need scene objects named "GUI" and "CommonInfoController" carrying these
		// components; Update and CheckOnMouse dereference the results without null checks.
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
	
	}
	
	
	
	
	
	// UPDATE
	
	void Update ()
	{
		
		// Shown only when nanobot_2 is selected and neither nanobot_1 nor nanobot_3 is.
		if(infoLabelController.nanobot_3_Selected || infoLabelController.nanobot_1_Selected || !infoLabelController.nanobot_2_Selected)
    	{
    		onScreen = false;
    	}
    	else
    	{
    		onScreen = true;
    	}
    	
    	UpdateOnScreenChanged();
    	    	
		CheckOnMouse();
		
	}
	
	
	
	
	
	
	
	void OnGUI(){
		
		if(!GUIProperties.ON_SCREEN){			
			return;
		}
	
		if(!onScreen){
			return;
		}
		
		
	
		GUI.depth = -1;
		
		
		// When unAvailable is true, the short-circuit skips GUI.Button, so no clickable button is
		// drawn. The click sound plays on any click, but the skill applies only while
		// GUIProperties.FUNCTIONS_ACTIVE is set.
		if(!unAvailable && (GUI.Button(buttonRect, "", buttonStyle))){
		
			SoundsFXUtil.fx_click02.audio.Play();
			
			if(GUIProperties.FUNCTIONS_ACTIVE){
				ApplySkill();
			}
			
			
			
		}else if(unAvailable){
			
			// unAvailableBtn is drawn at 20% alpha, then unAvailableTmpBtn at full alpha on top,
			// which also leaves GUI.color at alpha 1 for later controls.
			Color myNewColor = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);	
			GUI.color = myNewColor;
						
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
			
			myNewColor = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			GUI.color = myNewColor;
			
			GUI.DrawTexture(buttonRect, unAvailableTmpBtn, ScaleMode.StretchToFill);
			
		}

	}
	
	
	
	
	
	
	
	void CheckOnMouse(){
		
		// Input.mousePosition counts y up from the bottom while buttonRect counts down from the
		// top, so y is flipped with pixelHeight: at height 600, mouse y 500 becomes 100. Edges
		// count as inside.
		if(Input.mousePosition.x >= buttonRect.xMin){
			if(Input.mousePosition.x <= buttonRect.xMax){
				if(mainCamera.pixelHeight-Input.mousePosition.y >= buttonRect.yMin){
					if(mainCamera.pixelHeight-Input.mousePosition.y <= buttonRect.yMax){
						mouseOnGUI.skillNB3OnMouse_1 = true;
						onMouse = true;
					}else{
						// Each miss branch clears both flags, so neither stays set after the
						// pointer leaves.
						mouseOnGUI.skillNB3OnMouse_1 = false;
						onMouse = false;
					}
				}else{
					mouseOnGUI.skillNB3OnMouse_1 = false;
					onMouse = false;
				}
			}else{
				mouseOnGUI.skillNB3OnMouse_1 = false;
				onMouse = false;
			}
		}else{
			mouseOnGUI.skillNB3OnMouse_1 = false;
			onMouse = false;
		}
				
	}
	
	
	
	
	
	void ApplySkill(){
		
		// Every tagged object must carry NBProperties, NBSelection and NBSomeCharge, because all
		// three are read without null checks.
		GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		NBProperties nBProperties;
		NBSelection nBSelection;
		NBSomeCharge nBSomeCharge;
		NBToDeleteSomeCharge nBtoDeleteSomeCharge;
		
		bool soundPlayed = false;
				
		for(int i = 0; i < nanobots.Length; i++)
		{
			
			nBProperties = nanobots[i].GetComponent(typeof(NBProperties)) as NBProperties;
			nBSelection = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
			nBSomeCharge = nanobots[i].GetComponent(typeof(NBSomeCharge)) as NBSomeCharge;
			
			if(nBProperties.nanofamilyIndex == 2 && nBSelection.nanoBotSelected && nBSomeCharge.someCharge != null){
				
				
				soundPlayed = true;
					
				nBtoDeleteSomeCharge = nanobots[i].GetComponent(typeof(NBToDeleteSomeCharge)) as NBToDeleteSomeCharge;
				// Only sets a request flag on the nanobot; the deletion itself happens in
				// NBToDeleteSomeCharge.
				nBtoDeleteSomeCharge.deleteCharge = true;
				
			}
			
		}
		
		// The recycle sound plays once per click, however many nanobots were flagged, and not at
		// all when none matched.
		if(soundPlayed == true){
			SoundsFXUtil.fx_recycleNanobot.audio.Play();
		}
		
		
	}

}
