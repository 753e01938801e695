/*
 * Puts a localized on-screen button that, when pressed while game functions are active and neither
 * spawn button is locked, clones a bacteria with its path, an invisible flyer and a ball form. It
 * then drives them through timed coroutines: entry along a short spline, a switch to the ball
 * form, the membrane animation, and after 8 seconds a long loop spline. The camera flies to one of
 * three fly points and watches the new bacteria, and only when that camera coroutine ends are this
 * button and the virus button unlocked again. At most five bacteria and their balls are kept; a
 * sixth spawn destroys the oldest pair. Every frame, Update refreshes the screen ratio, font size,
 * language text and hover flags.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public partial class SpawnBacteriaBtn : MonoBehaviour{
	
	
	// LOCAL VARS 
	public 	GUIStyle 	buttonStyle;
			Rect 		buttonRect;
			/// <summary>
			/// Start position derives from the static PanelLeftGUI panel offsets, read once when
			/// the component is created.
			/// </summary>
			float 		left 	= PanelLeftGUI.panelLeft + 10.0f;
			float 		top 	= PanelLeftGUI.panelTop+55;
			float 		width 	= 140;
			float 		height 	= 40;
			float 		newLeft;
			float 		newTop;
			float 		newWidth;
			float 		newHeight;
			Camera 		mainCamera;
			float 		reasonScr;
			/// <summary>
			/// Cycles 1..6 and chooses the loop system; it starts at 0, so the first spawn uses
			/// loop 1.
			/// </summary>
			int			wayLoopNumber;
			GameObject	membrana;
			/// <summary>
			/// Seconds given to the loop spline controller as its Duration.
			/// </summary>
			float		loopDuration	= 360;	// tiempo en segundos que trata de dar la vuelta completa !!!
			/// <summary>
			/// Copied into BGProperties and used as both current and maximum energy of the energy
			/// bar.
			/// </summary>
			int			lifePoints		= 600;
			
			/// <summary>
			/// Count of filled slots in the two arrays; it stops at 5, after which the arrays
			/// behave as a first-in, first-out queue.
			/// </summary>
			int			bacListNum;
			GameObject[] totalBacterias = new GameObject[5];
			/// <summary>
			/// Parallel to totalBacterias: index i holds the ball cloned together with bacteria i.
			/// </summary>
			GameObject[] totalBalls = new GameObject[5];
	
			// para los textos multilenguaje
			SelbevelLanguage 	currentLanguage;
			bool 			langLoaded;
			XmlNode 		infoNode;
			string 			xmlTree;
			/// <summary>
			/// A single space is shown until the language text is loaded.
			/// </summary>
			string 			infoBtn = " ";
	
			// para las fuentes del juego
			AllFontsToGame 		allFontsToGame;
			bool 				screenChanged;
	
			// Para los fonts (solo escala y opcion de negrita)
			public Font 		currentFont;
			/// <summary>
			/// Offset added to every band index in ChangeFonts, e.g. band 3 uses arial[5].
			/// </summary>
			int 				increaseFont = 2;
			/// <summary>
			/// Starts at 0, so the first ChangeFonts call sees a change whenever the camera height
			/// is nonzero.
			/// </summary>
			float 				lastScreenSize;
			float 				screenHeight;
	
			// Para tipo de boton activo
	 public bool 		bAvailableBtn = true;
	SpawnVirusBtn 		spawnVirusBtn;
	
			// para consultar si el boton esta FOCUSED
			InfoLabelController			infoLabelController;
			MouseOnGUI					mouseOnGUI;
	
	
	// PUNTOS DE VOLAR
	GameObject[] flyPoints = new GameObject[3];

	
	// FUNCIONES X EVENTOS ================
	void Start () {
		
		mainCamera = Camera.mainCamera;
		
		// GameObject.Find returns null for a missing name, so each of these lookups throws if its
		// scene object is absent.
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		membrana = GameObject.Find("CellMembranas");
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		spawnVirusBtn = GameObject.Find("GUISpawnVirus").GetComponent(typeof(SpawnVirusBtn)) as SpawnVirusBtn;
		
		// para variables multilenguaje
		xmlTree = "selbevel_language/teachers/bacteriabtn/lang";

		// crear para los labes
		buttonStyle.wordWrap 				= true;
		buttonStyle.clipping 				= TextClipping.Overflow;
		buttonStyle.normal.textColor 		= Color.white;
		buttonStyle.alignment 				= TextAnchor.MiddleCenter;
		
		// reference to path positions
		flyPoints[0] = GameObject.Find("Bac_1_point");
		flyPoints[1] = GameObject.Find("Bac_2_point");
		flyPoints[2] = GameObject.Find("Bac_3_point");
	}

	void Update () {
		// Ratio of the current pixel height to the GUI base height, computed before
		// UpdateOnScreenChanged runs so that call sees this frame's value.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		UpdateOnScreenChanged();
		
		// Set before ChangeFonts, which picks its band from this value.
		screenHeight = mainCamera.pixelHeight;
		
		ChangeFonts();
		CheckLanguage();
		CheckOnMouse();
	}
	
	// GUI DRAWS
	void OnGUI(){
		if ( !GUIProperties.ON_SCREEN ){ return; }
	
		// Negative depth draws this button above GUI elements with higher depth.
		GUI.depth = -1;
		if (GUI.Button (buttonRect , infoBtn , buttonStyle)){
			
			// The click sound plays even when the spawn is refused.
			SoundsFXUtil.fx_click02.audio.Play();

			if ( GUIProperties.FUNCTIONS_ACTIVE && bAvailableBtn ){ 
				MakeBacteria ();
				bAvailableBtn = false;
				spawnVirusBtn.bAvailableBtn = false;
			}
		}
	}
	
	// SPAWNEAR NUEVA BACTERIA
	void MakeBacteria(){
		// Trace: 0→1, 1→2 … 6→7→1, so clicks rotate through the six loop systems.
		wayLoopNumber++;
		
		if ( wayLoopNumber > 6 ){
			wayLoopNumber = 1;}
		
		// Resets any other out-of-range value, such as a negative one, to 1.
		if ( wayLoopNumber <1 || wayLoopNumber>6 ){
			wayLoopNumber = 1;}
		
		StartCoroutine (SetOutCellBacteria());
	}
	IEnumerator SetOutCellBacteria(){
		yield return new WaitForSeconds (.8f);
		
		if ( wayLoopNumber <1 || wayLoopNumber>6 ){
			wayLoopNumber = 1;}
		
		int		bacFlyPoint;
		// Loops 1 and 4 use entry path 1, 2 and 5 use path 2, 3 and 6 use path 3; e.g. loop 5 →
		// path 2.
		if ( wayLoopNumber == 1 || wayLoopNumber == 4 ){
			bacFlyPoint = 1;}
		else if ( wayLoopNumber == 2 || wayLoopNumber == 5 ){
			bacFlyPoint = 2;}
		else if ( wayLoopNumber == 3 || wayLoopNumber == 6 ){
			bacFlyPoint = 3;}
		else { bacFlyPoint = 1;}
		
		string	mitosis;
		// Membrane clip that matches the entry path.
		if ( bacFlyPoint == 1 ) 		{mitosis = "mitosis1";}
		else if ( bacFlyPoint == 2 ){mitosis = "mitosis2";}
		else if ( bacFlyPoint == 3 ){mitosis = "mitosis3";}
		else {mitosis = "mitosis1";}
		
		// Scene objects are found by built names; e.g. loop 5 and path 2 give "fly_bac_system_5",
		// "Bac_PathInit_2" and "bacteria_ball_2".
		GameObject 	flySystemLoop 	= GameObject.Find("fly_bac_system_" + wayLoopNumber);
		
		GameObject 	flyerInit 		= GameObject.Find("Bac_PathInit_" + bacFlyPoint);
		GameObject 	pathWayInit 	= flyerInit.transform.FindChild("bac_reference_init").gameObject;
		GameObject 	splineInit 		= flyerInit.transform.FindChild("bac_wayinit").gameObject;
		
		GameObject	bacteriaBall	= GameObject.Find("bacteria_ball_" + bacFlyPoint);
		
		
		// pathWayInit is passed as the flyer and splineInit as the spline, with a 1 second delay.
		SetBacteriaEnter(pathWayInit, splineInit, mitosis, 1.0f, flySystemLoop, bacteriaBall, bacFlyPoint);
	}
	
	
	// ENTRADA DE LA BACTERIA
	void SetBacteriaEnter(GameObject flyer, GameObject pathWay, string clipEndocitosis, float delayEndocitosis, GameObject flySystemLoop, GameObject bacteriaBall, int pathWayNum){
		
		GameObject cloneBacteria 	= GameObject.Find("Bacterias_1");
		GameObject waysBacterias 	= GameObject.Find("WaysBacterias");
		GameObject flyerBacterias 	= GameObject.Find("FlyerBacterias");
		GameObject flyerBallBacs 	= GameObject.Find("BallsBacterias");
		
		
		GameObject 	bacteriaClone;
		GameObject 	bacteriaWay 	= GameObject.Find("Bacteria_1");
		// Clone of the "Bacteria_1" template placed at the flyer's pose, tagged and put on the
		// BadGuys layer with its children.
		bacteriaClone 				= Instantiate(bacteriaWay, flyer.transform.position, flyer.transform.rotation) as GameObject;
		bacteriaClone.transform.parent = cloneBacteria.transform;
		bacteriaClone.tag = "badGuyTag";
		GameObject bacSndMovement 	= bacteriaClone.transform.FindChild("BacMovement_snd").gameObject;
		bacSndMovement.audio.Play();
		
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), bacteriaClone);
		
		
		GameObject 	clonePath 		= Instantiate(pathWay) as GameObject;
		clonePath.transform.parent 	= waysBacterias.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), clonePath);
		
		
		// The flyer clone is what rides the spline; it is hidden, and the bacteria trails it
		// through BACMoveSmooth.goToFollow.
		GameObject cloneFlyer 		= Instantiate(flyer) as GameObject;
		cloneFlyer.transform.parent = flyerBacterias.transform;
		GameObjectsUtils.ActivateGORendersIncludeChildrens(cloneFlyer, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), cloneFlyer);
		
		
		SplineInterpolator 	splineInterpolator 	= cloneFlyer.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		SplineController 	splineController 	= cloneFlyer.GetComponent(typeof(SplineController)) as SplineController;
		
		BACMoveSmooth 	bacMoveSmooth 	= bacteriaClone.GetComponent(typeof(BACMoveSmooth)) as BACMoveSmooth;
		
		// CLONAR BACTERIA BALL
			GameObject 	bacteriaBallClone = Instantiate(bacteriaBall) as GameObject;
			bacteriaBallClone.transform.parent = flyerBallBacs.transform;
			bacteriaBallClone.name = "bacteria_ball";
			// Ball stays hidden until DelayToMoveInitBac shows it after the entry run.
			GameObjectsUtils.ActivateGORendersIncludeChildrens(bacteriaBallClone, false);
			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), bacteriaBallClone);
		
		
		// DAR PUNTOS DE ENERGIA e ICONOS DE ENERGIA 
			BGProperties 	bacProperties 	= bacteriaClone.GetComponent(typeof(BGProperties)) as BGProperties;
			bacProperties.lifePoints = lifePoints;
			
			BACEnergyBar	bacEnergyBarr	= bacteriaClone.GetComponent(typeof(BACEnergyBar)) as BACEnergyBar;
			bacEnergyBarr.energy = lifePoints;
			bacEnergyBarr.maxEnergy = lifePoints;
			bacEnergyBarr.enabled = true;
		
		
		// With the 1.0 delay passed in, this waits 0 seconds, so entry movement starts at once
		// while the membrane clip starts after 1 second.
		StartCoroutine(DelayToMoveInitBac(delayEndocitosis-1.0f, splineInterpolator, splineController, bacMoveSmooth, clonePath, cloneFlyer, bacteriaBallClone, bacteriaClone));
		
		StartCoroutine(SetEndocitosisAnimation(delayEndocitosis, clipEndocitosis));
		
		GameObject modelBac = bacteriaClone.transform.FindChild("model").gameObject;
		// The model switches to "idle2" at delay + 3, i.e. 4 seconds after spawn.
		StartCoroutine(SetAnimationCola(modelBac, delayEndocitosis));
		
		// ADMINISTRAR LOS CLONES EN LA ESCENA E INGRESAR A LAS ARRAYS
		
		if ( bacListNum < 5 ){
			totalBacterias[bacListNum] = bacteriaClone;
			totalBalls[bacListNum] = bacteriaBallClone;
			bacListNum++;
		} else { // SI YA ESTA LLENA LA ARRAY, DESTRUIR EL PRIMER ELEMENTO, Y DESPLAZAR LA ARRAY, INGRESANDO AL ULTIMO LUEGO DEL DESPLAZAMIENTO
			
			Destroy(totalBacterias[0]);
			Destroy(totalBalls[0]);
			
			// acomodar bacterias
			totalBacterias[0] = totalBacterias[1];
			totalBacterias[1] = totalBacterias[2];
			totalBacterias[2] = totalBacterias[3];
			totalBacterias[3] = totalBacterias[4];
			totalBacterias[4] = bacteriaClone;
			
			// acomodar bolas
			totalBalls[0] = totalBalls[1];
			totalBalls[1] = totalBalls[2];
			totalBalls[2] = totalBalls[3];
			totalBalls[3] = totalBalls[4];
			totalBalls[4] = bacteriaBallClone;
		}
		
		// CAMERA TO HACIA LA BACTERIA O BALL
		StartCoroutine(CameraFlyToBacteria(bacteriaClone, flyPoints[pathWayNum-1]));
		
		// This later replaces the entry target with the loop flyer.
		StartCoroutine(DelayToMoveLoop(bacMoveSmooth, flySystemLoop));
	}
	
	
	/// <summary>
	/// Starts the entry spline with a random 2–4 s duration, then after that duration plus 1.5 s
	/// shows the ball, makes the bacteria follow it, and enables BACSetPlasmaticLayer. At most 0 +
	/// 4 + 1.5 = 5.5 s, so this finishes before the 8 s loop switch.
	/// </summary>
	IEnumerator DelayToMoveInitBac(float delayToMove, SplineInterpolator splineInterpolator, SplineController splineController, BACMoveSmooth bacMoveSmooth, GameObject clonePath, GameObject cloneFlyer, GameObject bacteriaBallClone, GameObject bacteriaClone){
		
		yield return new WaitForSeconds(delayToMove);
		
			splineInterpolator.enabled = true;
			
			splineController.SplineRoot = clonePath;
			splineController.Duration = Random.Range(2.0f, 4.0f);
			splineController.enabled = true;
			
			bacMoveSmooth.goToFollow = cloneFlyer;
			
			// Waits on the Duration read back from the controller, so it follows whatever random
			// value was set.
			yield return new WaitForSeconds(splineController.Duration + 1.5f);
		
		
			// activar colas y ANIMACION PARA HACERLAS BALL
			
			GameObjectsUtils.ActivateGORendersIncludeChildrens(bacteriaBallClone, true);
			
			bacMoveSmooth.goToFollow = bacteriaBallClone;
			
			bacteriaBallClone.animation.Play("transition");
			
			// The bacteria is snapped to the ball's pose first, then the ball is parented under it
			// so the ball moves with the bacteria.
			bacteriaClone.transform.position = bacteriaBallClone.transform.position;
			bacteriaClone.transform.rotation = bacteriaBallClone.transform.rotation;
			bacteriaBallClone.transform.parent = bacteriaClone.transform;
			
			BACSetPlasmaticLayer 	bacSetPlasmaticLayer	= bacteriaClone.GetComponent(typeof(BACSetPlasmaticLayer)) as BACSetPlasmaticLayer;
			bacSetPlasmaticLayer.enabled = true;
	}
	
	IEnumerator SetEndocitosisAnimation(float delayEndocitosis, string clipEndocitosis){
		yield return new WaitForSeconds(delayEndocitosis);
		
		// Cross-fades the membrane into the mitosis clip in 0.2 s and queues a return to "idle".
		membrana.animation.CrossFade(clipEndocitosis, 0.2f);
		membrana.animation.CrossFadeQueued("idle", 1.0f);
	}
	
	IEnumerator SetAnimationCola(GameObject modelBacteria, float delayEndocitosis){
			yield return new WaitForSeconds(delayEndocitosis + 3);
			modelBacteria.animation.CrossFade("idle2", 1.0f);
	}
	
	/// <summary>
	/// Waits 8 s, then clones the loop system's "SplineWayBact" path and "flyer", hides the flyer,
	/// runs it over loopDuration seconds and points the bacteria at it.
	/// </summary>
	IEnumerator DelayToMoveLoop(BACMoveSmooth bacMoveSmooth, GameObject flySystemLoop){
		
		yield return new WaitForSeconds(8);
		
		GameObject allClonePaths 	= GameObject.Find("WaysBacterias");
		GameObject buzz 			= GameObject.Find("FlyerBacterias");
		
		GameObject flyer 			= flySystemLoop.transform.FindChild("flyer").gameObject;
		GameObject SplineWay 		= flySystemLoop.transform.FindChild("SplineWayBact").gameObject;
		
		GameObject clonePath 			= Instantiate(SplineWay) as GameObject;
		clonePath.transform.parent 		= allClonePaths.transform;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), clonePath);
		
		
		GameObject cloneFlyer 		= Instantiate(flyer) as GameObject;
		cloneFlyer.transform.parent = buzz.transform;
		GameObjectsUtils.ActivateGORendersIncludeChildrens(cloneFlyer, false);
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Invisible"), cloneFlyer);
		
		SplineInterpolator 	splineInterpolator 	= cloneFlyer.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		SplineController 	splineController 	= cloneFlyer.GetComponent(typeof(SplineController)) as SplineController;
		
		splineInterpolator.enabled = true;
		
		splineController.SplineRoot = clonePath;
		splineController.Duration = loopDuration;
		splineController.enabled = true;
		
		bacMoveSmooth.goToFollow = cloneFlyer;
	}
	
	
	
	// FUNCION MULTILENGUAJE ============
	
	void CheckLanguage(){
		
		// First call stores the global language, the next call loads the text, and later calls
		// reload it whenever the global language differs from the stored one.
		if ( currentLanguage == SelbevelLanguage.none ){
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if ( currentLanguage != SelbevelLanguage.none && !langLoaded ){
			ActualiceData();
			langLoaded = true;
		}
		
		if ( langLoaded && currentLanguage != SelbevelLanguages.currentLang ){
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData(){
		// Reads from the global lang_current document, not from currentLanguage; SelectSingleNode
		// returns null when the path is absent, which makes the next line throw.
		infoNode 	= SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		infoBtn 	= infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	void ChangeFonts(){
		// Only a change in pixel height since the last frame lets the font be recomputed.
		if ( mainCamera.pixelHeight == lastScreenSize ){
			screenChanged = false;
		} 
		else {
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if ( !screenChanged ){
			return ;
		}
		
		// CADA ELIF 480
		if ( screenHeight >= 480.0f && screenHeight < 576.0f && buttonStyle.font != allFontsToGame.arial[1]){
			currentFont = allFontsToGame.arial[1+increaseFont];
		} else if ( screenHeight >= 576.0f && screenHeight < 600.0f && buttonStyle.font != allFontsToGame.arial[2]){
			// 480 x 1.2 ----------
			currentFont = allFontsToGame.arial[2+increaseFont];
			// CADA ELIF 576
		} else if ( screenHeight >= 600.0f && screenHeight < 720.0f && buttonStyle.font != allFontsToGame.arial[3]){
			// 480 x 1.25 ----------
			currentFont = allFontsToGame.arial[3+increaseFont];
			// 576 x 1.04166666667 ---
		} else if ( screenHeight >= 720.0f && screenHeight < 768.0f && buttonStyle.font != allFontsToGame.arial[5]){
			// 480 x 1.5 ----------
			currentFont = allFontsToGame.arial[5+increaseFont];
			// 600 x 1.2 -----------
		} else if ( screenHeight >= 768.0f && screenHeight < 800.0f && buttonStyle.font != allFontsToGame.arial[6]){
			// 576 x 1.3333333333 ---
			currentFont = allFontsToGame.arial[6+increaseFont];
		} else if ( screenHeight >= 800.0f && screenHeight < 864.0f && buttonStyle.font != allFontsToGame.arial[7]){
			// 720 x 1.11111111111 -
			currentFont = allFontsToGame.arial[7+increaseFont];
		} else if ( screenHeight >= 864.0f && screenHeight < 900.0f && buttonStyle.font != allFontsToGame.arial[8]){
			// 576 x 1.5 ------
			currentFont = allFontsToGame.arial[8+increaseFont];
		} else if ( screenHeight >= 900.0f && screenHeight < 960.0f && buttonStyle.font != allFontsToGame.arial[8]){
			// 720 x 1.25 -----
			currentFont = allFontsToGame.arial[8+increaseFont];
		} else if ( screenHeight >= 960.0f && screenHeight < 1024.0f && buttonStyle.font != allFontsToGame.arial[9]){
			// 768 x 1.25 ------
			currentFont = allFontsToGame.arial[9+increaseFont];
		} else if ( screenHeight >= 1024.0f && buttonStyle.font != allFontsToGame.arial[10] ){
			// From 1024 upward this uses arial[12], so the arial array needs at least 13 entries.
			currentFont = allFontsToGame.arial[10+increaseFont];
		}
		buttonStyle.font = currentFont;
	}
	
	
	void CheckOnMouse(){
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
		// flipped with the pixel height. Both flags are written every frame.
		if ( Input.mousePosition.x >= buttonRect.xMin && Input.mousePosition.x <= buttonRect.xMax ){
			if ( mainCamera.pixelHeight - Input.mousePosition.y >= buttonRect.yMin && mainCamera.pixelHeight - Input.mousePosition.y <= buttonRect.yMax ){
				infoLabelController.createBacteriaBtnOnMouse = true;
				mouseOnGUI.createBacteriaBtnOnMouse = true;
			} else {
				infoLabelController.createBacteriaBtnOnMouse = false;
				mouseOnGUI.createBacteriaBtnOnMouse = false;
			}
		} else {
			infoLabelController.createBacteriaBtnOnMouse = false;
			mouseOnGUI.createBacteriaBtnOnMouse = false;
		}	
	}
	
	// LA CAMARA ENFOCA A LA NUEVA BACTERIA
	IEnumerator CameraFlyToBacteria(GameObject lookAt, GameObject flyPoint){

		// CAMARA deja de hacerle LOOK AT
		SelbevelCamera selbevelCamera = (mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera);
		
		float 	duration 		= 1.5f;
		float 	counterTime 	= duration;
		
		Vector3 originalPos		= flyPoint.transform.position;
		Vector3 originalCamPos	= mainCamera.transform.position;
	
			
		selbevelCamera.enabled = false;
		
		
		while (counterTime > 0){
			counterTime -= Time.deltaTime;
			// On the last frame counterTime can go below 0, giving t above 1; Vector3.Lerp clamps
			// t, so the camera ends exactly on the fly point.
			mainCamera.transform.position = Vector3.Lerp(originalCamPos, originalPos,  1.0f - counterTime / duration );
			mainCamera.transform.LookAt(lookAt.transform);
			
			// Yielding 0 resumes the loop on the next frame.
			yield return 0;
		}
	
		counterTime = 6;
	
		while (counterTime > 0){
			counterTime -= Time.deltaTime;
			mainCamera.transform.LookAt(lookAt.transform);
			
			yield return 0;
		}
		
		// devolver la camara a su PUNTO INICIAL 
		float 	altitude	= Vector3.Distance(mainCamera.transform.position, Vector3.zero);
		selbevelCamera.radio = altitude;
		
		selbevelCamera.enabled = true;
		
		
		// Both spawn buttons become usable again only here, after the camera sequence.
		bAvailableBtn = true;
		spawnVirusBtn.bAvailableBtn = true;
	}
	
	// FIN DE LA CLASS SpawnBacteriaBtn
}
