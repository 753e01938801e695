/*
 * Draws a scalable button on the left panel that switches the visor to mode 2, with an optional
 * blinking highlight drawn over it. Update rescales buttonRect and publishes hover state to both
 * InfoLabelController and MouseOnGUI. OnGUI handles the click, and a coroutine started in Start
 * animates the highlight's alpha while activeBlink is set.
 */
using UnityEngine;
using System.Collections;


public class BtnVisorEnergyGUI : MonoBehaviour {

	private float newLeft, newTop, newWidth, newHeight;
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	public Rect buttonRect;
	/// <summary>
	/// Offsets from PanelLeftGUI's static origin in base units, read once when the component is
	/// created.
	/// </summary>
	private float left = PanelLeftGUI.panelLeft + 380, top = PanelLeftGUI.panelTop + 2, width = 38, height = 38;
	public bool unAvailable;
	
	//references
	private VisorControl visorControl;
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private Camera mainCamera;
	public Texture helper;
	public bool activeBlink;
	private float alpha;
	private LogicLevel logicLevel;

	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		StartCoroutine(blink());
	}
	
	void Update () {
		UpdateOnScreenChanged ();
		CheckOnMouse();
	}
	
	void UpdateOnScreenChanged()
	{
		newLeft = left * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = top * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		buttonRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}
	
	void OnGUI () 
	{
		if (!GUIProperties.ON_SCREEN) return;
		GUI.depth = 0;
		
		if (!unAvailable)
		{
			// The click sound plays on every click, but the visor only changes when energy mode is
			// not already active and functions are enabled.
			if (GUI.Button(buttonRect, "", buttonStyle))
			{
				SoundsFXUtil.fx_click02.audio.Play();
				if(!visorControl.visorEnergyActive)
				if(GUIProperties.FUNCTIONS_ACTIVE){
					visorControl.visorSelected = 2;
					visorControl.changed = true;
					logicLevel.dLOGIC_GAME("clickvisor02");
				}
			}
		}
		else
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
		
		// The highlight texture uses the alpha that the blink coroutine animates.
		if(activeBlink){
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
		}
	}
	
	void CheckOnMouse()
	{
		if(Input.mousePosition.x >= buttonRect.xMin)
		if(Input.mousePosition.x <= buttonRect.xMax)
		if(mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin)
		if(mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax)
		{
			infoLabelController.visor2OnMouse = true;
			mouseOnGUI.visor2OnMouse = true;
		}
		else
		{
			infoLabelController.visor2OnMouse = false;
			mouseOnGUI.visor2OnMouse = false;
		}
		else
		{
			infoLabelController.visor2OnMouse = false;
			mouseOnGUI.visor2OnMouse = false;
		}
		else
		{
			infoLabelController.visor2OnMouse = false;
			mouseOnGUI.visor2OnMouse = false;
		}
		else
		{
			infoLabelController.visor2OnMouse = false;
			mouseOnGUI.visor2OnMouse = false;
		}
	}
	
	/// <summary>
	/// Each fade lasts 0.5 s. From alpha 0, Lerp(1,0,t) with t falling from 1 to 0 raises alpha to
	/// 1; from 1, Lerp(0,1,t) lowers it to 0. Lerp clamps t, so the last step, with time at or
	/// below zero, lands exactly on 0 or 1 and the other branch matches next. A fade already under
	/// way finishes even if activeBlink turns false; while it is false the loop rechecks every 2 s.
	/// </summary>
	private IEnumerator blink(){
		float TIME = 0.5f;
		while(true)
		{
			while(activeBlink){
				if (alpha == 0){
					float time = TIME;
					float originalTime = time;
					while (time > 0) {
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(1,0, time/originalTime);
						yield return 0;
					}
				} else 
				if (alpha == 1){
					float time = TIME;
					float originalTime = time;
					while (time > 0) {
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(0,1, time/originalTime);
						yield return 0;
					}
				}
				yield return 0;
			}
			yield return new WaitForSeconds(2.0f);
		}
	}
}
