/*
 * Adds nanobots when its input event fires, one frame after the event and after output has already
 * been sent. Position 0 hands the work to the AppearInitNanobots component on Nanobots. Positions
 * 1 to 4 clone a template nanobot from the scene quantity times at a marker point, then name and
 * parent each clone. Each clone can be marked damaged or given a 3D arrow, as configured. Damaged
 * clones have their NB control components disabled, get sound, particles and a flickering halo,
 * and receive NBWaitingForHelp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * This class sets nanobots
 */
public class GL_SetNanobot : GameLogic
{
	/// <summary>
	/// Values 1, 2 and 3 select nanobot family 2, 3 and 1; any other value is treated like 1.
	/// </summary>
	public int type;
	/// <summary>
	/// 0 uses the default spawner, while 1 to 4 pick the pos_nb_N marker and the initial cell
	/// location name. Other values index outside the four marker positions.
	/// </summary>
	public int position;
	public int quantity;
	public bool averiated;
	public bool arrow;
	/// <summary>
	/// Handed to NBWaitingForHelp.outputRepaired on each damaged clone.
	/// </summary>
	public string outputOnRepair;
	
	private AppearInitNanobots appearInitNanobots;
	private LogicLevel logicLevel;
	
	private void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	private void Update () 
	{
		
	}
	
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && !active_gl)
		{
			// The coroutine runs SetNanobot a frame later, so the output below goes out before any
			// nanobot exists.
			StartCoroutine(SetNanobotDelay());
			
			if(output != "" || output != " " || output != "  ")
			{ logicLevel.dLOGIC_GAME(output); }
			
			if(!loop)
			{ active_gl = true; }
		}
	}
	
	private IEnumerator SetNanobotDelay()
	{
		// Unity resumes a coroutine on the next frame when it yields any value that is not a yield
		// instruction, so the 10 is not a count.
		yield return 10;
		SetNanobot();
	}
	
	private void SetNanobot ()
	{
		appearInitNanobots = GameObject.Find("Nanobots").GetComponent(typeof(AppearInitNanobots)) as AppearInitNanobots;
		
		// On the default spawner path, only the family, quantity and arrow flag are passed on, and
		// makeNanobots is raised after them.
		if(position == 0)
		{
			//DefaultNanobots
			if(type == 1)
			{ appearInitNanobots.familyIndex = 2; }
			else if(type == 2)
			{ appearInitNanobots.familyIndex = 3; }
			else if(type == 3)
			{ appearInitNanobots.familyIndex = 1; }
			else
			{ appearInitNanobots.familyIndex = 2; }
			
			appearInitNanobots.initQuantity = quantity;
			appearInitNanobots.withArrow = arrow;
			appearInitNanobots.makeNanobots = true;
		}
		else
		{
			GameObject nanobotPattern;
			GameObject nanobotFather;
			
			//GOs to instantiate
			if(type == 1)
			{
				nanobotPattern = GameObject.Find("Nanobot_2");
				nanobotFather = GameObject.Find("Nanobots_2");
			}
			else if(type == 2)
			{
				nanobotPattern = GameObject.Find("Nanobot_3");
				nanobotFather = GameObject.Find("Nanobots_3");
			}
			else if(type == 3)
			{
				nanobotPattern = GameObject.Find("Nanobot_1");
				nanobotFather = GameObject.Find("Nanobots_1");
			}
			else
			{
				nanobotPattern = GameObject.Find("Nanobot_2");
				nanobotFather = GameObject.Find("Nanobots_2");
			}
			
			//Position to instantiate clone
			GameObject positionNanobots;
			// Markers are stored in order, so position N spawns at pos_nb_N through index N-1.
			Vector3[] positions;
			
			positionNanobots = GameObject.Find("Position_Nanobots");
			positions = new Vector3[4];
			positions[0] = positionNanobots.transform.FindChild("pos_nb_1").position;
			positions[1] = positionNanobots.transform.FindChild("pos_nb_2").position;
			positions[2] = positionNanobots.transform.FindChild("pos_nb_3").position;
			positions[3] = positionNanobots.transform.FindChild("pos_nb_4").position;
			
			//Instantiate nanobots
			for(int i = 0; i < quantity; i++)
			{
				//nanobot clone
                GameObject nanobotClone = Instantiate(nanobotPattern, positions[position-1], nanobotPattern.transform.rotation) as GameObject;
				NBProperties nanobotProperties;
				
				//name nanobot
				int child = nanobotFather.transform.childCount+1;
				nanobotClone.name = nanobotPattern.name+"(Clone)_"+child;
				nanobotClone.transform.parent = nanobotFather.transform;
				
				//tag nanobot
				nanobotClone.tag = "nanobotTag";
				
				//nanobot conditions
				nanobotProperties = nanobotClone.GetComponent(typeof(NBProperties)) as NBProperties;
				nanobotProperties.isAveriated = averiated;
				
				// Sets the cell location name that matches the marker used for the spawn point.
				if(position == 1)
				{ nanobotProperties.initCellPositionName = "nucleo"; }
				else if(position == 2)
				{ nanobotProperties.initCellPositionName = "rugoso"; }
				else if(position == 3)
				{ nanobotProperties.initCellPositionName = "golgi"; }
				else if(position == 4)
				{ nanobotProperties.initCellPositionName = "mitocondria"; }
				
				// Damaged clones get the Navigation layer inside SetAveriatedCondition, which is
				// why only undamaged ones are moved to the Nanobots layer below.
				if(averiated)
				{ SetAveriatedCondition(nanobotClone); }
				
				if(arrow)
				{ SetHelper3D(nanobotClone); }
				
				if(!averiated)
				{ 
					// now all nanobots will be in NANOBOT_LAYER layer
                    GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Nanobots"), nanobotClone);  
				}
			}
		}
	}
	
	/// <summary>
	/// Makes a clone inert by disabling its mouse, selection, location and movement components and
	/// giving it a separate tag.
	/// </summary>
	private void SetAveriatedCondition (GameObject averiatedNanobot)
	{
		NBOnMouse nanobotOnMouse;
		NBSelection nanobotSelection;
		NBUbication nanobotUbication;
		NBSmoothMove nanobotMove;
		
		nanobotOnMouse = averiatedNanobot.GetComponent(typeof(NBOnMouse)) as NBOnMouse;
		nanobotSelection = averiatedNanobot.GetComponent(typeof(NBSelection)) as NBSelection;
		nanobotUbication = averiatedNanobot.GetComponent(typeof(NBUbication)) as NBUbication;
		nanobotMove = averiatedNanobot.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		
		nanobotOnMouse.enabled = false;
		nanobotSelection.enabled = false;
		nanobotUbication.enabled = false;
		nanobotMove.enabled = false;
		
		averiatedNanobot.tag = "nanobotAveriatedTag";
		
		GameObject nanobotSND = GameObject.Find("NB_Averiated_snd");
		// The scene object NB_Averiated_snd serves as a template; the copy is parented to the
		// nanobot and starts playing at once.
		GameObject audioClone = Instantiate(nanobotSND, averiatedNanobot.transform.position, averiatedNanobot.transform.rotation) as GameObject;
		
		audioClone.transform.parent = averiatedNanobot.transform;
		audioClone.audio.Play();
		
		GameObject nanobotSmoke = Instantiate(Resources.Load("particles/smoke_prefab"), averiatedNanobot.transform.position, averiatedNanobot.transform.rotation) as GameObject;
		GameObject nanobotSpark = Instantiate(Resources.Load("particles/spark_prefab"), averiatedNanobot.transform.position, averiatedNanobot.transform.rotation) as GameObject;
		
		nanobotSmoke.transform.parent = averiatedNanobot.transform;
		nanobotSpark.transform.parent = averiatedNanobot.transform;
		
		// Smoke, spark and halo are parented to the nanobot, so they follow it and are destroyed
		// with it.
		GameObject sprite_halo = Instantiate(Resources.Load("halo_green"), averiatedNanobot.transform.position, averiatedNanobot.transform.rotation) as GameObject;
		sprite_halo.transform.parent = averiatedNanobot.transform;
		sprite_halo.name = "halo(Clone)";
		
		sprite_halo.AddComponent(typeof(NBFlickerHalo));
		GameObjectsUtils.ActiveHaloGameObjects(averiatedNanobot, true);
		
		// Runs after the effects are attached, so the whole hierarchy, effects included, moves to
		// the Navigation layer.
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Navigation"), averiatedNanobot);
		
		NBWaitingForHelp nanobotWaitingForHelp;
		nanobotWaitingForHelp = averiatedNanobot.AddComponent(typeof(NBWaitingForHelp)) as NBWaitingForHelp;
		
		if(outputOnRepair != "" || outputOnRepair != " " || outputOnRepair != "  ")
		{ nanobotWaitingForHelp.outputRepaired = outputOnRepair; }
	}
	
	/* 
     * HELPER 3D IN USE
	 */
	private void SetHelper3D (GameObject cloneNanobot)
	{
		GameObject arrow3DGO;
		GameObject arrow3DCloneGO;
		
		Arrow3DGUIH arrowScript;
		
		// The scene object GUIHArrow3D acts as a template; each call copies it onto the given
		// nanobot and enables the Arrow3DGUIH script on the copy.
		arrow3DGO = GameObject.Find("GUIHArrow3D");
        arrow3DCloneGO = Instantiate(arrow3DGO, cloneNanobot.transform.position, cloneNanobot.transform.rotation) as GameObject;
		arrow3DCloneGO.name = "GUIHArrow3D(Clone)";
		arrow3DCloneGO.tag = "arrow3DTag";
		arrow3DCloneGO.transform.parent = cloneNanobot.transform;
		arrowScript = arrow3DCloneGO.GetComponent(typeof(Arrow3DGUIH)) as Arrow3DGUIH;
		arrowScript.enabled = true;
	}
}
