/*
 * Draws the button that orders a family 3 nanobot, with the same ATP gating, helper flash and
 * count label as the family 2 button but at its own panel offset. Start finds the scene objects
 * and starts the polling and blink coroutines. Update recomputes the scale and flags, OnGUI draws
 * them, and a click writes family 3 into MakeNanobot.
 */
using System.Collections;
using UnityEngine;

public partial class CreateNBHunter : MonoBehaviour {

	/// <summary>
	/// Offset 102.5 from the panel's left edge puts this button to the right of the one at offset
	/// 3.
	/// </summary>
	private float left = PanelLeftGUI.panelLeft + 102.5f;
	private float top = PanelLeftGUI.panelTop + 2;
	private float width = 46;
	private float height = 46;
	
	public GUIStyle buttonStyle;
	public Texture unAvailableBtn;
	/// <summary>
	/// Private here, so only this class sets or reads it.
	/// </summary>
	Rect buttonRect;
	float newLeft; 
	float newTop; 
	float newWidth; 
	float newHeight;
	
	MakeNanobot makeNanobot;
	CCProperties ccProperties;
	NBProperties nbProperties;
	bool haveATP = false;
	public bool unAvailable = false;
	/// <summary>
	/// Matches the Nanobot_3 object whose cost is checked and the Nanobots_3 group being counted.
	/// </summary>
	int familySpawn = 3;
	
	InfoLabelController infoLabelController;
	MouseOnGUI mouseOnGUI;
	Camera mainCamera;
	float reasonScr;
	
	public Texture helper;
	public bool activeBlink;
	float alpha;
	int nbNumber;
	
	InfoLabelGUI infoLabelGUI;
	
	GUIStyle textAStyle = new GUIStyle(); 
	GUIStyle textBStyle = new GUIStyle();
	
	Transform nanobotsParent;
	
	
	// Use this for initialization
	void Start () {
		
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		makeNanobot = GameObject.Find("CommandCenter").GetComponent(typeof(MakeNanobot)) as MakeNanobot;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		nbProperties = GameObject.Find("Nanobot_3").GetComponent(typeof(NBProperties)) as NBProperties;
		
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
		
		nanobotsParent = GameObject.Find("Nanobots").transform.FindChild("Nanobots_3");
		
		StartCoroutine(CheckNanobotsNumbers());
	}
	
	private IEnumerator CheckNanobotsNumbers()
	{
		while (true)
		{
			// Unlike the family 2 counter, tagged objects are not subtracted; every child of
			// Nanobots_3 is counted, every 0.2 seconds instead of every frame.
			nbNumber = nanobotsParent.childCount;
			
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		textAStyle.font = infoLabelGUI.currentFont;
		textBStyle.font = infoLabelGUI.currentFont;
		
		UpdateOnScreenChanged();
	
		CheckATP();
		
		CheckOnMouse();
	}
	
	void OnGUI()
	{
		if (GUIProperties.ON_SCREEN == false)
			return;
		
		// Drawn at depth -1, in front of depth 0 GUI such as the health bar.
		GUI.depth = -1;
		
		//Botón para construir un Nanobot Cazador
		if(haveATP && unAvailable == false && GUI.Button(buttonRect, "",buttonStyle))
		{
			SoundsFXUtil.fx_click02.audio.Play();
			// The sound plays even when FUNCTIONS_ACTIVE is false; only the spawn request depends
			// on it.
			if(GUIProperties.FUNCTIONS_ACTIVE)
				MakeANanobot();
		}
		else if(unAvailable == true)
		{
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
		}
		else if(!haveATP)
		{
			GUI.DrawTexture(buttonRect, unAvailableBtn, ScaleMode.StretchToFill);
		}
		
		//helper
		if(activeBlink)
		{
			// GUI.color is not restored, so the number labels that follow share this alpha.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture(buttonRect, helper, ScaleMode.StretchToFill);
		}
		
		// The shadow label is drawn first so the white label covers it except for a one-pixel
		// black edge.
		Rect textShadowRect = new Rect(buttonRect.xMin + 30 * reasonScr +1,buttonRect.yMin + 25 * reasonScr +1,0,0);
		GUI.Label(textShadowRect, nbNumber.ToString(), textBStyle);
		Rect textRect = new Rect(buttonRect.xMin + 30 * reasonScr,buttonRect.yMin + 25 * reasonScr,0,0);
		GUI.Label(textRect, nbNumber.ToString(), textAStyle);
	}
	
	void CheckATP()
	{
		// Exactly one branch runs for ordinary numbers, so haveATP and unAvailable stay opposite.
		if(ccProperties.aTPCurrentPoints >= nbProperties.costATPPoints)
		{
			unAvailable = false;
			haveATP = true;
		}
		else if(ccProperties.aTPCurrentPoints < nbProperties.costATPPoints)
		{
			unAvailable = true;
			haveATP = false;
		}
	}
	
	void MakeANanobot()
	{
		makeNanobot.createNanobot = true;
		makeNanobot.family = familySpawn;
	}
	
	void CheckOnMouse()
	{
		// The mouse y is measured from the bottom of the screen, so it is turned into a top-based
		// GUI y before it is compared with buttonRect.
		if( (Input.mousePosition.x >= buttonRect.xMin)
		   && ( Input.mousePosition.x <= buttonRect.xMax)
		   && (mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin)
		   && (mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax) )
		{
			// Both the info label and the mouse-over-GUI tracker get this button's hover state.
			infoLabelController.nanobotBtn3OnMouse = true;
			mouseOnGUI.nanobotBtn3OnMouse = true;
		}
		else
		{
			infoLabelController.nanobotBtn3OnMouse = false;
			mouseOnGUI.nanobotBtn3OnMouse = false;
		}
	}
	
	private IEnumerator blink() 
	{ 
		float duration = 0.5f;
   		while (true)
		{
			
			while(activeBlink)
			{
				// With duration 0.5, each fade lasts half a second and ends clamped at exactly 0
				// or 1. That exact value is what lets the next pass pick the other direction.
				if(alpha == 0)
				{
					for(var h = duration; h > 0; ) 
					{
						h -= Time.deltaTime;
						alpha = Mathf.Lerp(1.0f, 0f, h/duration);
						yield return 0;
					}
				}
				else if(alpha == 1)
				{
					for(var h = duration; h > 0; ) 
					{
						h -= Time.deltaTime;
						alpha = Mathf.Lerp(0f, 1.0f, h/duration);
						yield return 0;
					}
				}
				
				yield return 0;
   			}
			yield return new WaitForSeconds(2);
  		}
	}
}
