/*
 * Gates the start of a level. Start resets the time scale, turns off shadows on the cell, finds
 * the tag and security-vertex components and adds the material and shadow helpers. Update then
 * waits each frame until an ordered chain of readiness flags is satisfied before setting
 * isLevelOk. Along the way it copies the air-node list into an array once, and it can print
 * air-node and best-path data.
 */
using UnityEngine;
using System.Collections;

public class MasterLevel : MonoBehaviour
{
	/// <summary>
	/// List of AirNode objects; copied once into allAirNodesArr after the security vertex reports
	/// ready.
	/// </summary>
	public System.Collections.ArrayList allAirNodes = new System.Collections.ArrayList();
	public AirNode[] allAirNodesArr;
	public bool allAirNodesOk;
	
	public System.Collections.ArrayList bestAirPaths = new System.Collections.ArrayList();
	
	public System.Collections.ArrayList airDijkstrasCalculated = new System.Collections.ArrayList();
	
	public bool securityVertexOk;
	
	public bool bestAirPathsOk;
	
	public bool isLevelOk;
	
	private bool needShowBestPaths;
	private bool convertionDone;
	
	private SetTagComponent setTagComponent;
	public SecurityVertex securityVertex;
	
	private GameObject cell;
	private bool canSetLowMaterials;
	public bool setLowMaterials;
	public bool deactivateShadows;
	
	public bool visorControlDone;
	private int currentLevel;
	
	void Start ()
	{
		// The time scale persists across scene loads, so it is reset here and every level starts
		// at normal speed.
		Time.timeScale = 1;
		cell = GameObject.Find("Cell");
		GameObjectsUtils.CastAndReceiveShadowsIncludeChildrens(cell, false, false);
		setTagComponent = GameObject.Find("TagSystem").GetComponent(typeof(SetTagComponent)) as SetTagComponent;
		securityVertex = GameObject.Find("NodeMeshs").GetComponent(typeof(SecurityVertex)) as SecurityVertex;
		
		// A shader level below 20 (shader model 2.0) switches the game to low mode and adds
		// SetLowMaterials, whose setLowMaterials flag Update then waits for.
		if(SystemInfo.graphicsShaderLevel < 20)
		{
			MasterGame.LOW_MODE = true;
			canSetLowMaterials = true;
		}
		
		if(canSetLowMaterials)
		{
			gameObject.AddComponent(typeof(SetLowMaterials));	
		}
		
		gameObject.AddComponent(typeof(DeactivateShadows));	
		
		currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		
		
	}
	
	void Update ()
	{
		// The checks run in order and each unmet one returns for this frame, so later steps start
		// only after earlier ones pass; the security vertex is enabled only once the air nodes and
		// tags are ready.
		if(!isLevelOk)
		{
			if(!allAirNodesOk) 
			{
				return;
			}
			
			if(!setTagComponent.tagsAdded) 
			{
				return;
			}
			
			if(!securityVertex.enabled)
			{
				securityVertex.enabled = true;
			}
			
			if(!securityVertexOk) 
			{
				return;
			}
			
			// The conversion takes its own frame, and the next frame continues with the remaining
			// checks.
			if(!convertionDone)
			{
				AllAirNodesConvertion();
				return;
			}
			
			// The low-material flag is awaited only when SetLowMaterials was added in Start.
			if(canSetLowMaterials && !setLowMaterials)
			{
				return;
			}
			
			if(!deactivateShadows)
			{
				return;
			}
			
			if(!visorControlDone)
			{
				return;
			}
			
			isLevelOk = true;	
			print("-------------------------------- LEVEL " + currentLevel + " IS OK TO PLAY --------------------------------");
		}
		
		if(needShowBestPaths)
		{
			ShowAllAirNodes();
			ShowBestAirPaths();
			needShowBestPaths = false;
		}
	}
	
	void ShowBestAirPaths()
	{
		string allPathsIds = string.Empty;
		foreach(BestAirPath c_bestAirPath in bestAirPaths)
		{
			for(int j = 0; j < c_bestAirPath.pathIds.Length; j++)
			{
				allPathsIds += c_bestAirPath.pathIds[j] + " ; ";
			}
			
			// A path whose only id is -1 builds exactly "-1 ; " and is not printed.
			if(allPathsIds != "-1 ; ")
			{
				print(allPathsIds);
			}
			
			allPathsIds = string.Empty;
		}
	}
	
	void ShowAllAirNodes()
	{
		foreach(AirNode c_airNode in allAirNodes)
		{
			if(c_airNode.haveDinamicConn)
			{
				print("id : " + c_airNode.id);
				print("capa : " + c_airNode.capa);
				print("position : " + c_airNode.position);
				print("DinamicConn : " + c_airNode.haveDinamicConn);
				
				foreach(AirNodeConn c_airConn in c_airNode.connects)
				{
					string airConnData = string.Empty;
					airConnData = "idAirConn : " + c_airConn.idConn + " ; " + "AirPos : " + c_airConn.position + " ; " + "AirDistance : " + c_airConn.distance + " ; " + "AirDinamicConn : " + c_airConn.dinamicConn;
					print(airConnData);
				}
			}
		}
	}
	
	void AllAirNodesConvertion()
	{
		// ArrayList.ToArray with a type throws if any element is not an AirNode.
		allAirNodesArr = allAirNodes.ToArray(typeof(AirNode)) as AirNode[];
		convertionDone = true;
	}
}
