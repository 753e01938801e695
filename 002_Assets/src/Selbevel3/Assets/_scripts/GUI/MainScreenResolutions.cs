/*
 * Builds the screen-resolution combo box for the options menu. Start filters Screen.resolutions
 * down to a fixed list of sizes and tags each kept size with an aspect label. It then publishes
 * the kept list to MasterGame.RESOLUTION in the same order the rows use. Every frame, Update
 * scales the field and its rows to the camera height. It also sets mainOptions.onScreenOption
 * while the pointer is over the open list, which the quality and volume controls read to ignore
 * clicks. Clicking a row stores that Resolution in resolutionToApply.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainScreenResolutions : MonoBehaviour {
	//Resolutions Array
	private Resolution[] resolutions; //https://unity3d.com/support/documentation/ScriptReference/Resolution.html
	/// <summary>
	/// Holds boxed Resolution values in the order Screen.resolutions lists them; the row index,
	/// resolutionType and optionsRect all share this index.
	/// </summary>
	private ArrayList validResolutions = new ArrayList();
	/// <summary>
	/// Starts at the camera's pixel size and is replaced only by a clicked row; this class does not
	/// apply it.
	/// </summary>
	public Resolution resolutionToApply;
	/// <summary>
	/// Aspect tag for each entry of validResolutions, at the same index.
	/// </summary>
	private string[] resolutionType;
	
	//GUIStyles
	private Camera mainCamera;
	private MainOptions mainOptions;
	public GUIStyle currentResLabel;
	
	//IMPORTANTES DATOS PARA CONFIGURACION - GUILABEL DE RESOLUCIONES
	//on screen resolution label
	private float resLabelLeft = 340;
	private float resLabelTop = 187;
	private float resLabelWidth = 200;
	private float resLabelHeight = 25;
	private float newResLabelLeft;
	private float newResLabelTop;
	private float newResLabelWidth;
	private float newResLabelHeight;
	private Rect resLabelRect;
	//--------------------------------------------
	
	//displayed resolution label
	private float padResLabelLeft = 15;
	private float padResLabelTop = 4;
	private float newPadResLabelLeft;
	private float newPadResLabelTop;
	private bool listExpanded = false;
	public GUIStyle labelDisplayed;
	private Rect[] optionsRect;
	/// <summary>
	/// Text of the closed field. It starts as the bare camera size without an aspect tag.
	/// </summary>
	private string resolutionToShow;
	//--------------------------------------------
	private float reasonScr;
	private MainMenu mainMenu;
	
	void Start() {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu))as MainMenu;//IMPORTANTE
		mainCamera = Camera.mainCamera;
		mainOptions = gameObject.GetComponent(typeof(MainOptions))as MainOptions;

		resolutions = Screen.resolutions;
		
		//Buscamos resoluciones minimas de pantalla
		for (int k = 0; k < resolutions.Length; k++) {
			if (resolutions[k].width == 640 && resolutions[k].height == 480) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 800 && resolutions[k].height == 600) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1024 && resolutions[k].height == 768) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1152 && resolutions[k].height == 864) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1280 && resolutions[k].height == 960) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1360 && resolutions[k].height == 1024) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1280 && resolutions[k].height == 800) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1440 && resolutions[k].height == 900) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1280 && resolutions[k].height == 720) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1360 && resolutions[k].height == 768) {
				validResolutions.Add(resolutions[k]);
			} else if (resolutions[k].width == 1280 && resolutions[k].height == 1024) {
				validResolutions.Add(resolutions[k]);
			}
		}
		
		//Creamos un array del tamaño de la cantidad de resoluciones validasal que aplicaremos los aspectes de resolucion
		resolutionType = new string[validResolutions.Count];
		
		//GUIStyles
		currentResLabel.wordWrap = true;
		currentResLabel.clipping = TextClipping.Clip;
		currentResLabel.normal.textColor = Color.white;
		currentResLabel.alignment = TextAnchor.UpperLeft;
		
		labelDisplayed.wordWrap = true;
		labelDisplayed.clipping = TextClipping.Clip;
		labelDisplayed.normal.textColor = Color.white;
		labelDisplayed.alignment = TextAnchor.UpperLeft;
		
		//SCREEN RESOLUTIONS COMBO LIST RECTS
		optionsRect = new Rect[validResolutions.Count];
		
		//Crea un texto base para la resolucion
		resolutionToShow = mainCamera.pixelWidth + " x " + mainCamera.pixelHeight;
		
		//Aplica una resolucion
		resolutionToApply.width = (int)mainCamera.pixelWidth;
		resolutionToApply.height = (int)mainCamera.pixelHeight;
		
		//Comprobaciones necesarias
		CheckResolutionsAspects();
		
		
		//GAME_RESOLUTIONS ACTUALIZAMOS PARA APLICAR RESOLUCIONES
		MasterGame.RESOLUTION = validResolutions.ToArray(typeof(Resolution)) as Resolution[];
	}

	//Comprueba todos los aspectos de la resolucion a aplicar
	void CheckResolutionsAspects() {
		// Each tag is chosen by ranges of the width/height ratio.
		for (int j = 0; j < validResolutions.Count; j++) {
			Resolution resol = new Resolution();
			resol = (Resolution)validResolutions[j];
			
			// Example: 1024/768 ≈ 1.333 falls in 1.31–1.35, giving 4:3; 1360/1024 ≈ 1.328 also
			// lands here.
			if ((float)resol.width / (float)resol.height <= 1.35f && (float)resol.width / (float)resol.height >= 1.3100001f) { //4:3
				resolutionType[j] = "4:3";
			} else if ((float)resol.width / (float)resol.height <= 1.62f && (float)resol.width / (float)resol.height >= 1.58f) {
				resolutionType[j] = "16:10";
			} else if ((float)resol.width / (float)resol.height <= 1.79f && (float)resol.width / (float)resol.height >= 1.75f) {
				resolutionType[j] = "16:9";
			} else if ((float)resol.width / (float)resol.height <= 1.27f && (float)resol.width / (float)resol.height >= 1.23f) {
				resolutionType[j] = "5:4";
			} else {
				// No size in the current whitelist reaches this branch.
				resolutionType[j] = "---";	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// CheckOnMouse runs before UpdateOnScreenChanged, so it tests against the rects laid out
		// on the previous frame.
		CheckOnMouse();
		
		currentResLabel.font = mainOptions.currentFont;
		labelDisplayed.font = mainOptions.currentFont;

		UpdateOnScreenChanged();
	}
	
	void UpdateOnScreenChanged(){
		//FIRST LABEL FOR COMBOBOX
		newResLabelLeft = mainOptions.baseRect.xMin + resLabelLeft * reasonScr;
		newResLabelTop = mainOptions.baseRect.yMin + resLabelTop * reasonScr;
		newResLabelWidth = resLabelWidth * reasonScr;
		newResLabelHeight = resLabelHeight * reasonScr;
		resLabelRect = new Rect(newResLabelLeft, newResLabelTop, newResLabelWidth, newResLabelHeight);
		
		newPadResLabelLeft = padResLabelLeft * reasonScr;
		newPadResLabelTop = padResLabelTop * reasonScr;
		currentResLabel.padding.left = (int)newPadResLabelLeft;
		currentResLabel.padding.top= (int)newPadResLabelTop;
		labelDisplayed.padding.left = (int)newPadResLabelLeft;
		labelDisplayed.padding.top= (int)newPadResLabelTop;
		
		//IF IS CLICKED, SHOW COMBO LIST
		for (int l = 0; l < optionsRect.Length; l++) {
			optionsRect[l].xMin = newResLabelLeft;
			optionsRect[l].xMax =  newResLabelLeft + newResLabelWidth; //sumamos un alto y un ancho mas para el boton
			// Row l occupies top + h·(l+1) to top + h·(l+2). With reasonScr 1 and h 25, row 0
			// spans 212 to 237 below baseRect's top.
			optionsRect[l].yMin =  newResLabelTop + (newResLabelHeight * (l + 1));
			optionsRect[l].yMax = (newResLabelTop + (newResLabelHeight * (l + 2)));
		}
	}
	
	void OnGUI() {
		//IMPORTANTE-----------------------------------------------------
		if (mainMenu.MENUSCREEN != eMenu.OPTIONS) {
			return;
		}
		//--------------------------------------------------------------
		
		GUI.depth = (0 - 6); //-6
		
		//SCREEN RESOLUTION LABEL BUTTON
		if (GUI.Button(resLabelRect, resolutionToShow, currentResLabel)) {
			if (listExpanded == false) {
				listExpanded = true;
			} else {
				listExpanded = false;
			}
		}
		
		//IF LIST IS EXPANDED
		if (listExpanded) {
			for (int l = 0; l < optionsRect.Length; l++) {
				// A row reads like "1280 x 800   [16:10]", and the same string becomes the closed
				// field's text when that row is clicked.
				if (GUI.Button(optionsRect[l], ((Resolution)validResolutions[l]).width + " x " + ((Resolution)validResolutions[l]).height + "   [" + resolutionType[l] + "]", labelDisplayed)) {
					listExpanded = false;
					resolutionToShow = ((Resolution)validResolutions[l]).width + " x " + ((Resolution)validResolutions[l]).height + "   [" + resolutionType[l] + "]";
					resolutionToApply = ((Resolution)validResolutions[l]);
				}
			}
		}
	}
	
	void CheckOnMouse() { //just for detect if mouse is on the 'box'
		if (listExpanded) {
			// The mouse y is flipped because Input counts from the bottom and GUI counts from the
			// top. The box runs from the first row's top to the last row's bottom.
			if (Input.mousePosition.x >= optionsRect[0].xMin //minX
				&& Input.mousePosition.x <= optionsRect[0].xMax //maxX
				&& mainCamera.pixelHeight - Input.mousePosition.y >= optionsRect[0].yMin //minY
				&& mainCamera.pixelHeight - Input.mousePosition.y <= optionsRect[optionsRect.Length - 1].yMax) { //maxY
				mainOptions.onScreenOption = true;
			} else {
				mainOptions.onScreenOption = false;
			
				// A click outside the open list closes it.
				if (Input.GetMouseButtonDown(0)) {
					listExpanded = false;
				}
			} 
		} else {
			// The flag is cleared while the list is closed, so other controls are not blocked.
			mainOptions.onScreenOption = false;
		}
	}
}
