/*
 * Draws the hunter's antibiotic skill button while only the hunter panel is selected, and reports
 * hover to MouseOnGUI. A coroutine scans the scene every 0.3 s to decide whether the button is
 * usable. Clicking a usable button tells each selected hunter whose skill is ready to use it,
 * marks the button unusable, and plays an error sound when no selected hunter has an enemy in
 * range. Clicking the unusable button only plays the error sound.
 */
using UnityEngine;
using System.Collections;

public class SkillBtnNBHunter_Antibiotico : MonoBehaviour {		
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	public Texture unAvailableTmpBtn;
	public Rect buttonRect;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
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
		// Availability is refreshed by this coroutine rather than by Update, so it can lag up to
		// 0.3 s behind selection changes.
		StartCoroutine (CheckAvailableSkill());
	}

	void Update(){
		// The button is shown only when nanobot_3_Selected is true and neither nanobot_1_Selected
		// nor nanobot_2_Selected is.
		if(!infoLabelController.nanobot_3_Selected || infoLabelController.nanobot_1_Selected || infoLabelController.nanobot_2_Selected){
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
		if(!unAvailable && GUI.Button(buttonRect, "", buttonStyle)){
			if(GUIProperties.FUNCTIONS_ACTIVE){
				SoundsFXUtil.fx_click02.audio.Play ();
				ApplySkill();
				// Set right after use, so the button looks disabled until CheckAvailableSkill
				// finds a selected hunter whose skill is available again.
				unAvailable = true;
				if(CheckRangeAndTargetSound()){
					SoundsFXUtil.fx_errorSkill.audio.Play ();
				}
			}
		} else if(unAvailable) {
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.DrawTexture(buttonRect, unAvailableTmpBtn, ScaleMode.StretchToFill);
		}
	
		// An invisible button over the disabled graphics, so clicking it still gives the error
		// sound.
		if(unAvailable && GUI.Button(buttonRect, "", GUIStyle.none)){
			if(GUIProperties.FUNCTIONS_ACTIVE){
				SoundsFXUtil.fx_errorSkill.audio.Play ();
			}
		}
	}
	
	private void CheckOnMouse(){
		if(Input.mousePosition.x >= buttonRect.xMin){
			if(Input.mousePosition.x <= buttonRect.xMax){
				if(mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin){
					if(mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax){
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
		
	private IEnumerator CheckAvailableSkill(){
		while(true){
			GameObject[] nanobotsHunters = GameObject.FindGameObjectsWithTag ("nanobotTag");
			for(int i = 0; i < nanobotsHunters.Length; i++){
				NBProperties nbproperties = nanobotsHunters[i].GetComponent(typeof(NBProperties)) as NBProperties;
				NBSelection nbSelection = nanobotsHunters[i].GetComponent(typeof(NBSelection)) as NBSelection;
				// Any selected hunter (family 3) with skillAvailable makes the button usable and
				// ends the scan.
				if(nbproperties.nanofamilyIndex == 3 && nbSelection.nanoBotSelected){
					NBAttackSkill_Antibiotic nbAttackSkill_Antibiotic = nanobotsHunters[i].GetComponent(typeof(NBAttackSkill_Antibiotic)) as NBAttackSkill_Antibiotic;
					if(nbAttackSkill_Antibiotic.skillAvailable){
						unAvailable = false;
						break;
					}
				}
				// Reached only without a break. If the last tagged nanobot is selected, whatever
				// its family, the button becomes unusable; otherwise unAvailable keeps its
				// previous value, which also happens when no nanobots are found.
				if(i == nanobotsHunters.Length - 1 && nbSelection.nanoBotSelected){
					unAvailable = true;
				}
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

	private bool CheckRangeAndTargetSound(){
		bool soundError = false;
		GameObject[] nanobotsHunters;
		NBProperties nbproperties;
		NBSelection nbSelection;
		NBAttack nbAttack;
		NBAttackSkill_Antibiotic nbAttackSkill_Antibiotic;
		// tag stays true while no selected hunter has an enemy; range stays true until one with an
		// enemy is not outOfRange, which also ends the loop.
		bool tag = true;
		bool range = true;
		nanobotsHunters = GameObject.FindGameObjectsWithTag ("nanobotTag");
		for(int i = 0; i < nanobotsHunters.Length; i++){
			nbproperties = nanobotsHunters[i].GetComponent(typeof(NBProperties)) as NBProperties;
			nbSelection = nanobotsHunters[i].GetComponent(typeof(NBSelection)) as NBSelection;
			if(nbproperties.nanofamilyIndex == 3 && nbSelection.nanoBotSelected){
				nbAttack = nanobotsHunters[i].GetComponent(typeof(NBAttack)) as NBAttack;
				nbAttackSkill_Antibiotic = nanobotsHunters[i].GetComponent(typeof(NBAttackSkill_Antibiotic)) as NBAttackSkill_Antibiotic;
				if(nbAttack.myCurrentEnemie != null){
					tag = false;
					if(!nbAttackSkill_Antibiotic.outOfRange){
						range = false;
						break;
					}
				}
			}
		}
		// range is still true whenever tag is, so the result equals range. E.g. two selected
		// hunters with enemies, both out of range, give true; if one is in range, the result is
		// false.
		if(tag){soundError = true;} // Sound
		else if (!tag && range) {soundError = true;} // Sound
		return soundError;
	}
	
	private void ApplySkill(){
		GameObject[] nanobotsHunters = GameObject.FindGameObjectsWithTag ("nanobotTag");
		for(int i = 0; i < nanobotsHunters.Length; i++){
			NBProperties nbproperties = nanobotsHunters[i].GetComponent(typeof(NBProperties)) as NBProperties;
			NBSelection nbSelection = nanobotsHunters[i].GetComponent(typeof(NBSelection)) as NBSelection;
			if(nbproperties.nanofamilyIndex == 3 && nbSelection.nanoBotSelected){
				NBAttackSkill_Antibiotic nbAttackAntibiotic = nanobotsHunters[i].GetComponent(typeof(NBAttackSkill_Antibiotic)) as NBAttackSkill_Antibiotic;
				// Only hunters whose skill is ready are told to use it; the others are left
				// unchanged.
				if(nbAttackAntibiotic.skillAvailable){
					nbAttackAntibiotic.useSkill = true;
				}
			}
		}
	}
}
