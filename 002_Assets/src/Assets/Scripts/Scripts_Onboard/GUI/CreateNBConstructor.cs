/*
 * Shows the panel button that requests a family-1 nanobot from the command center, with that
 * family's current count written over it. Each Update computes the screen scale, refreshes the
 * label fonts, rebuilds the rect, compares the center's ATP with the price on Nanobot_1, and
 * reports hover to InfoLabelController and MouseOnGUI. OnGUI shows a live button only when the
 * nanobot is affordable, and a click sets the request on MakeNanobot. Two coroutines from Start
 * pulse the helper overlay and recount the nanobots.
 */
using UnityEngine;
using System.Collections;

public class CreateNBConstructor : MonoBehaviour {
	
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	
	private Rect buttonRect;
	
	private float left = PanelLeftGUI.panelLeft + 102.5f;
	private float top = PanelLeftGUI.panelTop + 105;
	private float width = 46;
	private float height = 46;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private int familySpawn = 1;
	
	private MakeNanobot makeNanobot;
	private CCProperties ccProperties;
	private NBProperties nbProperties;
	
	private bool haveATP;
	public bool unAvailable;
	
	private InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	
	private Camera mainCamera;
	
	/// <summary>
	/// Camera height divided by base height, shared by the button rect and the label offsets.
	/// </summary>
	private float reasonScr;

	public Texture helper;
	public bool activeBlink;
	private float alpha;
	
	private int nbNumber;
	
	private InfoLabelGUI infoLabelGUI;
	
	private Transform nanobotsParent;
	
	private GUIStyle textAStyle = new GUIStyle();
	private GUIStyle textBStyle = new GUIStyle();
	
	void Start () {
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find ("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		makeNanobot = GameObject.Find ("CommandCenter").GetComponent(typeof(MakeNanobot)) as MakeNanobot;
		ccProperties = GameObject.Find ("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		// The price this button checks comes from this object's NBProperties.
		nbProperties = GameObject.Find ("Nanobot_1").GetComponent(typeof(NBProperties)) as NBProperties;
		StartCoroutine(blink());
		textAStyle.wordWrap = true;
		textAStyle.clipping = TextClipping.Overflow;
		textAStyle.normal.textColor = Color.white;
		textAStyle.alignment = TextAnchor.UpperLeft;
		textBStyle.wordWrap = true;
		textBStyle.clipping = TextClipping.Overflow;
		textBStyle.normal.textColor = Color.black;
		textBStyle.alignment = TextAnchor.UpperLeft;
		infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		nanobotsParent = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1");
		StartCoroutine(CheckNanobotsNumbers());
	}
	
	void Update () {
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		textAStyle.font = infoLabelGUI.currentFont;
		textBStyle.font = infoLabelGUI.currentFont;
		UpdateOnScreenChanged ();
		CheckATP ();
		CheckOnMouse();
	}
	
	private void UpdateOnScreenChanged () {	
		newLeft = left * reasonScr;
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		newHeight = height * reasonScr;
		buttonRect = new Rect(newLeft,newTop,newWidth,newHeight);
	}
	
	void OnGUI () {		
		if(!GUIProperties.ON_SCREEN){return;}
		GUI.depth = -1;
		// GUI.Button is evaluated only when both flags allow it, so no clickable button exists
		// while ATP is short.
		if(haveATP==true && unAvailable == false && GUI.Button(buttonRect, string.Empty, buttonStyle)){
			SoundsFXUtil.fx_click02.audio.Play();
			if(GUIProperties.FUNCTIONS_ACTIVE){
				MakeANanobot();
			}
		}else if(unAvailable == true){
			GUI.DrawTexture(buttonRect,unAvailableBtn);
		}else if(haveATP == false){
			GUI.DrawTexture(buttonRect,unAvailableBtn);
		}
		if(activeBlink){
			GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b, alpha);
			GUI.DrawTexture(buttonRect, helper);
		}
		// The count is drawn twice: black one pixel down and right, then white on top, giving a
		// shadow. At scale 1 it starts 30 pixels right of and 25 below the button corner.
		GUI.Label(new Rect(buttonRect.xMin + 30 * reasonScr + 1,buttonRect.yMin + 25 * reasonScr + 1,0,0),nbNumber.ToString(),textBStyle);
		GUI.Label(new Rect(buttonRect.xMin + 30 * reasonScr,buttonRect.yMin + 25 * reasonScr,0,0),nbNumber.ToString(),textAStyle);
		
	}
		
	private void CheckATP(){
		// Affordable when current ATP is at least the cost; for example, 20 points against a cost
		// of 20 enables the button.
		if(ccProperties.aTPCurrentPoints >= nbProperties.costATPPoints){
			unAvailable = false;
			haveATP = true;
		}else if(ccProperties.aTPCurrentPoints < nbProperties.costATPPoints){
			unAvailable = true;
			haveATP = false;
		}
	}
	
	/// <summary>
	/// Only raises the request flag and family number on MakeNanobot; nothing is spawned here.
	/// Family 1 separates this button from the gatherer (2) and hunter (3).
	/// </summary>
	private void MakeANanobot(){
		makeNanobot.createNanobot = true;
		makeNanobot.family = familySpawn;
	}
	
	/// <summary>
	/// Rewrites both hover flags every frame: true only with the pointer inside the rect (y flipped
	/// to top-down, edges included), false otherwise.
	/// </summary>
	private void CheckOnMouse(){
		if(Input.mousePosition.x >= buttonRect.xMin){
			if(Input.mousePosition.x <= buttonRect.xMax){
				if((mainCamera.pixelHeight - Input.mousePosition.y)  >= buttonRect.yMin){
					if((mainCamera.pixelHeight - Input.mousePosition.y) <= buttonRect.yMax){
						infoLabelController.nanobotBtn1OnMouse = true;
						mouseOnGUI.nanobotBtn1OnMouse = true;
					}else{
						infoLabelController.nanobotBtn1OnMouse = false;
						mouseOnGUI.nanobotBtn1OnMouse = false;
					}
				}else{
					infoLabelController.nanobotBtn1OnMouse = false;
					mouseOnGUI.nanobotBtn1OnMouse = false;
				}
			}else{
				infoLabelController.nanobotBtn1OnMouse = false;
				mouseOnGUI.nanobotBtn1OnMouse = false;
			}
		}else{
			infoLabelController.nanobotBtn1OnMouse = false;
			mouseOnGUI.nanobotBtn1OnMouse = false;
		}
	}
	
	IEnumerator blink(){
		float TIME = 0.5f;
		float time;
		float originalTime;
		while(true){		
			while(activeBlink){				
				// Same half-second fade between 0 and 1 as the other panel buttons. The clamped
				// final Lerp step lands exactly on 0 or 1, so the branches alternate.
				if(alpha == 0){
					time = TIME;
					originalTime = time;
					while(time > 0){
						time -=Time.deltaTime;
						alpha = Mathf.Lerp(1f,0f, time/originalTime);					
						yield return 0;
					}
				}else if(alpha == 1){
					time = TIME;
					originalTime = time;
					while(time > 0){
						time -=Time.deltaTime;
						alpha = Mathf.Lerp(0f,1f, time/originalTime);
						yield return 0;	
					}
				}
				
				yield return 0;
			}                             
			yield return new WaitForSeconds(2);
		}
	}
	
	/// <summary>
	/// Polls instead of tracking spawns, so the label can lag a new nanobot by up to 0.2 seconds.
	/// </summary>
	IEnumerator CheckNanobotsNumbers () {
		while(true){
			nbNumber = nanobotsParent.childCount;
			yield return new WaitForSeconds(0.2f);
		}
	}
	
}
