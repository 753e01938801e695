/*
 * Builds a level's scripted logic from XML once the level reports that it is ready, then starts
 * it. Each logic element under the selbevel node becomes a component on one shared GameObject.
 * That component gets its type-specific parameters plus the common input, output and loop values,
 * and one or more of its handler methods are added to the dLOGIC_GAME multicast delegate. After
 * parsing, a coroutine broadcasts "startlevel" through that delegate, removes the loading object
 * and enables pausing. Parsing has to finish before that broadcast, because a multicast delegate
 * reaches only the handlers subscribed to it at the moment it is invoked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.Globalization;

/// <summary>
/// Unity component that sequences the level start. Start prepares references, Update waits for the
/// level to be ready, and then the XML parse and the start coroutine run once, in that order.
/// </summary>
public class LogicLevel : MonoBehaviour {
	
	/// <summary>
	/// Cached in Start by looking up an object by name. Update polls its isLevelOk flag every frame
	/// until it becomes true.
	/// </summary>
	private MasterLevel masterLevel;
	/// <summary>
	/// Latch that limits parsing and starting to a single run. It is set only after both have been
	/// launched and is never cleared in this class.
	/// </summary>
	private bool gameOkChecked=false;
	/// <summary>
	/// Multicast delegate that carries event strings to every subscribed logic handler. Handlers
	/// run in the order ParseLogicKGL adds them. The field stays null until the first subscription.
	/// Because it is public, other components can also invoke it or subscribe to it.
	/// </summary>
	public dLogicGame dLOGIC_GAME;
	/// <summary>
	/// Single container object that receives every logic component created by ParseLogicKGL, so all
	/// logics of the level sit on one GameObject.
	/// </summary>
	private GameObject logicGameObject;
	
	//Se inicializan las variables anteriores
	void Start () {
		// Requires a GameObject named MasterLevelGO that carries a MasterLevel component. If
		// either is missing, masterLevel ends up null and the first Update throws when it reads
		// isLevelOk.
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent( typeof(MasterLevel) ) as MasterLevel;
		// Start runs before the first Update, so this container exists before ParseLogicKGL adds
		// components to it.
		logicGameObject = new GameObject();
		logicGameObject.name = "TheGameLogic";
	}
	
	/// <summary>
	/// Runs every frame but does nothing until MasterLevel reports that the level is ready. In that
	/// frame, parsing and the start sequence both begin.
	/// </summary>
	void Update () {
		if(!gameOkChecked){
			if(masterLevel.isLevelOk){
				// Parsing must come before the coroutine so that every handler is already
				// subscribed when "startlevel" is broadcast. The coroutine's first wait pushes
				// that broadcast at least half a second later.
				ParseLogicKGL();
				StartCoroutine( StartLevel() );
				// Set only after parsing and coroutine start have both returned. If ParseLogicKGL
				// throws on malformed XML, this flag stays false and Update runs the whole block
				// again on the next frame.
				gameOkChecked = true;
			}
		}
	}
	
	/// <summary>
	/// Start sequence built from three half-second waits, 1.5 seconds in all. It broadcasts
	/// "startlevel", removes the loading object, and then enables PauseGame. WaitForSeconds counts
	/// scaled time, so the timing follows Time.timeScale.
	/// </summary>
	IEnumerator StartLevel() {
		yield return new WaitForSeconds(0.5f);
		// Every handler subscribed in ParseLogicKGL receives the string "startlevel", in
		// subscription order. Invoking it requires at least one subscriber, because the delegate
		// is null until something has been added.
		dLOGIC_GAME("startlevel");
		// The lookup happens before the next wait, so the object found here is the one destroyed
		// half a second later. If no LoadingIn object exists, the null check below simply skips
		// the destroy.
		GameObject loading = GameObject.Find("LoadingIn");
		yield return new WaitForSeconds(0.5f);
		if(loading!=null){
			Destroy(loading);
		}
		// Another half second passes before pause control is handed over, so pausing stays
		// disabled until the loading object has been gone for a moment.
		yield return new WaitForSeconds(0.5f);
		// Requires a GameObject named MasterGameGO with a PauseGame component. Both are
		// dereferenced with no null check.
		GameObject masterGame = GameObject.Find("MasterGameGO");
		PauseGame scriptPauseGame = masterGame.GetComponent (typeof(PauseGame)) as PauseGame;
		scriptPauseGame.enabled = true;
	}
	
	/// <summary>
	/// Reads the logic list from LogicLevelKGL.LEVEL_KGL and turns each entry into a configured
	/// component. For each entry it reads the type text and picks the branch whose key equals it.
	/// It then adds that component to logicGameObject, fills its fields from the entry's param
	/// children and subscribes its handlers. Text matching no key produces GL_Error. After the
	/// branch, the shared input, output and loop values are set on whatever component was created.
	/// </summary>
	void ParseLogicKGL()
	{
		// The XPath is relative to LEVEL_KGL, so selbevel must be a direct child of that node. If
		// it is absent, node is null and the next line throws.
		XmlNode node = LogicLevelKGL.LEVEL_KGL.SelectSingleNode("selbevel");
		// This counts every child node, but the loop selects logic elements by position. Every
		// child of selbevel is therefore expected to be a logic element, one per iteration.
		int numele = node.ChildNodes.Count;
		string logicType;
		
		//Creando tipos de logicas disponibles
		string typeSetInitCamera = "setinitcamera";
		string typeSetVisor = "setvisor";
		string typeSetBlinkArrowButton = "setblinkbtn";
		string typeTimer = "timer";
		string typeLoop = "loop";
		string typeGUIControl = "guicontrol";
		string typeMouseControl = "mousecontrol";
		string typeSetCellHealth = "setcellhealth";
		string typeSetHealthBarType = "sethealthbar";
		string typeSetNanobot = "setnanobot";
		string typeInitFlyCamera = "camerafly";
		string typeSetCamera = "setcamera";
		string typeSetBtnVisor = "setvisorbtn";
		string typeMessageControl = "showmessage";
		string typeDestroyMessage = "destroymessage";
		string typeSetCommandCenter = "setcommandcenter";
		string typeShowCommandCenter = "showcommandcenter";
		string typeJeringaAnim = "jeringaanim";
		string typeDestroyAllDownArrows = "destroyalldownarrows";
		string typeSetQuestPositionsDialog = "setquestpositionsdialog";
		string typeMissionSuccess = "missionsuccess";
		string typeMissionFail = "missionfail";
		string typeDisableNBATPCollect = "nbdisableatpcollect";
		string typeSetAgroLisosoma = "setagrolisosoma";
		string typeSetLevelStress = "setlevelstress";
		string typeSetSickMitocondria = "setsickmitocondria";
		string typeSetBacteria = "setbacteria";
		string typeSetEncoreCameraLogic = "setencorecamera";
		string typeSetDamagedRERLogic = "setdamagedrer";
		string typeSetVirus = "setvirus";
		string typeSetArrowToGlucosas = "setarrowglucosas";
		string typeSetDamagedRELLogic = "setdamagedrel";
		string typeSetExtraLisosomas = "setextraslisosomas";
		string typeSetAlcohol = "setalcohol";
		string typeDestroyAllATP_Logic = "destroyallatp";
		string typeShowCCName = "shownamecc";
		string typeShowMouseClickHelper = "showmouseclickhelper";
		string typeShowNBSelectHelper = "shownbselecthelper";
		string typeShowNBMoveHelper = "shownbmovehelper";
		//COMUNES:::::::::::::
		string typeMessageQuest = "messagesquest";
		string typeQuestCounter = "qcounter";
		string typeQuestMultiController = "multiquestcontrol";
		string typeQuest_CameraLateral = "questcameralateral";
		string typeQuest_CameraZoom = "questcamerazoom";
		string typeQuest_NanobotToCC = "questnanobottocc";
		string typeQuest_EliminateVirus = "questeliminatevirus";
		string typeControlMusic = "controlmusic";
		string typePlayAlarm = "playalarm";
		string typePlayActiveVisor = "playactivevisor";
		
		// XPath positions are 1-based, hence i+1 everywhere below. With three logic elements, i
		// runs 0, 1, 2 and selects logic[1], logic[2], logic[3].
		for(int i=0;i<numele;i++){
			// The type element is required in every entry. Calling ToString with a format provider
			// on a string returns the same string, so culture plays no part here.
			logicType =
				node.SelectSingleNode("logic["+(i+1)+"]/type")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
			
			// Every branch, including the final fallback, assigns this variable. That lets the
			// shared fields after the chain be set without a null check.
			GameLogic someLogic;
			
			// All keys are distinct, so at most one branch can match and the order of the branches
			// does not affect the result.
			if( typeTimer == logicType ){	//LOGICA_TIEMPO
				GL_Timer logic = logicGameObject.AddComponent(typeof(GL_Timer)) as GL_Timer;
				someLogic = logic;
				// Parsed with the invariant culture, so the decimal separator is always a dot. For
				// example, "2.5" yields 2.5f on any system locale, while "2,5" throws
				// FormatException. A missing time element makes SelectSingleNode return null, and
				// reading InnerText then throws.
				logic.time = (float)Convert.ToDouble(node.SelectSingleNode("logic["+(i+1)+"]/param/time")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture);
				// Adding to a multicast delegate appends to its invocation list. From now on this
				// component receives every event string broadcast through dLOGIC_GAME.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeLoop == logicType ){
				GL_Loop logic = logicGameObject.AddComponent(typeof(GL_Loop)) as GL_Loop;
				someLogic = logic;
				logic.delay = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/delay")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture);
				// repeats must be integer text. Convert.ToInt32 rejects "3.0" with FormatException
				// and returns 0 only for a null string.
				logic.repeats = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/repeats")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture);
								
				logic.outputOnRepeat = node.SelectSingleNode("logic["+(i+1)+"]/param/outputonrepeat")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
				
				// The element name inputforcedetroy is read exactly as spelled here, so level XML
				// must use that spelling.
				logic.inputForceDestroy = node.SelectSingleNode("logic["+(i+1)+"]/param/inputforcedetroy")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
				
				// Two handlers of the same component are subscribed. HandlerEvent_selfDestruct is
				// added first, so for every broadcast it runs before HandlerEvent.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
				
			}
			else if( typeSetInitCamera == logicType ){	//LOGICA_INITCAMERA
				GL_SetInitCamera logic = logicGameObject.AddComponent(typeof(GL_SetInitCamera)) as GL_SetInitCamera;
				someLogic = logic;
				// distancetocc is read as an invariant-culture float; it is the only parameter of
				// this type.
				logic.distanceToCC = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/distancetocc")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetVisor == logicType ){	//LOGIC_VISOR
				GL_SetVisor logic = logicGameObject.AddComponent(typeof(GL_SetVisor)) as GL_SetVisor;
				someLogic = logic;
				// visor is read as an integer, with no range check applied here.
				logic.visor = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/visor")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetBlinkArrowButton == logicType ){	//LOGICA_BLINKBTN
				GL_BlinkArrowButton logic = logicGameObject.AddComponent(typeof(GL_BlinkArrowButton)) as GL_BlinkArrowButton;
				someLogic = logic;
				// Stored as raw text; its interpretation is left to GL_BlinkArrowButton.
				logic.buttonToBlink =
					node.SelectSingleNode("logic["+(i+1)+"]/param/btntoblink")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				// Convert.ToBoolean accepts only "true" or "false", ignoring case and surrounding
				// white space. "1" or "yes" throws FormatException, and the culture argument has
				// no effect on the parse.
				logic.blink = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/blink")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.arrow = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/arrow")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetQuestPositionsDialog == logicType ){	//LOGICA_PANEL_POSQUEST
				GL_SetQuestPositionsDialog logic = logicGameObject.AddComponent(typeof(GL_SetQuestPositionsDialog)) as GL_SetQuestPositionsDialog;
				someLogic = logic;
				// align is an integer code; xmin and ymin below are invariant-culture floats. All
				// three are required.
				logic.align = Convert.ToInt32( node.SelectSingleNode("logic["+(i+1)+"]/param/align")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.xMin = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/xmin")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.yMin = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/ymin")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeMessageQuest == logicType ){	//QUEST_MESSAGE
				GL_MessageQuests logic = logicGameObject.AddComponent(typeof(GL_MessageQuests)) as GL_MessageQuests;
				someLogic = logic;
				logic.titleQuest = node.SelectSingleNode("logic["+(i+1)+"]/param/title")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
				// The param variable is reused for different nodes below: first the param element,
				// then the optional output node, then param again.
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				// The three arrays share one length, the number of quest elements, so index j
				// refers to the same quest in all of them. With no quest elements they are empty
				// arrays.
				int numQuest=param.SelectNodes("quest").Count;
				XmlNode partQuest;
				logic.stringQuest_a = new string[numQuest];
				logic.stringQuest_b = new string[numQuest];
				logic.inputsQuest = new string[numQuest];
				for(int j=0;j<numQuest;j++){
					// quest[j+1] is 1-based like the outer loop. Because j stays below the count
					// of quest elements, each lookup finds one.
					partQuest = param.SelectSingleNode("quest["+(j+1)+"]");
					if( partQuest!=null ){
						// namequest_a, namequest_b and input are all required inside each quest; a
						// missing one throws when InnerText is read.
						logic.stringQuest_a[j] =
							partQuest.SelectSingleNode("namequest_a")
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
						logic.stringQuest_b[j] =
							partQuest.SelectSingleNode("namequest_b")
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
						logic.inputsQuest[j] =
							partQuest.SelectSingleNode("input")
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
					}
				}
				// Optional. Without output_onquestdone, output_onsomequestdone keeps whatever
				// value the component already held.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/output_onquestdone");
				if( param !=null ){
					logic.output_onsomequestdone =
						param
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
				}
				// Reselected because param now points at the output node, or at null when that
				// node was absent.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				// Any number of selfdestruct elements, including none, become input_selfDestruct
				// in document order.
				numQuest = param.SelectNodes("selfdestruct").Count;
				logic.input_selfDestruct = new string[numQuest];
				for(int j=0;j<numQuest;j++){
					partQuest = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if( partQuest!=null ){
						logic.input_selfDestruct[j] = partQuest
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
					}
				}
				
				// Subscription order is inputsQuests, then HandlerEvent, then selfDestruct, and
				// every broadcast reaches them in that order.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_inputsQuests);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
			}
			else if( typeGUIControl == logicType ){	//CONTROL_GUI
				// Each flag below is a required boolean element under param. All seventeen must be
				// present and must read true or false.
				GL_GUIControl logic = logicGameObject.AddComponent(typeof(GL_GUIControl)) as GL_GUIControl;
				someLogic = logic;
				logic.cellLabel = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/celllabel")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.cellHealth = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cellhealth")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccLabel = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cclabel")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccCamera = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cccamera")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccCreateGatherer = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cccreategatherer")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccCreateHunter = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cccreatehunter")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccCreateConstructor = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cccreateconstructor")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccRecycle = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/ccrecycle")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.ccHealth = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cchealth")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.visorNormal = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/visornormal")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.visorEnergy = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/visorenergy")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.visorMolecule = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/visormolecule")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.cameraBorder = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/cameraborder")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.cameraBtns = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/camerabtns")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.timer = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/timer")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.infoLabelRect = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/infolabelrect")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.infoLabelDefault = Convert.ToBoolean( node.SelectSingleNode("logic["+(i+1)+"]/param/infolabeldefault")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeMouseControl == logicType ){	//LOGIC_CONTROLRATON
				GL_MouseControl logic = logicGameObject.AddComponent(typeof(GL_MouseControl)) as GL_MouseControl;
				someLogic = logic;
				// The enable element is required and read as a boolean.
				logic.enableMouseControl = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/enable")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetCellHealth == logicType ){		//LOGIC_CELLHEALTH
				GL_SetCellHealth logic = logicGameObject.AddComponent(typeof(GL_SetCellHealth)) as GL_SetCellHealth;
				someLogic = logic;
				// maxhealth and currenthealth are required integers. specialhealth and the
				// reticule, toxina and adn pairs below are optional. When one is absent, the
				// matching field keeps the component's existing value.
				logic.healthMaxPoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/maxhealth")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.healthCurrentPoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/currenthealth")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				// Each optional element is tested for null before InnerText is read, unlike the
				// required ones above.
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param/specialhealth");
				if( param!=null ){
					logic.specialHealth = Convert.ToBoolean( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/maxreticuleintegrity");
				if( param!=null ){
					logic.reticuleIntegrityMax = Convert.ToInt32( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/currentreticuleintegrity");
				if( param!=null ){
					logic.reticuleIntegrityCurrentPoints = Convert.ToInt32( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/maxtoxinaresistence");
				if( param!=null ){
					logic.toxinaResistenceMax = Convert.ToInt32( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/currenttoxinaresistence");
				if( param!=null ){
					logic.toxinaResistenceCurrentPoints = Convert.ToInt32( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/maxadnintegrity");
				if( param!=null ){
					logic.adnIntegrityMax = Convert.ToInt32( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/currentadnintegrity");
				if( param!=null ){
					logic.adnIntegrityCurrentPoints = Convert.ToInt32( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetHealthBarType == logicType ){		//LOGIC_BARRA_NUCLEO
				GL_SetHealthBarType logic = logicGameObject.AddComponent(typeof(GL_SetHealthBarType)) as GL_SetHealthBarType;
				someLogic = logic;
				// type is passed through as an integer code, with no range check here.
				logic.type = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/type")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetNanobot == logicType ){		//SET_NANOBOT
				GL_SetNanobot logic = logicGameObject.AddComponent(typeof(GL_SetNanobot)) as GL_SetNanobot;
				someLogic = logic;
				// type, position, quantity and averiated are required; the arrow and
				// output_onrepair elements are optional.
				logic.type = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/type")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.position = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/position")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.quantity = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/quantity")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.averiated = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/averiated")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param/arrow");
				if( param!=null ){
					logic.arrow = Convert.ToBoolean( param
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
				}
				// Optional text output; when the element is absent, outputOnRepair is left
				// untouched.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/output_onrepair");
				if(param!=null){
					logic.outputOnRepair = param
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				}
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeInitFlyCamera == logicType ){
				GL_InitFlyCamera logic = logicGameObject.AddComponent(typeof(GL_InitFlyCamera)) as GL_InitFlyCamera;
				someLogic = logic;
				// timetofly is read as an invariant-culture float; it is the only parameter of
				// this type.
				logic.timeToFly = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/timetofly")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetCamera == logicType ){
				GL_SetCamera logic = logicGameObject.AddComponent(typeof(GL_SetCamera)) as GL_SetCamera;
				someLogic = logic;
				// The enable element is required and read as a boolean.
				logic.enableCamera = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/enable")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetBtnVisor == logicType ){
				GL_SetBtnVisor logic = logicGameObject.AddComponent(typeof(GL_SetBtnVisor)) as GL_SetBtnVisor;
				someLogic = logic;
				// type is an integer and available a boolean; both are required.
				logic.type = Convert.ToInt32(node.SelectSingleNode("logic["+(i+1)+"]/param/type")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.available = Convert.ToBoolean(node.SelectSingleNode("logic["+(i+1)+"]/param/available")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeMessageControl == logicType ){
				GL_MessageControl logic = logicGameObject.AddComponent(typeof(GL_MessageControl)) as GL_MessageControl;
				someLogic = logic;
				// namemsg, time, avatar and specialsound are required. The selfdestruct lists and
				// the visibility inputs further down are optional.
				logic.nameMsg = node.SelectSingleNode("logic["+(i+1)+"]/param/namemsg")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
				logic.timeToAppear = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/time")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.avatarImage = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/avatar")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.specialSound = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/specialsound")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				
				// selfdestruct elements become input_selfDestruct in document order; with none
				// present the array is empty.
				int numselfdestroy = param.SelectNodes("selfdestruct").Count;
				logic.input_selfDestruct = new string[numselfdestroy];
				XmlNode partel;
				for(int j=0;j<numselfdestroy;j++){
					partel = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if( partel!=null ){
						logic.input_selfDestruct[j] =
							partel
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
					}
				}
				param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				// The same pattern applies to selfdestruct_fromqueue, which fills the separate
				// input_selfDestructFromQueue array.
				numselfdestroy = param.SelectNodes("selfdestruct_fromqueue").Count;
				logic.input_selfDestructFromQueue = new string[numselfdestroy];
				for(int j=0;j<numselfdestroy;j++){
					partel = param.SelectSingleNode("selfdestruct_fromqueue["+(j+1)+"]");
					if( partel!=null ){
						logic.input_selfDestructFromQueue[j] =
							partel
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
					}
				}
				
				// HandlerEvent_invisible is subscribed only when inputinvisible exists, so a
				// message without that element never receives calls on it.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/inputinvisible");
				if( param!=null ){
					logic.input_invisible =
						param
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
					
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_invisible);
				}
				// Likewise, HandlerEvent_visible is subscribed only when inputvisible is present.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/inputvisible");
				if( param!=null ){
					logic.input_visible =
						param
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
					
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_visible);
				}
				
				// These three are always subscribed, after any visibility handlers. For a given
				// event the visibility handlers therefore run first.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestructFromQueue);
			}
			else if( typeQuestMultiController == logicType ){
				GL_QuestMultiController logic = logicGameObject.AddComponent(typeof(GL_QuestMultiController)) as GL_QuestMultiController;
				someLogic = logic;
				
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				
				// inputsQuest and inputsQuestTrigger have the same length. The bool array starts
				// all false, like every new bool array in C#, and only the text array is filled
				// here.
				int numquest = param.SelectNodes("quest").Count;
				logic.inputsQuest = new string[numquest];
				logic.inputsQuestTrigger = new bool[numquest];
				XmlNode partquest;
				for(int j=0;j<numquest;j++){
					partquest = param.SelectSingleNode("quest["+(j+1)+"]");
					if( partquest!=null ){
						logic.inputsQuest[j] =
							partquest
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
					}
				}
				
				// Reselected for clarity; param has not changed since it was assigned above.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				
				numquest = param.SelectNodes("selfdestruct").Count;
				logic.input_selfDestruct = new string[numquest];
				for(int j=0;j<numquest;j++){
					partquest = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if( partquest!=null ){
						logic.input_selfDestruct[j] =
							partquest
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
					}
				}
				
				// Optional. It reads the same output_onquestdone element name as the message-quest
				// logic but stores it in output_onsomequestdonecount.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/output_onquestdone");
				if(param!=null){
					logic.output_onsomequestdonecount =
						param
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
				}
				
				// Unlike GL_MessageQuests, HandlerEvent is added before HandlerEvent_inputsQuests
				// here, so it runs first for each event.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_inputsQuests);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
			}
			else if( typeDestroyMessage == logicType ){
				GL_DestroyMessage logic = logicGameObject.AddComponent(typeof(GL_DestroyMessage)) as GL_DestroyMessage;
				someLogic = logic;
				// time is an invariant-culture float stored as timeToDestroy.
				logic.timeToDestroy = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/time")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetCommandCenter == logicType ){
				GL_SetCommandCenter logic = logicGameObject.AddComponent(typeof(GL_SetCommandCenter)) as GL_SetCommandCenter;
				someLogic = logic;
				// position, maxhealth and currenthealth are all required integers.
				logic.position = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/position")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.healthMaxPoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/maxhealth")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.healthCurrentPoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/currenthealth")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeShowCommandCenter == logicType ){
				GL_ShowCommandCenter logic = logicGameObject.AddComponent(typeof(GL_ShowCommandCenter)) as GL_ShowCommandCenter;
				someLogic = logic;
				// show, anim and arrow are required booleans.
				logic.show = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/show")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.anim = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/anim")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.arrow = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/arrow")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeJeringaAnim == logicType ){
				GL_JeringaAnim logic = logicGameObject.AddComponent(typeof(GL_JeringaAnim)) as GL_JeringaAnim;
				someLogic = logic;
				// timein and timeout are required invariant-culture floats.
				logic.timeIn = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/timein")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.timeOut = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/timeout")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeDestroyAllDownArrows == logicType ){
				GL_DestroyAllDownArrows logic = logicGameObject.AddComponent(typeof(GL_DestroyAllDownArrows)) as GL_DestroyAllDownArrows;
				someLogic = logic;
				// time is an invariant-culture float; it is the only parameter of this type.
				logic.time = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/time")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeQuest_CameraLateral == logicType ){
				GL_Quest_CameraLateral logic = logicGameObject.AddComponent(typeof(GL_Quest_CameraLateral)) as GL_Quest_CameraLateral;
				someLogic = logic;
				
				// The element name mindistsensitivy is read exactly as spelled.
				logic.distanceLatToActivateTrigger = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/mindistsensitivy")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeQuest_CameraZoom == logicType ){
				GL_Quest_CameraZoom logic = logicGameObject.AddComponent(typeof(GL_Quest_CameraZoom)) as GL_Quest_CameraZoom;
				someLogic = logic;
				
				// The element name minzoomsensitivy is read exactly as spelled.
				logic.distanceZoomToActivateTrigger = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/minzoomsensitivy")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeQuest_NanobotToCC == logicType ){
				// No type-specific parameters; only the shared input, output and loop are read for
				// this entry.
				GL_Quest_ToCommandCenter logic = logicGameObject.AddComponent(typeof(GL_Quest_ToCommandCenter)) as GL_Quest_ToCommandCenter;
				someLogic = logic;
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeMissionSuccess == logicType ){
				GL_LevelSuccess logic = logicGameObject.AddComponent(typeof(GL_LevelSuccess)) as GL_LevelSuccess;
				someLogic = logic;
				
				// timedelay is a required invariant-culture float.
				logic.timeDelay = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/timedelay")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeMissionFail == logicType ){
				GL_LevelFail logic = logicGameObject.AddComponent(typeof(GL_LevelFail)) as GL_LevelFail;
				someLogic = logic;
				
				logic.timeDelay = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/timedelay")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				
				// alt is optional. This call uses the one-argument Convert.ToBoolean, which
				// accepts the same true/false text.
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param/alt");
				if( param!=null ){
					logic.alt =
						Convert.ToBoolean( param
							.InnerText.
							ToString(CultureInfo.InvariantCulture));
				}
				// Optional. The element output_failhealth fills output_failNotHealth.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/output_failhealth");
				if( param!=null ){
					logic.output_failNotHealth =
						param
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
				}
				// Optional. The element output_failnb fills output_failNotNanobots.
				param = node.SelectSingleNode("logic["+(i+1)+"]/param/output_failnb");
				if( param!=null ){
					logic.output_failNotNanobots =
						param
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
				}
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeDisableNBATPCollect == logicType ){
				GL_NBDisableATPColect logic = logicGameObject.AddComponent(typeof(GL_NBDisableATPColect)) as GL_NBDisableATPColect;
				someLogic = logic;
				// The disable element is required and read as a boolean.
				logic.disableAtp =
					Convert.ToBoolean( 
						node.SelectSingleNode("logic["+(i+1)+"]/param/disable")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetAgroLisosoma == logicType ){
				GL_SetAgroLisosoma logic = logicGameObject.AddComponent(typeof(GL_SetAgroLisosoma)) as GL_SetAgroLisosoma;
				someLogic = logic;
				// The agrolisosoma element is required and read as a boolean.
				logic.agroLisosoma =
					Convert.ToBoolean( 
						node.SelectSingleNode("logic["+(i+1)+"]/param/agrolisosoma")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetLevelStress == logicType ){
				GL_SetLevelStress logic = logicGameObject.AddComponent(typeof(GL_SetLevelStress)) as GL_SetLevelStress;
				someLogic = logic;
				
				// timeinterval is a float, damagepoints an integer and inputterminate required
				// text.
				logic.timeInterval = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/timeinterval")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.damagePoints = Convert.ToInt32( node.SelectSingleNode("logic["+(i+1)+"]/param/damagepoints")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.inputTerminateStress =
					node.SelectSingleNode("logic["+(i+1)+"]/param/inputterminate")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				
				// HandlerEvent_terminate is added after HandlerEvent, so both see every event in
				// that order.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_terminate);
			}
			else if( typeSetSickMitocondria == logicType ){
				GL_SetSickMitocondria logic = logicGameObject.AddComponent(typeof(GL_SetSickMitocondria)) as GL_SetSickMitocondria;
				someLogic = logic;
				// mitocondriaid is a required integer.
				logic.mitocondriaId = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/mitocondriaid")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeQuestCounter == logicType ){
				GL_QuestCounter logic = logicGameObject.AddComponent(typeof(GL_QuestCounter)) as GL_QuestCounter;
				someLogic = logic;
				// input_onevent and output_oneventcount are required strings; numtocount is a
				// required integer.
				logic.input_onevent =
					node.SelectSingleNode("logic["+(i+1)+"]/param/input_onevent")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				logic.output_oneventcount =
					node.SelectSingleNode("logic["+(i+1)+"]/param/output_oneventcount")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				logic.numToCount = Convert.ToInt32( node.SelectSingleNode("logic["+(i+1)+"]/param/numtocount")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				
				// HandlerEvent_innerInputs is placed ahead of HandlerEvent in the invocation list.
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_innerInputs);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetBacteria == logicType ){
				GL_SetBacteria logic = logicGameObject.AddComponent(typeof(GL_SetBacteria)) as GL_SetBacteria;
				someLogic = logic;
				// outofcell is a boolean, wayloopnum and lifepoints are integers, and loopduration
				// is a float; all are required.
				logic.outOfCell = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/outofcell")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.wayLoopNumber = Convert.ToInt32(node.SelectSingleNode("logic["+(i+1)+"]/param/wayloopnum")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.loopDuration = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/loopduration")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.lifePoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/lifepoints")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetEncoreCameraLogic == logicType ){
				GL_SetEncoreCamera logic = logicGameObject.AddComponent(typeof(GL_SetEncoreCamera)) as GL_SetEncoreCamera;
				someLogic = logic;
				
				// Three fly durations are read as invariant-culture floats and three output
				// strings as raw text; all six are required.
				logic.durationfly_1 = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/fly1duration")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.durationfly_2 = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/fly2duration")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.durationfly_3 = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/fly3duration")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.output_time0 =
					node.SelectSingleNode("logic["+(i+1)+"]/param/outputtime0")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				logic.output_time1 =
					node.SelectSingleNode("logic["+(i+1)+"]/param/outputtime1")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				logic.output_time2 =
					node.SelectSingleNode("logic["+(i+1)+"]/param/outputtime2")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetDamagedRERLogic == logicType ){
				GL_SetDamagedRERCell logic = logicGameObject.AddComponent(typeof(GL_SetDamagedRERCell)) as GL_SetDamagedRERCell;
				someLogic = logic;
				// celldamagepoint is an integer and celldamagedelay an invariant-culture float.
				logic.damageCellPoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/celldamagepoint")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.damageDelay = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/celldamagedelay")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetVirus == logicType ){
				GL_SetVirus logic = logicGameObject.AddComponent(typeof(GL_SetVirus)) as GL_SetVirus;
				someLogic = logic;
				// waynum, quantity and lifepoints are integers; the two appear delays and
				// pathduration are invariant-culture floats. All are required.
				logic.wayNumber = Convert.ToInt32( node.SelectSingleNode("logic["+(i+1)+"]/param/waynum")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.quantity = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/quantity")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.minDelayAppear = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/mindelayappear")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.maxDelayAppear = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/maxdelayappear")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.pathDuration = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/pathduration")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.lifePoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/lifepoints")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typePlayAlarm == logicType ){
				// No parameters; only the shared fields after the chain are read.
				GL_PlayAlarmSound logic = logicGameObject.AddComponent(typeof(GL_PlayAlarmSound)) as GL_PlayAlarmSound;
				someLogic = logic;
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typePlayActiveVisor == logicType ){
				// No parameters; only the shared fields after the chain are read.
				GL_PlayActiveVisor logic = logicGameObject.AddComponent(typeof(GL_PlayActiveVisor)) as GL_PlayActiveVisor;
				someLogic = logic;
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeQuest_EliminateVirus == logicType ){
				// No parameters; only the shared fields after the chain are read.
				GL_Quest_EliminateVirus logic = logicGameObject.AddComponent(typeof(GL_Quest_EliminateVirus)) as GL_Quest_EliminateVirus;
				someLogic = logic;
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetArrowToGlucosas == logicType ){
				GL_SetArrowToGlucosas logic = logicGameObject.AddComponent(typeof(GL_SetArrowToGlucosas)) as GL_SetArrowToGlucosas;
				someLogic = logic;
				// onearrow is a required boolean.
				logic.oneArrow = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/onearrow")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetDamagedRELLogic == logicType ){
				GL_SetDamagedRELCell logic = logicGameObject.AddComponent(typeof(GL_SetDamagedRELCell)) as GL_SetDamagedRELCell;
				someLogic = logic;
				// id comes from param/id. The damage fields use the same element names as the
				// setdamagedrer type.
				logic.damagedId = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/id")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.damageCellPoints = Convert.ToInt32(	node.SelectSingleNode("logic["+(i+1)+"]/param/celldamagepoint")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.damageDelay = (float)Convert.ToDouble(	node.SelectSingleNode("logic["+(i+1)+"]/param/celldamagedelay")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetExtraLisosomas == logicType ){
				GL_SetExtraLisosomas logic = logicGameObject.AddComponent(typeof(GL_SetExtraLisosomas)) as GL_SetExtraLisosomas;
				someLogic = logic;
				// Reads the agrolisosoma element, the same name setagrolisosoma uses, into the
				// agroLisosomas field.
				logic.agroLisosomas =
					Convert.ToBoolean( 
						node.SelectSingleNode("logic["+(i+1)+"]/param/agrolisosoma")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeSetAlcohol == logicType ){
				GL_SetAlcohol logic = logicGameObject.AddComponent(typeof(GL_SetAlcohol)) as GL_SetAlcohol;
				someLogic = logic;
				// For this type, destroylayer elements rather than selfdestruct supply
				// input_selfDestruct, in document order.
				XmlNode param = node.SelectSingleNode("logic["+(i+1)+"]/param");
				int numdestroy = param.SelectNodes("destroylayer").Count;
				logic.input_selfDestruct = new string[numdestroy];
				for(int j=0;j<numdestroy;j++){
					XmlNode partel = param.SelectSingleNode("destroylayer["+(j+1)+"]");
					if(partel!=null){
						logic.input_selfDestruct[j] = partel
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
					}
				}
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
			}
			else if( typeControlMusic == logicType ){
				GL_SoundTrackControl logic = logicGameObject.AddComponent(typeof(GL_SoundTrackControl)) as GL_SoundTrackControl;
				someLogic = logic;
				// track is an integer; control is kept as raw text.
				logic.trackNumber = Convert.ToInt32( node.SelectSingleNode("logic["+(i+1)+"]/param/track")
					.InnerText.
					ToString(), CultureInfo.InvariantCulture );
				logic.control =
					node.SelectSingleNode("logic["+(i+1)+"]/param/control")
						.InnerText.
						ToString(CultureInfo.InvariantCulture);
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeDestroyAllATP_Logic == logicType ){
				// No parameters; only the shared fields after the chain are read.
				GL_DestroyAllATP logic = logicGameObject.AddComponent(typeof(GL_DestroyAllATP)) as GL_DestroyAllATP;
				someLogic = logic;
				this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeShowCCName == logicType ){
				GL_ShowCCName logic =
					logicGameObject.AddComponent(typeof(GL_ShowCCName)) as GL_ShowCCName;
					someLogic = logic;
					// showname is a required boolean.
					logic.showName = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/param/showname")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
			}
			else if( typeShowMouseClickHelper == logicType ){
				GL_ShowMouseClickHelper logic =
					logicGameObject.AddComponent(typeof(GL_ShowMouseClickHelper)) as GL_ShowMouseClickHelper;
					someLogic = logic;
					// btntoshow is raw text; xoffset, yoffset and aspect are invariant-culture
					// floats. The selfdestruct elements below fill input_selfDestruct.
					logic.mouseBtnToShow =
						node.SelectSingleNode("logic["+(i+1)+"]/param/btntoshow")
							.InnerText.
							ToString(CultureInfo.InvariantCulture);
					logic.xOffSet = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/xoffset")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					logic.yOffSet = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/yoffset")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					logic.aspect = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/aspect")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					
					XmlNode param =
					node.SelectSingleNode("logic["+(i+1)+"]/param");
					int numdestroy = param.SelectNodes("selfdestruct").Count;
					
					logic.input_selfDestruct = new string[numdestroy];
					
					for(int j=0;j<numdestroy;j++){
						XmlNode partel = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
						if(partel!=null){
							logic.input_selfDestruct[j] = partel
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
						}
					}
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
					
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
			}
			else if( typeShowNBSelectHelper == logicType ){
				GL_ShowNBSelect logic =
					logicGameObject.AddComponent(typeof(GL_ShowNBSelect)) as GL_ShowNBSelect;
					someLogic = logic;
					// xoffset and yoffset are invariant-culture floats; the selfdestruct list
					// follows the same pattern as the other helpers.
					logic.xOffSet = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/xoffset")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					logic.yOffSet = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/yoffset")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					
					XmlNode param =
					node.SelectSingleNode("logic["+(i+1)+"]/param");
					int numdestroy = param.SelectNodes("selfdestruct").Count;
					
					logic.input_selfDestruct = new string[numdestroy];
					
					for(int j=0;j<numdestroy;j++){
						XmlNode partel = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
						if(partel!=null){
							logic.input_selfDestruct[j] = partel
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
						}
					}
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
					
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
			}
			else if( typeShowNBMoveHelper == logicType ){
				GL_ShowNBMove logic =
					logicGameObject.AddComponent(typeof(GL_ShowNBMove)) as GL_ShowNBMove;
					someLogic = logic;
					
					// Same layout as the select helper: two float offsets, then a selfdestruct
					// list.
					logic.xOffSet = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/xoffset")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					logic.yOffSet = (float)Convert.ToDouble( node.SelectSingleNode("logic["+(i+1)+"]/param/yoffset")
						.InnerText.
						ToString(), CultureInfo.InvariantCulture );
					
					XmlNode param =
					node.SelectSingleNode("logic["+(i+1)+"]/param");
					int numdestroy = param.SelectNodes("selfdestruct").Count;
					
					logic.input_selfDestruct = new string[numdestroy];
					
					for(int j=0;j<numdestroy;j++){
						XmlNode partel = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
						if(partel!=null){
							logic.input_selfDestruct[j] = partel
								.InnerText.
								ToString(CultureInfo.InvariantCulture);
						}
					}
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent);
					
					this.dLOGIC_GAME += new dLogicGame(logic.HandlerEvent_selfDestruct);
			}
			else{
				// Unrecognised type text still yields a component, so the entry's shared fields
				// are read. No handler is subscribed, so this component never receives broadcast
				// events.
				GL_Error logic = logicGameObject.AddComponent(typeof(GL_Error)) as GL_Error;
				someLogic = logic;
			}
			
			// input, output and loop are direct children of each logic element, not of param. They
			// are required for every type, unknown ones included.
			someLogic.input =
				node.SelectSingleNode("logic["+(i+1)+"]/input")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
			
			someLogic.output =
				node.SelectSingleNode("logic["+(i+1)+"]/output")
					.InnerText.
					ToString(CultureInfo.InvariantCulture);
			
			// loop must read true or false; other text throws FormatException and aborts the rest
			// of the parse.
			someLogic.loop = Convert.ToBoolean(	node.SelectSingleNode("logic["+(i+1)+"]/loop")
				.InnerText.
				ToString(), CultureInfo.InvariantCulture );
			
		}//for
	}//ParseLogicKGL
	
}//LogicLevel
