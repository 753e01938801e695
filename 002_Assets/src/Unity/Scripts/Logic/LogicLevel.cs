/*
 * Builds a level's scripted logic from XML and then starts it. Each frame Update waits for the
 * MasterLevel component to report the level ready, then calls ParseLogicKGL once. That method
 * reads every logic entry under the current level's selbevel node, adds a matching component to
 * one shared GameObject, fills its fields from the entry's param children and subscribes its
 * handler methods to the dLOGIC_GAME multicast delegate. StartLevel then raises that delegate with
 * "startlevel", removes the loading message and enables pausing. Parsing has to finish before the
 * delegate is raised, because no handler is subscribed until then.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System;
using System.Globalization;


/// <summary>
/// MonoBehaviour that owns the level's logic graph: it creates the host object, wires every logic
/// component into one delegate and raises the first event that sets the chain going.
/// </summary>
public class LogicLevel: MonoBehaviour
{
	/// <summary>
	/// Found by name in Start; Update polls its isLevelOk flag, so a scene without "MasterLevelGO"
	/// makes Start throw before anything is parsed.
	/// </summary>
	private MasterLevel masterLevel;
	/// <summary>
	/// Latch that makes parsing and level start happen once: it stays false while the level is not
	/// ready and is set true in the same frame parsing runs.
	/// </summary>
	private bool gameOkChecked = false;
	
	/// <summary>
	/// One-based level number taken from the loaded scene's name; ParseLogicKGL subtracts one to
	/// index LevelLogicKGL data, so level 1 reads LEVEL_KGL[0].
	/// </summary>
	private int currentLevel;
	
	/// <summary>
	/// Multicast delegate that every parsed logic component subscribes to. Raising it calls the
	/// subscribed methods in the order they were added. It is null until at least one handler is
	/// added.
	/// </summary>
	public dLogicGame dLOGIC_GAME;
	
	/// <summary>
	/// Host GameObject named "TheGameLogic"; every logic component for this level is added to it,
	/// so all of them share its lifetime.
	/// </summary>
	private GameObject logicGameObject;
	
	
	/// <summary>
	/// Runs before the first Update, so masterLevel, the host object and currentLevel are all set
	/// before Update reads them.
	/// </summary>
	private void Start()
	{

		// GetComponent by type plus an "as" cast gives null, not an exception, if MasterLevelGO
		// has no MasterLevel component; Update would then fail on the isLevelOk read.
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		// A fresh, empty object is created each time this component starts, so the parsed
		// components never mix with components on other scene objects.
		logicGameObject = new GameObject();
		logicGameObject.name = "TheGameLogic";
		// Application.loadedLevelName is the active scene's name; GameObjectsUtils turns it into
		// the level number used to pick the XML block.
		currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);

	}
	
	/// <summary>
	/// Polls once per frame until the level reports ready; after the latch is set each call does
	/// nothing.
	/// </summary>
	private void Update()
	{
		if(!gameOkChecked)
		{
			// Parsing is held back until MasterLevel says the level is ready, so components added
			// here never run against a half-built scene.
			if(masterLevel.isLevelOk)
			{
				// Must come before StartCoroutine: the coroutine runs up to its first yield right
				// away, and the handlers have to be subscribed before "startlevel" is raised.
				ParseLogicKGL();
				StartCoroutine(StartLevel());
				// Set only after both calls succeed; if parsing throws, the flag stays false and
				// the next frame tries again, adding a second set of components.
				gameOkChecked = true;
			}
		}

	}
	
	/// <summary>
	/// Coroutine that raises the start event and then handles the loading message and pausing on a
	/// fixed timeline: one frame, then 0.5 s, then another 0.5 s.
	/// </summary>
	private IEnumerator StartLevel()
	{
		// Unity treats a yielded value it does not recognise, such as this int, as a wait of one
		// frame; the 10 is not a frame or second count.
		yield return 10;
		// Raising the delegate calls every subscribed handler in subscription order with
		// "startlevel". If no entry subscribed anything (zero entries, or only unknown types), the
		// delegate is null and this call throws.
		dLOGIC_GAME("startlevel");


		//Destroy loading in message
		GameObject loadingIn = GameObject.Find("LoadingIn");
		// The loading object is looked up before the wait but destroyed after it, so the message
		// stays on screen for half a second once the logic has started.
		yield return new WaitForSeconds(0.5f);
		// A missing "LoadingIn" object is allowed; the destroy step is simply skipped.
		if(loadingIn != null)
		{
			UnityEngine.Object.Destroy(loadingIn);
		}
		// Pausing only turns on a full second after the start event, so the player cannot pause
		// during the opening transition.
		yield return new WaitForSeconds(0.5f);

		// Unlike LoadingIn, MasterGameGO and its PauseGame component are required; if either is
		// missing, the next lines throw and pausing is never enabled.
		GameObject masterGame = GameObject.Find("MasterGameGO");
		PauseGame pauseGame = masterGame.GetComponent(typeof(PauseGame)) as PauseGame;
		pauseGame.enabled = true;

	}
	
	
	/// <summary>
	/// Turns the selbevel XML of the current level into live components. For each logic child it
	/// reads the type, builds the matching component, copies parameters with invariant-culture
	/// parsing, subscribes handlers and finally sets the shared input, output and loop fields.
	/// </summary>
	private void ParseLogicKGL()
	{
		
		// LEVEL_KGL is indexed from zero while currentLevel starts at one; level 3, for example,
		// reads LEVEL_KGL[2]. A level with no selbevel child gives null here and the next line
		// throws.
		XmlNode selbevel = LogicLevelKGL.LEVEL_KGL[currentLevel-1].SelectSingleNode("selbevel");
		// ChildNodes counts every child node, so the loop expects selbevel to hold only logic
		// elements; any other child raises the count and a later logic[n] lookup finds nothing.
		int logics = selbevel.ChildNodes.Count;
		string type;
		// XPath positions are one-based, hence i+1 in each path: i = 0 selects "logic[1]", the
		// first logic element.
		for(int i = 0; i < logics; i++)
		{
			// The type text picks the branch below by exact, case-sensitive match; any unlisted
			// text falls through to GL_Error.
			type = selbevel.SelectSingleNode("logic["+(i+1)+"]/type").InnerText.ToString(CultureInfo.InvariantCulture);

			// Declared without a value; every branch, the GL_Error fallback included, assigns it,
			// so the shared fields after the chain can always be set.
			GameLogic logic;
			XmlNode param;

			// In each branch that reads a required element, a missing element makes
			// SelectSingleNode return null and the InnerText read throws, ending the whole parse.
			// Elements read inside an "if (param != null)" check are optional.
			if(type == "timer")
			{
				
				// AddComponent adds a new instance even when the host already has one of this
				// type, so two timer entries give two separate timers.
				GL_Timer temp = logicGameObject.AddComponent(typeof(GL_Timer)) as GL_Timer;
				logic = temp;
				temp.time = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/time").InnerText.ToString(), CultureInfo.InvariantCulture);
				// Each += adds one more handler to the shared delegate; it never replaces earlier
				// handlers.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "loop")
			{
				
				GL_Loop temp = logicGameObject.AddComponent(typeof(GL_Loop)) as GL_Loop;
				logic = temp;
				// delay is parsed as a double and narrowed to float, while repeats must be an
				// integer string: "3" parses, but "3.0" throws a FormatException.
				temp.delay = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/delay").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.repeats = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/repeats").InnerText.ToString(), CultureInfo.InvariantCulture);
				// Plain strings such as outputOnRepeat are copied without conversion, so whatever
				// the element holds, an empty string included, is stored as is.
				temp.outputOnRepeat = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/outputonrepeat").InnerText.ToString(CultureInfo.InvariantCulture);
				// The element name "inputforcedetroy" is what the XML must contain; renaming it
				// here without changing the data breaks every loop entry.
				temp.inputForceDestroy = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/inputforcedetroy").InnerText.ToString(CultureInfo.InvariantCulture);
				
				
				// The self-destruct handler is added before HandlerEvent, so when both react to
				// one raise it is called first.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);

				
			}
			else if(type == "setinitcamera")
			{
				
				// Same pattern as the timer: one numeric parameter, then one handler.
				GL_SetInitCamera temp = logicGameObject.AddComponent(typeof(GL_SetInitCamera)) as GL_SetInitCamera;
				logic = temp;
				// distancetocc goes through the invariant double parse, so "12.5" gives 12.5f.
				temp.distanceToCC = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/distancetocc").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setvisor")
			{
				
				// The visor value must be a whole number string; Convert.ToInt32 rejects fractions
				// and out-of-range values with an exception.
				GL_SetVisor temp = logicGameObject.AddComponent(typeof(GL_SetVisor)) as GL_SetVisor;
				logic = temp;
				temp.visor = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/visor").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setblinkbtn")
			{
				
				// Mixes a string field with two booleans; all three elements are required.
				GL_BlinkArrowButton temp = logicGameObject.AddComponent(typeof(GL_BlinkArrowButton)) as GL_BlinkArrowButton;
				logic = temp;
				temp.buttonToBlink = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/btntoblink").InnerText.ToString(CultureInfo.InvariantCulture);
				// Convert.ToBoolean accepts "true" or "false" in any letter case, with surrounding
				// whitespace allowed; text such as "1" or "yes" throws a FormatException.
				temp.blink = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/blink").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.arrow = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/arrow").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setquestpositionsdialog")
			{
				
				// align is parsed as an integer, xmin and ymin as floats through the invariant
				// double parse.
				GL_SetQuestPositionsDialog temp = logicGameObject.AddComponent(typeof(GL_SetQuestPositionsDialog)) as GL_SetQuestPositionsDialog;
				logic = temp;
				temp.align = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/align").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.xMin = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/xmin").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.yMin = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/ymin").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "messagesquest")
			{
				
				// Quest message component: a title, parallel quest arrays, an optional completion
				// output and a list of self-destruct inputs.
				GL_MessageQuests temp = logicGameObject.AddComponent(typeof(GL_MessageQuests)) as GL_MessageQuests;
				logic = temp;
				temp.titleQuest = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/title").InnerText.ToString(CultureInfo.InvariantCulture);
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				// SelectNodes("quest") counts only direct quest children of param, so the three
				// arrays have exactly that many slots; with zero quests they are empty arrays, not
				// null.
				int quests = param.SelectNodes("quest").Count;
				// The three arrays are parallel: index j of each holds the two name texts and the
				// input of the same quest element.
				temp.stringQuest_a = new string[quests];
				temp.stringQuest_b = new string[quests];
				temp.inputsQuest = new string[quests];
				XmlNode questNode;
				for(int j = 0; j < quests; j++)
				{
					
					// quest[j+1] picks the same element that SelectNodes counted at index j, so
					// the null check passes for every j; each quest still needs namequest_a,
					// namequest_b and input children.
					questNode = param.SelectSingleNode("quest["+(j+1)+"]");
					if(questNode != null)
					{
						temp.stringQuest_a[j] = questNode.SelectSingleNode("namequest_a").InnerText.ToString(CultureInfo.InvariantCulture);
						temp.stringQuest_b[j] = questNode.SelectSingleNode("namequest_b").InnerText.ToString(CultureInfo.InvariantCulture);
						temp.inputsQuest[j] = questNode.SelectSingleNode("input").InnerText.ToString(CultureInfo.InvariantCulture);
					}
				}
				// output_onquestdone is optional; if it is absent the component's field keeps
				// whatever value it had before parsing.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/output_onquestdone");
				if(param != null)
				{
					temp.output_onsomequestdone = param.InnerText.ToString(CultureInfo.InvariantCulture);
				}
				

				// param is looked up again because the line above may have left it null or
				// pointing at the output element.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				quests = param.SelectNodes("selfdestruct").Count;
				// Reuses the quests variable for the selfdestruct count; zero selfdestruct
				// elements give an empty array.
				temp.input_selfDestruct = new string[quests];
				
				for(int j = 0; j < quests; j++)
				{
					questNode = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if(questNode != null)
					{
						temp.input_selfDestruct[j] = questNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				
				// Three handlers in this order: quest inputs first, then HandlerEvent, then
				// self-destruct, so a single raise reaches them in that sequence.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_inputsQuests);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				
			}
			else if(type == "guicontrol")
			{
				
				// GUI control takes seventeen required boolean flags; every element listed below
				// must exist and hold true or false.
				GL_GUIControl temp = logicGameObject.AddComponent(typeof(GL_GUIControl)) as GL_GUIControl;
				logic = temp;
				// Each flag goes through the same Convert.ToBoolean call; the culture argument has
				// no effect on how "true" or "false" is read.
				temp.cellLabel = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/celllabel").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.cellHealth = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cellhealth").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccLabel = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cclabel").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccCamera = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cccamera").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccCreateGatherer = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cccreategatherer").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccCreateHunter = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cccreatehunter").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccCreateConstructor = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cccreateconstructor").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccRecycle = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/ccrecycle").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.ccHealth = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cchealth").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.visorNormal = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/visornormal").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.visorEnergy = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/visorenergy").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.visorMolecule = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/visormolecule").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.cameraBorder = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/cameraborder").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.cameraBtns = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/camerabtns").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.timer = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timer").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.infoLabelRect = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/infolabelrect").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.infoLabelDefault = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/infolabeldefault").InnerText.ToString(), CultureInfo.InvariantCulture);

				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "mousecontrol")
			{
				
				// Mouse control needs only one required boolean, read from the enable element.
				GL_MouseControl temp = logicGameObject.AddComponent(typeof(GL_MouseControl)) as GL_MouseControl;
				logic = temp;
				temp.enableMouseControl = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/enable").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			
			else if(type == "setcellhealth")
			{
				
				// The two health values are required; the special-health flag and the three pairs
				// of integrity and resistance values are optional.
				GL_SetCellHealth temp = logicGameObject.AddComponent(typeof(GL_SetCellHealth)) as GL_SetCellHealth;
				logic = temp;
				temp.healthMaxPoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/maxhealth").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.healthCurrentPoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/currenthealth").InnerText.ToString(), CultureInfo.InvariantCulture);

				// Each optional element is checked for null before reading, so a missing one
				// leaves the component's default in place rather than throwing.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/specialhealth");
				if(param != null)
				{
					temp.specialHealth = Convert.ToBoolean(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}

				// The max and current values of each pair are checked separately, so an entry may
				// give one without the other.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/maxreticuleintegrity");
				if(param != null)
				{
					temp.reticuleIntegrityMax = Convert.ToInt32(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/currentreticuleintegrity");
				if(param != null)
				{
					temp.reticuleIntegrityCurrentPoints = Convert.ToInt32(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}

				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/maxtoxinaresistence");
				if(param != null)
				{
					temp.toxinaResistenceMax = Convert.ToInt32(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/currenttoxinaresistence");
				if(param != null)
				{
					temp.toxinaResistenceCurrentPoints = Convert.ToInt32(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}

				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/maxadnintegrity");
				if(param != null)
				{
					temp.adnIntegrityMax = Convert.ToInt32(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/currentadnintegrity");
				if(param != null)
				{
					temp.adnIntegrityCurrentPoints = Convert.ToInt32(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}


				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);

			}
			else if(type == "sethealthbar")
			{
				
				// Health bar type is one required integer.
				GL_SetHealthBarType temp = logicGameObject.AddComponent(typeof(GL_SetHealthBarType)) as GL_SetHealthBarType;
				logic = temp;
				temp.type = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/type").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setnanobot")
			{
				
				// Nanobot setup: four required values (type, position, quantity, averiated), then
				// an optional arrow flag and an optional repair output.
				GL_SetNanobot temp = logicGameObject.AddComponent(typeof(GL_SetNanobot)) as GL_SetNanobot;
				logic = temp;
				temp.type = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/type").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.position = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/position").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.quantity = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/quantity").InnerText.ToString(), CultureInfo.InvariantCulture);
				// averiated must be a boolean string, unlike the three integer values above it.
				temp.averiated = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/averiated").InnerText.ToString(), CultureInfo.InvariantCulture);

				// arrow is optional here, whereas the setblinkbtn and showcommandcenter entries
				// require it.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/arrow");
				if(param != null)
				{
					temp.arrow = Convert.ToBoolean(param.InnerText.ToString(), CultureInfo.InvariantCulture);
				}
				
				// outputOnRepair is only set when the element exists; otherwise the field keeps
				// its previous value.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/output_onrepair");
				if(param != null)
				{
					temp.outputOnRepair = param.InnerText.ToString(CultureInfo.InvariantCulture);
				}
				


				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "camerafly")
			{
				
				// Fly camera needs one float, the fly time.
				GL_InitFlyCamera temp = logicGameObject.AddComponent(typeof(GL_InitFlyCamera)) as GL_InitFlyCamera;
				logic = temp;
				temp.timeToFly = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timetofly").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setcamera")
			{
				
				// Camera enabling reuses the element name "enable", the same one mouse control
				// reads.
				GL_SetCamera temp = logicGameObject.AddComponent(typeof(GL_SetCamera)) as GL_SetCamera;
				logic = temp;
				temp.enableCamera = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/enable").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setvisorbtn")
			{
				
				// Visor button takes an integer type and a boolean availability flag.
				GL_SetBtnVisor temp = logicGameObject.AddComponent(typeof(GL_SetBtnVisor)) as GL_SetBtnVisor;
				logic = temp;
				temp.type = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/type").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.available = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/available").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "showmessage")
			{
				
				// Message component: four required values, then two lists of self-destruct inputs
				// and two optional visibility inputs, each of which adds its own handler.
				GL_MessageControl temp = logicGameObject.AddComponent(typeof(GL_MessageControl)) as GL_MessageControl;
				logic = temp;
				temp.nameMsg = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/namemsg").InnerText.ToString(CultureInfo.InvariantCulture);
				temp.timeToAppear = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/time").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.avatarImage = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/avatar").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.specialSound = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/specialsound").InnerText.ToString(), CultureInfo.InvariantCulture);

				// Counts direct selfdestruct children; with none, input_selfDestruct becomes an
				// empty array.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				int selfdestructs = param.SelectNodes("selfdestruct").Count;
				temp.input_selfDestruct = new string[selfdestructs];
				XmlNode selfDestructNode;
				for(int j = 0; j < selfdestructs; j++)
				{
					selfDestructNode = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if(selfDestructNode != null)
					{
						temp.input_selfDestruct[j] = selfDestructNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				// The second list is read from separate "selfdestruct_fromqueue" elements and
				// stored in its own array.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				selfdestructs = param.SelectNodes("selfdestruct_fromqueue").Count;
				temp.input_selfDestructFromQueue = new string[selfdestructs];
				for(int j = 0; j < selfdestructs; j++)
				{
					selfDestructNode = param.SelectSingleNode("selfdestruct_fromqueue["+(j+1)+"]");
					if(selfDestructNode != null)
					{
						temp.input_selfDestructFromQueue[j] = selfDestructNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				
				// HandlerEvent_invisible is subscribed only when inputinvisible exists, so an
				// entry without it never has that method called.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/inputinvisible");
				if(param != null)
				{
					temp.input_invisible = param.InnerText.ToString(CultureInfo.InvariantCulture);
					dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_invisible);
				}
				
				// The same rule holds for inputvisible; both optional handlers come before
				// HandlerEvent in call order.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/inputvisible");
				if(param != null)
				{
					temp.input_visible = param.InnerText.ToString(CultureInfo.InvariantCulture);
					dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_visible);
				}
				
				// These three are always subscribed, after any optional visibility handlers.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestructFromQueue);
				
			}
			else if(type == "multiquestcontrol")
			{
				
				// Multi-quest controller: one input string per quest element, a matching flag
				// array, self-destruct inputs and an optional output.
				GL_QuestMultiController temp = logicGameObject.AddComponent(typeof(GL_QuestMultiController)) as GL_QuestMultiController;
				logic = temp;
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				
				int quests = param.SelectNodes("quest").Count;
				temp.inputsQuest = new string[quests];
				// inputsQuestTrigger gets the same length as inputsQuest; the parser never writes
				// to it, so every entry starts as false.
				temp.inputsQuestTrigger = new bool[quests];
				XmlNode questNode;
				for(int j = 0; j < quests; j++)
				{
					
					questNode = param.SelectSingleNode("quest["+(j+1)+"]");
					if(questNode != null)
					{
						// Here each quest element's own text is the input, whereas messagesquest
						// reads an input child from each quest.
						temp.inputsQuest[j] = questNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}

				}

				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				quests = param.SelectNodes("selfdestruct").Count;
				temp.input_selfDestruct = new string[quests];
				for(int j = 0; j < quests; j++)
				{
					questNode = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if(questNode != null)
					{
						temp.input_selfDestruct[j] = questNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}

				// The element is named output_onquestdone, as in messagesquest, but it is stored
				// in output_onsomequestdonecount.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/output_onquestdone");
				if(param != null)
				{
					temp.output_onsomequestdonecount = param.InnerText.ToString(CultureInfo.InvariantCulture);
				}

				// Call order is HandlerEvent, then quest inputs, then self-destruct; messagesquest
				// adds its first two handlers in the opposite order.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_inputsQuests);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				
			}
			
			else if(type == "destroymessage")
			{
				
				// Destroy-message entry: one required float read from the time element.
				GL_DestroyMessage temp = logicGameObject.AddComponent(typeof(GL_DestroyMessage)) as GL_DestroyMessage;
				logic = temp;
				temp.timeToDestroy = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/time").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setcommandcenter")
			{
				
				// Command center: three required integers (position, max health, current health).
				GL_SetCommandCenter temp = logicGameObject.AddComponent(typeof(GL_SetCommandCenter)) as GL_SetCommandCenter;
				logic = temp;
				temp.position = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/position").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.healthMaxPoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/maxhealth").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.healthCurrentPoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/currenthealth").InnerText.ToString(), CultureInfo.InvariantCulture);

				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
			}
			else if(type == "showcommandcenter")
			{
				
				// Three required booleans: show, anim and arrow.
				GL_ShowCommandCenter temp = logicGameObject.AddComponent(typeof(GL_ShowCommandCenter)) as GL_ShowCommandCenter;
				logic = temp;
				temp.show = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/show").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.anim = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/anim").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.arrow = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/arrow").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "jeringaanim")
			{
				
				// Two required floats read from the timein and timeout elements.
				GL_JeringaAnim temp = logicGameObject.AddComponent(typeof(GL_JeringaAnim)) as GL_JeringaAnim;
				logic = temp;
				temp.timeIn = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timein").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.timeOut = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timeout").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "destroyalldownarrows")
			{
				// One required float read from the time element.
				GL_DestroyAllDownArrows temp = logicGameObject.AddComponent(typeof(GL_DestroyAllDownArrows)) as GL_DestroyAllDownArrows;
				logic = temp;
				temp.time = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/time").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}

			else if(type == "questcameralateral")
			{
				// The float is read from the element "mindistsensitivy"; the data has to use that
				// exact spelling.
				GL_Quest_CameraLateral temp = logicGameObject.AddComponent(typeof(GL_Quest_CameraLateral)) as GL_Quest_CameraLateral;
				logic = temp;
				temp.distanceLatToActivateTrigger = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/mindistsensitivy").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "questcamerazoom")
			{
				GL_Quest_CameraZoom temp = logicGameObject.AddComponent(typeof(GL_Quest_CameraZoom)) as GL_Quest_CameraZoom;
				logic = temp;
				temp.distanceZoomToActivateTrigger = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/minzoomsensitivy").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "questnanobottocc")
			{
				// Takes no parameters; only the shared input, output and loop fields below are
				// set.
				GL_Quest_ToCommandCenter temp = logicGameObject.AddComponent(typeof(GL_Quest_ToCommandCenter)) as GL_Quest_ToCommandCenter;
				logic = temp;
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
			}

			
			else if(type == "missionsuccess")
			{
				
				// One required float, timedelay.
				GL_LevelSuccess temp = logicGameObject.AddComponent(typeof(GL_LevelSuccess)) as GL_LevelSuccess;
				logic = temp;
				temp.timeDelay = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timedelay").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "missionfail")
			{
				
				// timedelay is required; alt and the two failure outputs are optional.
				GL_LevelFail temp = logicGameObject.AddComponent(typeof(GL_LevelFail)) as GL_LevelFail;
				logic = temp;
				temp.timeDelay = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timedelay").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/alt");
				if(param != null)
				{
					// The string-only Convert.ToBoolean overload follows the same true/false rules
					// as the culture overload used elsewhere.
					temp.alt = Convert.ToBoolean(param.InnerText.ToString(CultureInfo.InvariantCulture));
				}
				
				// output_failhealth fills output_failNotHealth and output_failnb fills
				// output_failNotNanobots; each is set only when present.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/output_failhealth");
				if(param != null)
				{
					temp.output_failNotHealth = param.InnerText.ToString(CultureInfo.InvariantCulture);
				}
				
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/output_failnb");
				if(param != null)
				{
					temp.output_failNotNanobots = param.InnerText.ToString(CultureInfo.InvariantCulture);
				}
				
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "nbdisableatpcollect")
			{
				
				// One required boolean read from the disable element.
				GL_NBDisableATPColect temp = logicGameObject.AddComponent(typeof(GL_NBDisableATPColect)) as GL_NBDisableATPColect;
				logic = temp;
				temp.disableAtp = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/disable").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setagrolisosoma")
			{
				
				GL_SetAgroLisosoma temp = logicGameObject.AddComponent(typeof(GL_SetAgroLisosoma)) as GL_SetAgroLisosoma;
				logic = temp;
				temp.agroLisosoma = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/agrolisosoma").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setlevelstress")
			{
				
				// Level stress needs an interval float, an integer damage amount and a terminate
				// input string.
				GL_SetLevelStress temp = logicGameObject.AddComponent(typeof(GL_SetLevelStress)) as GL_SetLevelStress;
				logic = temp;
				temp.timeInterval = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/timeinterval").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.damagePoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/damagepoints").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.inputTerminateStress = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/inputterminate").InnerText.ToString(CultureInfo.InvariantCulture);
				
				// HandlerEvent is subscribed before HandlerEvent_terminate, so it is called first
				// on each raise.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_terminate);
				
			}
			else if(type == "setsickmitocondria")
			{
				
				// One required integer, the mitocondriaid.
				GL_SetSickMitocondria temp = logicGameObject.AddComponent(typeof(GL_SetSickMitocondria)) as GL_SetSickMitocondria;
				logic = temp;
				temp.mitocondriaId = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/mitocondriaid").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "qcounter")
			{
				
				// Counter entry: the input it counts, the output it sends and the target number
				// are all required.
				GL_QuestCounter temp = logicGameObject.AddComponent(typeof(GL_QuestCounter)) as GL_QuestCounter;
				logic = temp;
				temp.input_onevent = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/input_onevent").InnerText.ToString(CultureInfo.InvariantCulture);
				temp.output_oneventcount = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/output_oneventcount").InnerText.ToString(CultureInfo.InvariantCulture);
				temp.numToCount = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/numtocount").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				// HandlerEvent_innerInputs is added before HandlerEvent, so counting input reaches
				// it first on each raise.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_innerInputs);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setbacteria")
			{
				
				// Bacteria: a boolean, two integers and one float, all required.
				GL_SetBacteria temp = logicGameObject.AddComponent(typeof(GL_SetBacteria)) as GL_SetBacteria;
				logic = temp;
				temp.outOfCell = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/outofcell").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.wayLoopNumber = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/wayloopnum").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.loopDuration = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/loopduration").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.lifePoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/lifepoints").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setencorecamera")
			{
				
				// Three fly durations and three output strings, all required, with the suffixes 1
				// to 3 on the durations and 0 to 2 on the outputs.
				GL_SetEncoreCamera temp = logicGameObject.AddComponent(typeof(GL_SetEncoreCamera)) as GL_SetEncoreCamera;
				logic = temp;
				temp.durationfly_1 = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/fly1duration").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.durationfly_2 = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/fly2duration").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.durationfly_3 = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/fly3duration").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				// outputtime0, outputtime1 and outputtime2 fill output_time0, output_time1 and
				// output_time2 one to one.
				temp.output_time0 = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/outputtime0").InnerText.ToString(CultureInfo.InvariantCulture);
				temp.output_time1 = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/outputtime1").InnerText.ToString(CultureInfo.InvariantCulture);
				temp.output_time2 = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/outputtime2").InnerText.ToString(CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
				
			}
			else if(type == "setdamagedrer")
			{
				
				// An integer damage value and a float delay.
				GL_SetDamagedRERCell temp = logicGameObject.AddComponent(typeof(GL_SetDamagedRERCell)) as GL_SetDamagedRERCell;
				logic = temp;
				temp.damageCellPoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/celldamagepoint").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.damageDelay = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/celldamagedelay").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setvirus")
			{
				
				// Virus spawning: two integers, three floats and one more integer, all required.
				GL_SetVirus temp = logicGameObject.AddComponent(typeof(GL_SetVirus)) as GL_SetVirus;
				logic = temp;
				temp.wayNumber = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/waynum").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.quantity = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/quantity").InnerText.ToString(), CultureInfo.InvariantCulture);
				// The min and max appear delays are parsed on their own; nothing here checks that
				// min is not greater than max.
				temp.minDelayAppear = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/mindelayappear").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.maxDelayAppear = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/maxdelayappear").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.pathDuration = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/pathduration").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.lifePoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/lifepoints").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "playalarm")
			{
				
				// Takes no parameters beyond the shared fields.
				GL_PlayAlarmSound temp = logicGameObject.AddComponent(typeof(GL_PlayAlarmSound)) as GL_PlayAlarmSound;
				logic = temp;
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "playactivevisor")
			{
				
				GL_PlayActiveVisor temp = logicGameObject.AddComponent(typeof(GL_PlayActiveVisor)) as GL_PlayActiveVisor;
				logic = temp;
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "questeliminatevirus")
			{
				
				// Takes no parameters beyond the shared fields.
				GL_Quest_EliminateVirus temp = logicGameObject.AddComponent(typeof(GL_Quest_EliminateVirus)) as GL_Quest_EliminateVirus;
				logic = temp;
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setarrowglucosas")
			{
				
				// One required boolean read from onearrow.
				GL_SetArrowToGlucosas temp = logicGameObject.AddComponent(typeof(GL_SetArrowToGlucosas)) as GL_SetArrowToGlucosas;
				logic = temp;
				temp.oneArrow = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/onearrow").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			
			else if(type == "setdamagedrel")
			{
				
				// Like setdamagedrer, plus an integer id read first.
				GL_SetDamagedRELCell temp = logicGameObject.AddComponent(typeof(GL_SetDamagedRELCell)) as GL_SetDamagedRELCell;
				logic = temp;
				temp.damagedId = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/id").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.damageCellPoints = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/celldamagepoint").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.damageDelay = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/celldamagedelay").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setextraslisosomas")
			{
				
				// Reads the agrolisosoma element, as setagrolisosoma does, but into the
				// agroLisosomas field.
				GL_SetExtraLisosomas temp = logicGameObject.AddComponent(typeof(GL_SetExtraLisosomas)) as GL_SetExtraLisosomas;
				logic = temp;
				temp.agroLisosomas = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/agrolisosoma").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "setalcohol")
			{
				
				// Its self-destruct inputs come from destroylayer elements, not selfdestruct ones.
				GL_SetAlcohol temp = logicGameObject.AddComponent(typeof(GL_SetAlcohol)) as GL_SetAlcohol;
				logic = temp;
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				// Counts direct destroylayer children; none gives an empty input_selfDestruct
				// array.
				int layers = param.SelectNodes("destroylayer").Count;
				temp.input_selfDestruct = new string[layers];
				for(int j = 0; j < layers; j++)
				{
					XmlNode layer = param.SelectSingleNode("destroylayer["+(j+1)+"]");
					if(layer != null)
					{
						temp.input_selfDestruct[j] = layer.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				// HandlerEvent is added before HandlerEvent_selfDestruct.
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				
			}
			
			else if(type == "controlmusic")
			{
				
				// An integer track number and a control string, both required.
				GL_SoundTrackControl temp = logicGameObject.AddComponent(typeof(GL_SoundTrackControl)) as GL_SoundTrackControl;
				logic = temp;
				temp.trackNumber = Convert.ToInt32(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/track").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.control = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/control").InnerText.ToString(CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "destroyallatp")
			{
				
				// Takes no parameters beyond the shared fields.
				GL_DestroyAllATP temp = logicGameObject.AddComponent(typeof(GL_DestroyAllATP)) as GL_DestroyAllATP;
				logic = temp;
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "shownamecc")
			{
				
				// One required boolean read from showname.
				GL_ShowCCName temp = logicGameObject.AddComponent(typeof(GL_ShowCCName)) as GL_ShowCCName;
				logic = temp;
				temp.showName = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/showname").InnerText.ToString(), CultureInfo.InvariantCulture);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "showmouseclickhelper")
			{
				
				// A string naming the button, three floats and a self-destruct list.
				GL_ShowMouseClickHelper temp = logicGameObject.AddComponent(typeof(GL_ShowMouseClickHelper)) as GL_ShowMouseClickHelper;
				logic = temp;
				temp.mouseBtnToShow = selbevel.SelectSingleNode("logic["+(i+1)+"]/param/btntoshow").InnerText.ToString(CultureInfo.InvariantCulture);
				temp.xOffSet = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/xoffset").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.yOffSet = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/yoffset").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.aspect = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/aspect").InnerText.ToString(), CultureInfo.InvariantCulture);

				// The self-destruct list is read the same way as in showmessage: one array slot
				// per direct selfdestruct child.
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				int selfdestructs = param.SelectNodes("selfdestruct").Count;
				temp.input_selfDestruct = new string[selfdestructs];
				for(int j = 0; j < selfdestructs; j++)
				{
					XmlNode selfDestructNode = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if(selfDestructNode != null)
					{
						temp.input_selfDestruct[j] = selfDestructNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				
			}
			else if(type == "shownbselecthelper")
			{
				
				// Two float offsets and a self-destruct list, then HandlerEvent before
				// HandlerEvent_selfDestruct.
				GL_ShowNBSelect temp = logicGameObject.AddComponent(typeof(GL_ShowNBSelect)) as GL_ShowNBSelect;
				logic = temp;
				temp.xOffSet = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/xoffset").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.yOffSet = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/yoffset").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				int selfdestructs = param.SelectNodes("selfdestruct").Count;
				temp.input_selfDestruct = new string[selfdestructs];
				for(int j = 0; j < selfdestructs; j++)
				{
					XmlNode selfDestructNode = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if(selfDestructNode != null)
					{
						temp.input_selfDestruct[j] = selfDestructNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				
			}
			else if(type == "shownbmovehelper")
			{
				
				// Same shape as shownbselecthelper: two offsets, a self-destruct list and the same
				// two handlers.
				GL_ShowNBMove temp = logicGameObject.AddComponent(typeof(GL_ShowNBMove)) as GL_ShowNBMove;
				logic = temp;
				temp.xOffSet = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/xoffset").InnerText.ToString(), CultureInfo.InvariantCulture);
				temp.yOffSet = (float)Convert.ToDouble(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/yoffset").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				param = selbevel.SelectSingleNode("logic["+(i+1)+"]/param");
				int selfdestructs = param.SelectNodes("selfdestruct").Count;
				temp.input_selfDestruct = new string[selfdestructs];
				for(int j = 0; j < selfdestructs; j++)
				{
					XmlNode selfDestructNode = param.SelectSingleNode("selfdestruct["+(j+1)+"]");
					if(selfDestructNode != null)
					{
						temp.input_selfDestruct[j] = selfDestructNode.InnerText.ToString(CultureInfo.InvariantCulture);
					}
					
				}
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent_selfDestruct);
				
			}
			else if(type == "toggleirrelevantdata")
			{
				
				// One required boolean read from the show element.
				GL_ToggleIrrelevantPanels temp = logicGameObject.AddComponent(typeof(GL_ToggleIrrelevantPanels)) as GL_ToggleIrrelevantPanels;
				logic = temp;
				temp.bShow = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/show").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}
			else if(type == "showmonitor")
			{
				
				// One required boolean read from the show element.
				GL_ShowMonitor temp = logicGameObject.AddComponent(typeof(GL_ShowMonitor)) as GL_ShowMonitor;
				logic = temp;
				temp.bShow = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/param/show").InnerText.ToString(), CultureInfo.InvariantCulture);
				
				dLOGIC_GAME += new dLogicGame(temp.HandlerEvent);
				
			}


			else
			{
				// Unknown types still get a component, so the shared fields below can be set, but
				// no handler is subscribed, so the delegate never calls it.
				GL_Error temp = logicGameObject.AddComponent(typeof(GL_Error)) as GL_Error;
				logic = temp;
			}
			
			
			// Every entry, whatever its type, needs input, output and loop children directly under
			// logic, not under param; a missing one throws after the component was already added.
			logic.input = selbevel.SelectSingleNode("logic["+(i+1)+"]/input").InnerText.ToString(CultureInfo.InvariantCulture);
			logic.output = selbevel.SelectSingleNode("logic["+(i+1)+"]/output").InnerText.ToString(CultureInfo.InvariantCulture);
			// loop follows the same boolean rules as the other flags: "true" or "false" in any
			// letter case, anything else throws.
			logic.loop = Convert.ToBoolean(selbevel.SelectSingleNode("logic["+(i+1)+"]/loop").InnerText.ToString(), CultureInfo.InvariantCulture);
			
			
		}
		
	}
	
}
