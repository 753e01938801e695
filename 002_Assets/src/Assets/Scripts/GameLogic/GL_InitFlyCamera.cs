/*
 * Plays a timed flythrough and then eases the camera down toward a point above the command center
 * when its input event arrives. FlyCamera enables the FlythoughController for timeToFly seconds.
 * ChangeCamera then builds a temporary pivot and hands Waypoint1 to SelbevelCameraSmooth.
 * ZoomInCamera moves that waypoint over one second, disables the smooth camera, sets
 * SelbevelCamera's radius and forwards output.
 */
using UnityEngine;
using System.Collections;

public class GL_InitFlyCamera : GameLogic {

	public float timeToFly;

	private LogicLevel logicLevel;

	void Start () 
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


	public void HandlerEvent(string eventInput) 
	{
		if(eventInput == input && !active_gl)
		{
			StartCoroutine(FlyCamera());
			
			active_gl = true;
		}
	}

	
	IEnumerator FlyCamera()
	{
		FlythoughController flythoughController = GameObject.Find("FlythroughController").GetComponent(typeof(FlythoughController)) as FlythoughController;
		// The controller's SecondsForFullLoop gets the same timeToFly value that the coroutine
		// waits before disabling it.
		flythoughController.SecondsForFullLoop = timeToFly;
		flythoughController.enabled = true;
		yield return new WaitForSeconds(timeToFly);
		flythoughController.enabled = false;

		ChangeCamera();
	}

	void ChangeCamera()
	{
		//SelbevelCamera.
		GameObject selbevelZoomOutTargetTemp = new GameObject();
		selbevelZoomOutTargetTemp.name = "SelbevelPivot_Temporal";
		selbevelZoomOutTargetTemp.transform.parent =  GameObject.Find("Selbevel Camera System").transform;
		GameObject initVectorZoomInGO = GameObject.Find("Waypoint1");
		SelbevelCameraSmooth selbevelCameraSmooth = Camera.mainCamera.GetComponent(typeof(SelbevelCameraSmooth)) as SelbevelCameraSmooth;

		//Calculamos la posición para calcular la posicion de la Kokoricamera por debajo del waypoint de la cámara de vuelo
		Vector3 commandCenterPosInMap = GameObject.Find("CommandCenter").transform.position;

		//Calculamos vector normalizado
		Vector3 vectorNormalizado = (commandCenterPosInMap - Vector3.zero).normalized;


		// The target lies 30 units further out from the origin along the command center's
		// direction; a command center at (0,0,100) gives a target at (0,0,130). A command center
		// at the origin normalizes to a zero vector, which leaves the target at the origin.
		selbevelZoomOutTargetTemp.transform.position = commandCenterPosInMap + vectorNormalizado * 30f;

		selbevelCameraSmooth.bezzierSystemFly = initVectorZoomInGO;
				
		StartCoroutine(ZoomInCamera(initVectorZoomInGO.transform.position, selbevelZoomOutTargetTemp.transform.position, initVectorZoomInGO, selbevelCameraSmooth));
	}


	IEnumerator ZoomInCamera(Vector3 init, Vector3 final, GameObject goToMove, SelbevelCameraSmooth selbevelCameraSmooth)
	{
		float time = 1;
		float originalTime = time;
		
		// time runs from 1 down to 0, so the waypoint moves from init to final in about one
		// second. Each frame, distance and height are lerped from 0 toward their current value,
		// which multiplies them by time. They therefore shrink faster than linearly and reach 0
		// when time does, because Lerp clamps a negative t to 0.
		while(time > 0)
		{
			time -= Time.deltaTime;
			goToMove.transform.position = Vector3.Lerp(final, init, time/originalTime);
			selbevelCameraSmooth.distance = Mathf.Lerp(0, selbevelCameraSmooth.distance, time/originalTime);
			selbevelCameraSmooth.height = Mathf.Lerp(0, selbevelCameraSmooth.height, time/originalTime);
			yield return 0;
		}

		selbevelCameraSmooth.enabled = false;

		SelbevelCamera selbevelCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		selbevelCamera.radioInit = Vector3.Distance(Camera.mainCamera.transform.position, Vector3.zero); //Calculamos el radio de la nueva cámara.

		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}

		if(loop)
			active_gl = false;
	}
}
