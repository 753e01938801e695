/*
 * Draws the left-panel button that asks the command center's MakeNanobot for a family-1 nanobot,
 * plus a shadowed count of the children under Nanobots_1. Each frame Update does four things: it
 * recomputes the screen scale, copies the info font, checks whether the command center's ATP
 * covers the cost from Nanobot_1's NBProperties, and reports hover state. OnGUI then draws either
 * a clickable button or the unavailable texture. Start launches two coroutines: one polls the
 * count every 0.2 seconds, and the other fades a helper overlay while activeBlink is set.
 */
using UnityEngine;
using System.Collections;

public partial class CreateNBConstructor : MonoBehaviour {
	
	public GUIStyle	buttonStyle;
	public Texture	unAvailableBtn;
	private Rect	buttonRect;
	private float	left = PanelLeftGUI.panelLeft + 102.5f;
	private float	top = PanelLeftGUI.panelTop + 105f;
	private float 	width = 46f;
	private float 	height = 46f;
	private float	newLeft;
	private float	newTop;
	private float	newWidth;
	private float	newHeight;
	private MakeNanobot	 makeNanobot;
	private CCProperties ccProperties;
	private NBProperties nbProperties;
	private bool		haveATP;
	public bool			unAvailable;
	private int			familySpawn = 1;
	private InfoLabelController infoLabelController;
	private MouseOnGUI 	mouseOnGUI;
	private Camera		mainCamera;
	private float		reasonScr;
	
	public Texture		helper;
	public bool			activeBlink;
	private float 		alpha;
	
	private GUIStyle	textAStyle = new GUIStyle();
	private GUIStyle	textBStyle = new GUIStyle();
	private	int			nbNumber;
	private InfoLabelGUI	infoLabelGUI;
	
	private	Transform	nanobotsParent;
	
	void Start ()
	{
		mainCamera = Camera.mainCamera;
		
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		makeNanobot = GameObject.Find("CommandCenter").GetComponent(typeof(MakeNanobot)) as MakeNanobot;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		nbProperties = GameObject.Find("Nanobot_1").GetComponent(typeof(NBProperties)) as NBProperties;
		
		StartCoroutine(blink());
		
		textAStyle.wordWrap=true;
		textAStyle.clipping=TextClipping.Overflow;
		textAStyle.normal.textColor = Color.white;
		textAStyle.alignment = TextAnchor.UpperLeft;
		
		textBStyle.wordWrap=true;
		textBStyle.clipping=TextClipping.Overflow;
		textBStyle.normal.textColor = Color.black;
		textBStyle.alignment = TextAnchor.UpperLeft;
		
		infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		nanobotsParent = GameObject.Find("Nanobots").transform.FindChild("Nanobots_1");
		
		StartCoroutine(CheckNanobotsNumbers());
		
	}
	
	IEnumerator CheckNanobotsNumbers () {
		while(true){
			// The count is polled every 0.2 seconds, not every frame, so the shown number can lag
			// a change by up to that interval.
			nbNumber = nanobotsParent.childCount;
			yield return new WaitForSeconds(0.2f);
		}
	}

	// Update is called once per frame
	void Update () {
		
		// This is the ratio of screen height to base layout height, used below to scale the
		// counter's offset from the button corner.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// The font is copied every frame so the counters follow whatever font InfoLabelGUI
		// currently holds.
		textAStyle.font = infoLabelGUI.currentFont;
		textBStyle.font = infoLabelGUI.currentFont;
		
		UpdateOnScreenChanged();
		CheckATP();
		CheckOnMouse();
	}
	
	void OnGUI ()
	{		
		if(!GUIProperties.ON_SCREEN) return;		
		
		GUI.depth = -1;
		
		// CheckATP overwrites both flags each Update and keeps them opposite. So a clickable
		// button appears when the cost is covered, and the unavailable texture appears otherwise.
		if(haveATP && !unAvailable) {
			if(GUI.Button(buttonRect, "", buttonStyle)){
				SoundsFXUtil.fx_click02.audio.Play();
				if(GUIProperties.FUNCTIONS_ACTIVE) MakeANanobot();
			}
		}else if(unAvailable){
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
		}else if(!haveATP){	
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
		}
		
		if(activeBlink){
			// GUI.color keeps this alpha for the rest of this OnGUI call, so the counter labels
			// below are drawn with it too.
			GUI.color=new Color(GUI.color.r, GUI.color.g ,GUI.color.b , alpha);
			GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
		}
		
		// The black copy is drawn one pixel right and down, then the white copy over it, which
		// gives the number a shadow. The 30 by 25 offset scales with reasonScr, e.g. 60 by 50
		// pixels at a ratio of 2. The zero-size rect with overflow clipping lets the text run past
		// its corner.
		Rect numbersShadow = new Rect(buttonRect.xMin + (30 * reasonScr ) + 1, buttonRect.yMin + (25 * reasonScr ) + 1, 0 , 0);
		GUI.Label(numbersShadow, nbNumber.ToString(), textBStyle);
		Rect numbers = new Rect(buttonRect.xMin + (30 * reasonScr ), buttonRect.yMin + (25 * reasonScr ), 0 , 0);
		GUI.Label(numbers, nbNumber.ToString(), textAStyle);
		
	}
	
	void CheckATP () {
		
		// Equal ATP counts as enough: 50 points against a cost of 50 enables the button.
		if(ccProperties.aTPCurrentPoints >= nbProperties.costATPPoints){
			unAvailable = false;
			haveATP = true;
		}else if(ccProperties.aTPCurrentPoints < nbProperties.costATPPoints){
			unAvailable = true;
			haveATP = false;
		}
	}
	
	void MakeANanobot () {
		// A click only sets these two fields on MakeNanobot; no nanobot is built in this method.
		makeNanobot.createNanobot = true;
		makeNanobot.family = familySpawn;
	}
	
	void CheckOnMouse() {
		// This uses the same bottom-to-top y flip as the camera button, and the hover flag goes to
		// both InfoLabelController and MouseOnGUI.
		if( Input.mousePosition.x >= buttonRect.xMin 
			&& Input.mousePosition.x <= buttonRect.xMax 
			&& (mainCamera.pixelHeight - Input.mousePosition.y) >= buttonRect.yMin 
			&& (mainCamera.pixelHeight - Input.mousePosition.y) <= buttonRect.yMax ){			
			infoLabelController.nanobotBtn1OnMouse = true;
			mouseOnGUI.nanobotBtn1OnMouse = true;
		}else{
			infoLabelController.nanobotBtn1OnMouse = false;
			mouseOnGUI.nanobotBtn1OnMouse = false;
		}
	}
	
	IEnumerator blink () {
		float blinkTime = 0.5f;
		while(true){			
			while(activeBlink) {
				// alpha starts at 0, so the fades alternate up to exactly 1 and back down to
				// exactly 0, each taking half a second. Once activeBlink is cleared, the flag is
				// checked again every two seconds.
				if( alpha == 0.0f){
					float t = blinkTime;
					float startT = t;
					while (t > 0.0f) {
						t -= Time.deltaTime;
						alpha = Mathf.Lerp(1.0f, 0.0f, ( t / startT ));
						yield return 0;
					}				
				}else if(alpha == 1f){
					float t = blinkTime;
					float startT = t;
					while (t > 0.0f) {
						t -= Time.deltaTime;
						alpha = Mathf.Lerp(0.0f, 1.0f, ( t / startT ));
						yield return 0;
					}				
				}
				yield return 0;
			}	
			yield return new WaitForSeconds(2);
		}
	}

}
