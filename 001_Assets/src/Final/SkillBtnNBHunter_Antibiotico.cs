/*
 * Draws the hunter's antibiotic skill button and triggers that skill on selected family-3
 * nanobots. Update shows the button only while nanobot_3 alone is selected and hit-tests the mouse
 * into onMouse and the shared MouseOnGUI flag. A click in OnGUI sets useSkill on each selected
 * family-3 nanobot whose antibiotic skill is available. A coroutine started in Start polls the
 * nanobots every 0.3 s to set unAvailable, and a click also sets it to true at once, so both write
 * the same field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SkillBtnNBHunter_Antibiotico : MonoBehaviour {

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
		
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
	
		// Loops for the component's lifetime; between polls, unAvailable keeps whatever value was
		// last written.
		StartCoroutine(CheckAvailableSkill());
		
	}
	
	
	
	
	
	// UPDATE
	
	void Update ()
	{
		
		// Shown only when nanobot_3 is selected and neither nanobot_1 nor nanobot_2 is.
		if(!infoLabelController.nanobot_3_Selected || infoLabelController.nanobot_1_Selected || infoLabelController.nanobot_2_Selected)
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
		
		
		// The short-circuit skips GUI.Button while unavailable. Unlike the delete-charge button,
		// here the click sound plays only when FUNCTIONS_ACTIVE is set.
		if(!unAvailable && (GUI.Button(buttonRect, "", buttonStyle))){
		
			if(GUIProperties.FUNCTIONS_ACTIVE){
				SoundsFXUtil.fx_click02.audio.Play();
				ApplySkill();
				// The button goes unavailable right away, so it is not drawn live again until the
				// next poll finds a selected nanobot whose skill is still available.
				unAvailable = true;
				
				// The error sound plays when no selected family-3 nanobot has an enemy, or when
				// each one with an enemy reports outOfRange.
				if(CheckRangeAndTargetSound()){
					SoundsFXUtil.fx_errorSkill.audio.Play();
				}
			 
			}
		
		}else if(unAvailable){
			
			// The dim texture is drawn at 20% alpha, then the overlay at full alpha, which leaves
			// GUI.color opaque.
			Color myNewColor = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);	
			GUI.color = myNewColor;
						
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
			
			myNewColor = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			GUI.color = myNewColor;
			
			GUI.DrawTexture(buttonRect, unAvailableTmpBtn, ScaleMode.StretchToFill);
			
		}

		
		//avoid double click
		if(unAvailable){
			// An invisible button over the dimmed one catches clicks while unavailable and answers
			// with the error sound instead of applying the skill.
			if(GUI.Button(buttonRect, "", GUIStyle.none) && GUIProperties.FUNCTIONS_ACTIVE){
				SoundsFXUtil.fx_errorSkill.audio.Play();
			}
		}
		


	}
	
	
	
	
	
	
	
	void CheckOnMouse(){
		
		// The y value is flipped because Input.mousePosition grows upward and GUI rects grow
		// downward; at height 600, mouse y 500 maps to 100. Edges count as a hit.
		if(Input.mousePosition.x >= buttonRect.xMin){
			if(Input.mousePosition.x <= buttonRect.xMax){
				if(mainCamera.pixelHeight-Input.mousePosition.y >= buttonRect.yMin){
					if(mainCamera.pixelHeight-Input.mousePosition.y <= buttonRect.yMax){
						mouseOnGUI.skillNB3OnMouse_1 = true;
						onMouse = true;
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
		}else{
			mouseOnGUI.skillNB3OnMouse_1 = false;
			onMouse = false;
		}
				
	}
	
	
	
	
	
	/// <summary>
	/// Each pass, the first selected family-3 nanobot with skillAvailable clears unAvailable and
	/// ends the scan. Otherwise unAvailable is set only when the last object in the array is itself
	/// selected, whatever its family. If it is not selected, or no nanobots exist, the previous
	/// value stays. Example: [A selected, not ready; B selected, not ready] sets true, while [A
	/// selected, not ready; B unselected] leaves it unchanged.
	/// </summary>
	IEnumerator CheckAvailableSkill(){
		while(true){
			
			GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
			for(int i = 0; i < nanobots.Length; i++)
			{
				
				NBProperties nBProperties = nanobots[i].GetComponent(typeof(NBProperties)) as NBProperties;
				NBSelection nBSelection = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
				
				if(nBProperties.nanofamilyIndex == 3 && nBSelection.nanoBotSelected){
					
					NBAttackSkill_Antibiotic nBAttackSkill_Antibiotic = nanobots[i].GetComponent(typeof(NBAttackSkill_Antibiotic)) as NBAttackSkill_Antibiotic;
					if(nBAttackSkill_Antibiotic.skillAvailable){
						unAvailable = false;
						break;
					}
				}
				
				if(i==nanobots.Length-1 && nBSelection.nanoBotSelected){
					unAvailable = true;
				}
				
				
			}

			
			yield return new WaitForSeconds(0.3f);
			
		}
	}
	
	
	/// <summary>
	/// Returns false only when some selected family-3 nanobot has a current enemy and its
	/// antibiotic skill is not outOfRange; the first such nanobot ends the scan. Example: one
	/// selected hunter with an enemy and outOfRange true leaves targetInRange true, so the result
	/// is true.
	/// </summary>
	bool CheckRangeAndTargetSound(){
		
		bool play_sound = false;
		
		GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		NBProperties nBProperties;
		NBSelection nBSelection;
		NBAttack nBAttack;
		NBAttackSkill_Antibiotic nBAttackSkill_Antibiotic;
		
		bool noTarget = true;
		bool targetInRange = true;


		for(int i = 0; i < nanobots.Length; i++){
			
			
			nBProperties = nanobots[i].GetComponent(typeof(NBProperties)) as NBProperties;
			nBSelection = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			
			if(nBProperties.nanofamilyIndex == 3 && nBSelection.nanoBotSelected){
				nBAttack = nanobots[i].GetComponent(typeof(NBAttack)) as NBAttack;
				nBAttackSkill_Antibiotic = nanobots[i].GetComponent(typeof(NBAttackSkill_Antibiotic)) as NBAttackSkill_Antibiotic;
				
				if(nBAttack.myCurrentEnemie != null){
					noTarget = false;
					
					if(!nBAttackSkill_Antibiotic.outOfRange){
						targetInRange = false;
						break;
					}
				}
				
				
			}

		}
		
		//play sound	
		if(noTarget){
			play_sound = true;		
		}else if(!noTarget){
			if(targetInRange){
				play_sound = true;
			}			
		}
		
		return play_sound;
		
	}
	
		
	/// <summary>
	/// Nanobots whose skill is not available are passed over, so a click fires only the ready ones.
	/// </summary>
	void ApplySkill(){
		
		GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		NBProperties nBProperties;
		NBSelection nBSelection;
		NBAttackSkill_Antibiotic nBAttackSkill_Antibiotic;
				
		for(int i = 0; i < nanobots.Length; i++)
		{
			
			nBProperties = nanobots[i].GetComponent(typeof(NBProperties)) as NBProperties;
			nBSelection = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			
			if(nBProperties.nanofamilyIndex == 3 && nBSelection.nanoBotSelected){
				
				nBAttackSkill_Antibiotic = nanobots[i].GetComponent(typeof(NBAttackSkill_Antibiotic)) as NBAttackSkill_Antibiotic;
				
				if(nBAttackSkill_Antibiotic.skillAvailable){
					nBAttackSkill_Antibiotic.useSkill = true;
				}
				
			}
			
		}
		
	}
	
}
