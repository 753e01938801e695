/*
 * Holds a level's readiness flags, which other components set, and waits through them in a fixed
 * order in Update before marking the level playable. On weak hardware it also adds low-quality
 * materials, and it can print the air-node graph.
 */
using UnityEngine;
using System.Collections;

public class MasterLevel : MonoBehaviour 
{
		public AirNode[] allAirNodesArr;
		
		public bool allAirNodesOk = false;
		public bool securityVertexOk = false;
		public bool isLevelOk = false;
		
		public ArrayList allAirNodes = new ArrayList();
		public ArrayList bestAirPaths = new ArrayList();
		
		public ArrayList airDijkstrasCalculated = new ArrayList();
		private bool convertionDone = false;
		
		public bool bestAirPathsOk = false;
		
		private bool needShowBestPaths = false;
		
		private SetTagComponent setTagComponent;
		
		public SecurityVertex securityVertex;
		
		private GameObject cell;
		private bool canSetLowMaterials = false;
		public bool setLowMaterials = false;
		
		public bool deactivateShadows = false;
		public bool visorControlDone = false;
		
		private int currentLevel;

		void Start ()
		{
				Time.timeScale = 1;
				
				cell = GameObject.Find("Cell");
				GameObjectsUtils.CastAndReceiveShadowsIncludeChildrens(cell, false, false);
				
				setTagComponent = GameObject.Find("TagSystem").GetComponent(typeof(SetTagComponent)) as SetTagComponent ;
				securityVertex = GameObject.Find("NodeMeshs").GetComponent(typeof(SecurityVertex)) as SecurityVertex;
				
				// Shader levels under 20 put the whole game into LOW_MODE and make readiness also
				// wait for setLowMaterials.
				if(SystemInfo.graphicsShaderLevel < 20)
				{
					MasterGame.LOW_MODE = true;
					canSetLowMaterials = true;
				}
				
				if(canSetLowMaterials)
				gameObject.AddComponent(typeof(SetLowMaterials));
				
				gameObject.AddComponent(typeof(DeactivateShadows));
				
				currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		}

		void Update ()
		{					
				// Each check returns until its flag is set, so the steps complete in order across
				// frames: air nodes, tags, enabling securityVertex and waiting for it, then the
				// one-time array conversion, which takes a frame of its own. Low materials follow
				// when needed, then shadows and the visor. Once isLevelOk is true, this block is
				// skipped.
				if(!isLevelOk)
				{
						if(!allAirNodesOk) return;
						if(!setTagComponent.tagsAdded) return;
						
						if(!securityVertex.enabled) securityVertex.enabled = true;
						if(!securityVertexOk) return;
						
						if(!convertionDone)
						{
								AllAirNodesConvertion();
								return;
						}
						
						if(canSetLowMaterials && !setLowMaterials) return;
						
						if(!deactivateShadows) return;
						if(!visorControlDone) return;
						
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
		
		private void ShowBestAirPaths()
		{
				string strPaths = "";
				
				foreach(BestAirPath bestAirPath in bestAirPaths)
				{
						for(int i = 0 ; i < bestAirPath.pathIds.Length ; i++)
						{
								strPaths += bestAirPath.pathIds[i] + " ; ";
						}
						
						// A path holding only -1 is not printed.
						if(strPaths != "-1 ; ")
						print(strPaths);
						
						strPaths = "";
				}
		}
		
		private void ShowAllAirNodes()
		{
				foreach(AirNode airNode in allAirNodes)
				{
						// Only nodes with a dynamic connection are printed, each followed by all
						// its connections.
						if(airNode.haveDinamicConn)
						{
								print("id : " + airNode.id);
								print("capa : " + airNode.capa);
								print("position : " + airNode.position);
								print("DinamicConn : " + airNode.haveDinamicConn);
								
								foreach(AirNodeConn conn in airNode.connects)
								{
										string str = "";
										str = "idAirConn : " + conn.idConn + " ; " + "AirPos : " + conn.position + " ; " + "AirDistance : " + conn.distance + " ; " + "AirDinamicConn : " + conn.dinamicConn;
										
										print(str);
								}
						}
				}
		}
		
		private void AllAirNodesConvertion()
		{
				// ToArray with a type throws if any entry of allAirNodes is not an AirNode.
				allAirNodesArr = allAirNodes.ToArray(typeof(AirNode)) as AirNode[];
				convertionDone = true;
		}
}
