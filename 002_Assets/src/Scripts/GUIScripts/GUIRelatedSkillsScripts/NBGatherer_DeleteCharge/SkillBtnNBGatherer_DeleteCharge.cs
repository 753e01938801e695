/*
 * Draws the gatherer's delete-charge skill button while only the gatherer panel is selected, and
 * reports hover to MouseOnGUI. A click flags every selected gatherer nanobot that carries a charge
 * to drop it. The button rect is recomputed every frame, and SkillBtnNBGatherer_DeleteCharge_info
 * reads it to place its tooltip.
 */
using UnityEngine;

public class SkillBtnNBGatherer_DeleteCharge : MonoBehaviour {
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	public Texture unAvailableTmpBtn;
	public Rect buttonRect;

	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	/// <summary>
	/// Position and size in base-resolution units, scaled by pixelHeight / GUIBaseResolution.HEIGHT
	/// in UpdateOnScreenChanged.
	/// </summary>
	private float left = InfoLabelGUI.left + 15;
	private float top = InfoLabelGUI.top + 75;
	private float width = 38;
	private float height = 38;
	public bool unAvailable;
	public bool onMouse;
	public bool onScreen;
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private Camera mainCamera;


	void Start(){
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find ("GUI").GetComponent (typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find ("CommonInfoController").GetComponent (typeof(InfoLabelController)) as InfoLabelController;
	}

	void Update(){
		//only activated if panel gatherer is selected
		if(infoLabelController.nanobot_3_Selected || infoLabelController.nanobot_1_Selected || !infoLabelController.nanobot_2_Selected){
			onScreen = false;
		} else {
			onScreen = true;
		}
		UpdateOnScreenChanged();
		CheckOnMouse ();
	}

	private void UpdateOnScreenChanged(){
		newLeft = left * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		buttonRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}

	void OnGUI(){
		if(!GUIProperties.ON_SCREEN){return;}
		if(!onScreen){return;}
		
		GUI.depth = -1; //para que nada lo sobreponga.
		
		// The click sound plays on any click, but the skill is only applied while
		// GUIProperties.FUNCTIONS_ACTIVE is true.
		if(!unAvailable && GUI.Button(buttonRect, "", buttonStyle)){
			SoundsFXUtil.fx_click02.audio.Play ();
	 		if(GUIProperties.FUNCTIONS_ACTIVE){ApplySkill();}
		} else if(unAvailable) {
			// Unavailable look: the disabled texture is drawn at 20% alpha, then alpha is restored
			// to 1 before the overlay texture is drawn at full opacity.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.DrawTexture(buttonRect, unAvailableTmpBtn, ScaleMode.StretchToFill);
		}

	}

	private void CheckOnMouse(){
		// Input.mousePosition measures y from the bottom while GUI rects measure from the top, so
		// y is flipped with pixelHeight before comparing; points on the edges count as inside.
		if(Input.mousePosition.x >= buttonRect.xMin){
			if(Input.mousePosition.x <= buttonRect.xMax){
				if(mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin){
					if(mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax){
						// SkillBtnNBHunter_Antibiotico writes this same MouseOnGUI flag.
						mouseOnGUI.skillNB3OnMouse_1 = true;
						onMouse = true;
						return;
					}
				}
			}
		}
		mouseOnGUI.skillNB3OnMouse_1 = false;
		onMouse = false;
	}


	private void ApplySkill(){
		GameObject[] nanobotsGatherers = GameObject.FindGameObjectsWithTag ("nanobotTag");
		bool gatherersSelected = false;
		for(int i = 0; i < nanobotsGatherers.Length; i++){
			NBProperties nbproperties = nanobotsGatherers[i].GetComponent(typeof(NBProperties)) as NBProperties;
			NBSelection nbSelected = nanobotsGatherers [i].GetComponent (typeof(NBSelection)) as NBSelection;
			// Family index 2 picks out gatherers; only those that are selected and hold a non-null
			// someCharge are flagged.
			if(nbproperties.nanofamilyIndex == 2 && nbSelected.nanoBotSelected){
				NBSomeCharge nbSomeCharge = nanobotsGatherers [i].GetComponent (typeof(NBSomeCharge)) as NBSomeCharge;
				if(nbSomeCharge.someCharge != null){
					gatherersSelected = true;
					NBToDeleteSomeCharge nbToDeleteSomeCharge = nanobotsGatherers [i].GetComponent (typeof(NBToDeleteSomeCharge)) as NBToDeleteSomeCharge;
					nbToDeleteSomeCharge.deleteCharge = true;
				}
			}
		}
		//sound
		if(gatherersSelected){
			SoundsFXUtil.fx_recycleNanobot.audio.Play ();
		}
	}
	
}
