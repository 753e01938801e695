/*
 * Builds the resolution drop-down of the in-game video menu: a button showing the current size
 * toggles a list of MasterGame.RESOLUTION entries, each tagged with an aspect label. Picking an
 * entry only stores it in resolutionToApply and updates the button text; nothing here changes the
 * screen resolution. Update and OnGUI work only while the game is paused on the Video screen. Each
 * frame, Update rescales the button and list rects by the camera height relative to
 * GUIBaseResolution.HEIGHT, then hit-tests the open list and reports hovering through
 * menuVideoInGame.onScreenRes. In the editor the list arrays are not created and the drop-down is
 * not drawn.
 */
using UnityEngine;

public class MenuVideoInGame_ResFunction : MonoBehaviour {

	// to apply
	public Resolution resolutionToApply;
	
	// native resolutions -> 4:3 16:10 16:9 5:4
	private string[] resolutionType;
	
	// gui res
	private Camera mainCamera;
	private float reasonScr;
	private MenuInGame menuInGame;
	private MenuVideoInGame menuVideoInGame;
	private Rect baseRect;
	public GUIStyle currentResLabel;
	private float newResLabelLeft;
	private float newResLabelTop;
	private float newResLabelWidth;
	private float newResLabelHeight;
	private Rect resLabelRect;
	
	private float resLabelLeft = 325;
	private float resLabelTop = 140;
	private float resLabelWidth = 160;
	private float resLabelHeight = 20;
	private float padResLabelLeft = 15;
	private float padResLabelTop = 1;
	private float newPadResLabelLeft;
	private float newPadResLabelTop;
	private bool listExpanded = false;
	public GUIStyle labelDisplayed;
	private Rect[] optionsRect;
	private string resolutionToShow;
	
	// Use this for initialization
	void Start () {
		
		// init configurations
		
		menuInGame = gameObject.GetComponent(typeof(MenuInGame)) as MenuInGame;
		menuVideoInGame = gameObject.GetComponent(typeof(MenuVideoInGame)) as MenuVideoInGame;
		mainCamera = Camera.mainCamera;

		// Outside the editor the label array is sized to match MasterGame.RESOLUTION, so index i
		// lines up with the list; the methods that read it return early in the editor.
		if(!Application.isEditor){
			resolutionType = new string[MasterGame.RESOLUTION.Length];
		}
		
		// wordwrap is allowed, for align vertially the text          // turn clipping on
		currentResLabel.wordWrap = true;	currentResLabel.clipping = TextClipping.Clip;
		// the normal text color will be white
		currentResLabel.normal.textColor = Color.white;
		// the position inside the button.
		currentResLabel.alignment = TextAnchor.UpperLeft;
		
		labelDisplayed.wordWrap = true;	labelDisplayed.clipping = TextClipping.Clip;
		labelDisplayed.normal.textColor = Color.white;
		labelDisplayed.alignment = TextAnchor.UpperLeft;

		if(!Application.isEditor){
			// One rect per resolution entry, laid out by UpdateOnScreenChanged; in the editor it
			// stays unassigned, and the loops that would touch it are skipped there.
			optionsRect = new Rect[MasterGame.RESOLUTION.Length];
		}
				
		resolutionToShow =  mainCamera.pixelWidth + " x " + mainCamera.pixelHeight;
		
		// Until an entry is picked, resolutionToApply holds the camera's current pixel size.
		resolutionToApply.width = (int) mainCamera.pixelWidth;
		resolutionToApply.height = (int) mainCamera.pixelHeight;
		
		CheckResolutionsAspects();
		
	}
	
	private void CheckResolutionsAspects(){
		
		if(Application.isEditor){
			
			return;
		}
		
		Resolution res;
		
		for(int i = 0 ; i <  MasterGame.RESOLUTION.Length ; i++){
			
			// calc r type
			res = new Resolution();
			res = MasterGame.RESOLUTION[i];
			
			// compared to native aspect
			// r type to array
			if( ( (float) res.width / (float) res.height ) <= 1.35f &&  ( (float) res.width / (float) res.height ) >= 1.3100001f){
				resolutionType[i] = "4:3";
			}
			else if( ( (float) res.width / (float) res.height ) <= 1.62f &&  ( (float) res.width / (float) res.height ) >= 1.58f){
				resolutionType[i] = "16:10";
			}
			else if( ( (float) res.width / (float) res.height ) <= 1.79f &&  ( (float) res.width / (float) res.height ) >= 1.75f){
				resolutionType[i] = "16:9";
			}
			else if( ( (float) res.width / (float) res.height ) <= 1.27f &&  ( (float) res.width / (float) res.height ) >= 1.23f){
				resolutionType[i] = "5:4";
			}
			else{
				resolutionType[i] = "---";
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The screen-space fields below are refreshed only while this screen is open.
		if(!menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Video){
			return;
		}
		
		reasonScr = (float) mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
				
		currentResLabel.font = menuInGame.currentFont;
		labelDisplayed.font = menuInGame.currentFont;
		
		// gui
		baseRect = menuInGame.baseRect;
		// The rects must be rebuilt before CheckOnMouse reads optionsRect, so that the hit test
		// uses this frame's layout.
		UpdateOnScreenChanged();
		CheckOnMouse();
		
	}
	
	void OnGUI(){
		
		if(!menuInGame.pauseGame.onPause || menuInGame.currentMenuInGame != eMenuInGameScreen.Video){
			return;
		}
		
		if(Application.isEditor){
			return;
		}
		
		GUI.depth = -202;
		
		// Clicking the current-resolution button opens or closes the list.
		if (GUI.Button(resLabelRect, resolutionToShow, currentResLabel)) {
			if(!listExpanded){
				listExpanded = true;
			}
			else{
				listExpanded = false;
			}
		}
		
		if(listExpanded){
		
			for(int i = 0 ; i < optionsRect.Length ; i++){
				// Each entry's label shows its size and aspect tag, e.g. 1280 x 1024   [5:4].
				// Clicking one closes the list and keeps that entry for resolutionToApply.
				if (GUI.Button(optionsRect[i], MasterGame.RESOLUTION[i].width + " x " + MasterGame.RESOLUTION[i].height + "   [" + resolutionType[i] + "]", labelDisplayed)) {
					// aply attributes
					listExpanded = false;
					resolutionToShow =  MasterGame.RESOLUTION[i].width + " x " + MasterGame.RESOLUTION[i].height + "   [" + resolutionType[i] + "]";
					resolutionToApply = MasterGame.RESOLUTION[i];

				}
			}			
		}
	}
	
	private void UpdateOnScreenChanged(){
		
		// screen positions
		newResLabelLeft = baseRect.xMin + resLabelLeft*reasonScr;
		// All offsets are scaled and then added to the menu's baseRect, so the button moves with
		// the menu panel.
		newResLabelTop = baseRect.yMin + resLabelTop*reasonScr;
		newResLabelWidth = resLabelWidth*reasonScr;
		newResLabelHeight = resLabelHeight*reasonScr;
		resLabelRect = new Rect(newResLabelLeft,newResLabelTop, newResLabelWidth, newResLabelHeight);
		newPadResLabelLeft = padResLabelLeft*reasonScr;
		newPadResLabelTop = padResLabelTop*reasonScr;
		
		currentResLabel.padding.left = (int) newPadResLabelLeft;
		currentResLabel.padding.top = (int) newPadResLabelTop;
		labelDisplayed.padding.left = (int) newPadResLabelLeft;
		labelDisplayed.padding.top = (int) newPadResLabelTop;
		
		if(Application.isEditor){
			return;
		}

		// options gui
		for(int i = 0; i < optionsRect.Length ; i++){
			optionsRect[i].xMin = newResLabelLeft;
			optionsRect[i].xMax = newResLabelLeft+newResLabelWidth;
			// Entry i sits i+1 rows below the button, each row one button-height tall; e.g. with
			// baseRect at the origin and scale 1, entry 0 spans y 160 to 180 and entry 1 spans 180
			// to 200.
			optionsRect[i].yMin = newResLabelTop + (newResLabelHeight*(i+1));
			optionsRect[i].yMax = newResLabelTop + (newResLabelHeight*(i+2));

		}
		
	}
	
	private void CheckOnMouse(){
		// check inputs on textures
		if(listExpanded){
			// turn gui on
			if( ( Input.mousePosition.x >= optionsRect[0].xMin 
					&& Input.mousePosition.x <= optionsRect[0].xMax ) 
					&& 	( ( mainCamera.pixelHeight - Input.mousePosition.y ) >= optionsRect[0].yMin 
					&& ( mainCamera.pixelHeight - Input.mousePosition.y ) <= optionsRect[optionsRect.Length - 1].yMax ) 
			){
				menuVideoInGame.onScreenRes = true;
			}
			else{
				menuVideoInGame.onScreenRes = false;
				// A left click outside the open list closes it.
				if(Input.GetMouseButtonDown(0)){
					listExpanded = false;
				}
			}
				
		}
		else{
			// turn inputs off on this menu
			menuVideoInGame.onScreenRes = false;
		}
	}
	
	public void RefreshOptions(){
		
		// Resets the button text to the camera's current size without an aspect tag;
		// resolutionToApply is left as it is.
		resolutionToShow =  mainCamera.pixelWidth + " x " + mainCamera.pixelHeight;
		
	}
	
}
