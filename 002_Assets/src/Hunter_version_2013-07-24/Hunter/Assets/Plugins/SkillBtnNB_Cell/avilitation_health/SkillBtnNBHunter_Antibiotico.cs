/*
 * Draws a scalable skill button for selected family-2 nanobots and passes clicks on to their
 * antibiotic attack components. Start caches the camera, MouseOnGUI and InfoLabelController, then
 * launches a coroutine that checks every 0.3 s whether the button should be greyed out. Each
 * Update decides visibility from the three selection flags, rescales buttonRect to the current
 * screen height and records hover state. The companion info label reads that state through the
 * public onMouse, onScreen and buttonRect fields. OnGUI draws either the live button or a dimmed
 * one, and a click sets useSkill on every selected family-2 bot whose skill is available.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBtnNBHunter_Antibiotico : MonoBehaviour {
	
	private float newLeft, newTop, newWidth, newHeight;
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn, unAvailableTmpBtn;
	public Rect buttonRect;
	/// <summary>
	/// Position and size in base-resolution units, 24 units right of the info label's origin;
	/// UpdateOnScreenChanged turns them into pixels.
	/// </summary>
	private float left = InfoLabelGUI.left+24, top = InfoLabelGUI.top+75, width = 38, height = 38;
	public bool unAvailable;
	
	//references
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private Camera mainCamera;
	public bool onMouse, onScreen;

	void Start () {
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		StartCoroutine(CheckAvailableSkill());
	}
	
	void Update () {
		// The button shows only when family 2 is the sole selected family; any mix with family 1
		// or 3 hides it.
		if(infoLabelController.nanobot_2_Selected && !infoLabelController.nanobot_1_Selected && !infoLabelController.nanobot_3_Selected)
			onScreen = true; else onScreen = false;
		UpdateOnScreenChanged ();
		CheckOnMouse();
	}
	
	void UpdateOnScreenChanged()
	{
		// Every value is scaled by camera pixel height over the base height, so at half the base
		// height the 38-unit side becomes 19 pixels. Width uses the height ratio too, which keeps
		// the button square.
		newLeft = left * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		buttonRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}
	
	void OnGUI () {
		
		if (!GUIProperties.ON_SCREEN) return;
		if (!onScreen)return;
		
		GUI.depth = -1;
		
		if (!unAvailable)
		{
			if (GUI.Button(buttonRect, "", buttonStyle))
			{
				if(GUIProperties.FUNCTIONS_ACTIVE){
					SoundsFXUtil.fx_click02.audio.Play();
					ApplySkill();
					// The button is marked unavailable at once so it greys out on the next
					// repaint. The polling coroutine clears this again within 0.3 s if a selected
					// bot still reports its skill available.
					unAvailable = true;
					// The error sound follows the click sound and the skill request when no
					// selected family-2 bot has an enemy within range.
					if(CheckRangeAndTargetSound())
						SoundsFXUtil.fx_errorSkill.audio.Play();
				}
					
			}
		}
		else
		{
			// The dimmed look draws the base texture at 20% alpha, then restores alpha 1 for the
			// overlay texture drawn on top.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.DrawTexture(buttonRect, unAvailableTmpBtn, ScaleMode.StretchToFill);
		}
		
		// An unstyled, invisible button over the greyed rect catches clicks only to play the error
		// sound.
		if (unAvailable)if (GUI.Button(buttonRect, "",GUIStyle.none))
			if(GUIProperties.FUNCTIONS_ACTIVE)SoundsFXUtil.fx_errorSkill.audio.Play();
	}
	
	void CheckOnMouse()
	{
		// Mouse y counts up from the bottom while GUI rects count down from the top, hence
		// pixelHeight minus y: on a 600-pixel camera, mouse y 50 becomes GUI y 550. Each else
		// pairs with the nearest if, so failing any one of the four edge tests clears both hover
		// flags.
		if(Input.mousePosition.x >= buttonRect.xMin)
		if(Input.mousePosition.x <= buttonRect.xMax)
		if(mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin)
		if(mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax)
		{
			mouseOnGUI.skillNB2OnMouse_1 = true;
			onMouse = true;
		}
		else
		{
			mouseOnGUI.skillNB2OnMouse_1 = false;
			onMouse = false;
		}
		else
		{
			mouseOnGUI.skillNB2OnMouse_1 = false;
			onMouse = false;
		}
		else
		{
			mouseOnGUI.skillNB2OnMouse_1 = false;
			onMouse = false;
		}
		else
		{
			mouseOnGUI.skillNB2OnMouse_1 = false;
			onMouse = false;
		}
	}
	
	/// <summary>
	/// Runs for the component's lifetime. One selected family-2 bot with skillAvailable makes the
	/// button available and stops the scan. Otherwise, at the last array slot, the flag is set
	/// unavailable if that last object is selected, whatever its family. With no tagged objects the
	/// flag is left as it was.
	/// </summary>
	private IEnumerator CheckAvailableSkill()
	{
		while(true)
		{
			GameObject[] nanobotsWhite = GameObject.FindGameObjectsWithTag("nanobotTag");
			for(int i = 0; i < nanobotsWhite.Length; i++){
				NBProperties nbproperties = nanobotsWhite[i].GetComponent(typeof(NBProperties)) as NBProperties;
				NBSelection nbSelection = nanobotsWhite[i].GetComponent(typeof(NBSelection)) as NBSelection;
				if(nbproperties.nanofamilyIndex == 2){
					if(nbSelection.nanoBotSelected){
						NBAttackSkill_Antibiotico   nBAttackSkill_Antibiotico = nanobotsWhite[i].GetComponent(typeof(NBAttackSkill_Antibiotico)) as NBAttackSkill_Antibiotico;
						if(nBAttackSkill_Antibiotico.skillAvailable){
							unAvailable = false;
							break;
						}
					}
				}
				if(i == nanobotsWhite.Length - 1)
					if(nbSelection.nanoBotSelected)
						unAvailable = true;
			}
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	/// <summary>
	/// Returns false only when some selected family-2 bot has a current enemy and is not out of
	/// range; the loop stops at that bot. It returns true when no selected family-2 bot has an
	/// enemy, or when every one that has an enemy is out of range.
	/// </summary>
	bool CheckRangeAndTargetSound()
	{
		bool returnValue = false;
		GameObject[] nanobotsWhite;
		NBProperties nbproperties;
		NBSelection nbSelection;
		NBAttack nBAttack;
		NBAttackSkill_Antibiotico   nBAttackSkill_Antibiotico;
		bool noneAttack = true, existEnemyInRange = true;
		
		nanobotsWhite = GameObject.FindGameObjectsWithTag("nanobotTag");
		
		for(int i = 0; i < nanobotsWhite.Length; i++){
			nbproperties = nanobotsWhite[i].GetComponent(typeof(NBProperties)) as NBProperties;
			nbSelection = nanobotsWhite[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nbproperties.nanofamilyIndex == 2){
				if(nbSelection.nanoBotSelected){
					nBAttack = nanobotsWhite[i].GetComponent(typeof(NBAttack)) as NBAttack;
					nBAttackSkill_Antibiotico   = nanobotsWhite[i].GetComponent(typeof(NBAttackSkill_Antibiotico)) as NBAttackSkill_Antibiotico;
					if(nBAttack.myCurrentEnemie!= null){
						noneAttack = false;
						if(!nBAttackSkill_Antibiotico.outOfRange){
							existEnemyInRange = false;
							break;
						}
					}
				}
			}
		}
		
		if(noneAttack)
			returnValue = true;
		else if(!noneAttack && existEnemyInRange)
			returnValue = true;
		
		return returnValue;
	}
	
	private void ApplySkill()
	{
		// Only useSkill is set here; bots whose skill is unavailable are left unchanged.
		GameObject[] nanobotsWhite = GameObject.FindGameObjectsWithTag("nanobotTag");
		for(int i = 0; i < nanobotsWhite.Length; i++){
			NBProperties nbproperties = nanobotsWhite[i].GetComponent(typeof(NBProperties)) as NBProperties;
			NBSelection nbSelection = nanobotsWhite[i].GetComponent(typeof(NBSelection)) as NBSelection;
			if(nbproperties.nanofamilyIndex == 2){
				if(nbSelection.nanoBotSelected){
					NBAttackSkill_Antibiotico nBAttackSkill_Antibiotico = nanobotsWhite[i].GetComponent(typeof(NBAttackSkill_Antibiotico)) as NBAttackSkill_Antibiotico;
					if(nBAttackSkill_Antibiotico.skillAvailable){
						nBAttackSkill_Antibiotico.useSkill = true;
					}
				}
			}
		}
	}
}
