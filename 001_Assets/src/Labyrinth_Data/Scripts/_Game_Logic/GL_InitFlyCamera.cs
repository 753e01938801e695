/*
 * Runs a camera sequence when its trigger event arrives. A flythrough plays for timeToFly seconds.
 * Then Waypoint1 slides to a point past the CommandCenter while the smooth camera closes in. The
 * smooth camera is then disabled, SelbevelCamera's radioInit is set, and the output event goes to
 * LogicLevel. active_gl blocks new runs until the sequence ends, and it is cleared then only when
 * loop is set.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 618

public class GL_InitFlyCamera : GameLogic {
	
	public float timeToFly;
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Starts only for a matching event while no run is in progress; once active_gl is set, later
	/// matches are ignored.
	/// </summary>
	public void HandlerEvent (string eventInput){
		if(eventInput == input && active_gl == false){
			StartCoroutine(FlyCamera());
			active_gl = true;
		}
	}
	
	IEnumerator FlyCamera(){
		FlythoughController flythroughController = GameObject.Find("FlythroughController").GetComponent(typeof(FlythoughController)) as FlythoughController;
		flythroughController.SecondsForFullLoop = timeToFly;
		flythroughController.enabled = true;
		// Waits for the same time given to the flythrough as its loop length, then turns it off.
		yield return new WaitForSeconds(timeToFly);
		flythroughController.enabled = false;
		ChangeCamera();
	}
	
	void ChangeCamera(){
		GameObject SelbevelPivot_temporal = new GameObject();
		SelbevelPivot_temporal.name = "SelbevelPivot_Temporal";
		SelbevelPivot_temporal.transform.parent = GameObject.Find ("Selbevel Camera System").transform;
		
		GameObject WaypointFinal = GameObject.Find ("Waypoint1");		
		SelbevelCameraSmooth selbevelCameraSmooth = Camera.mainCamera.GetComponent(typeof(SelbevelCameraSmooth)) as SelbevelCameraSmooth;
		
		Vector3 CCPOsition = GameObject.Find("CommandCenter").transform.position;
		Vector3 directionCC = (CCPOsition - Vector3.zero).normalized; //os centrem al 0,0,0
		// The pivot sits 30 units past the CommandCenter on the line from the origin, so a
		// CommandCenter at (0,0,100) gives (0,0,130).
		SelbevelPivot_temporal.transform.position = CCPOsition + directionCC * 30;

		selbevelCameraSmooth.bezzierSystemFly = WaypointFinal;
		StartCoroutine(ZoomInCamera(WaypointFinal.transform.position, SelbevelPivot_temporal.transform.position, WaypointFinal, selbevelCameraSmooth));
	}
	
	IEnumerator ZoomInCamera(Vector3 init , Vector3 final, GameObject goToMove, SelbevelCameraSmooth selbevelCameraSmooth){
		float t = 1.0f;
		while (t > 0.0f){
			
			// t counts down from 1 over about one second; Lerp clamps t, so on the last frame,
			// when t drops below zero, the waypoint lands exactly on the pivot and both camera
			// values reach 0.
			t -= Time.deltaTime;
			goToMove.transform.position = Vector3.Lerp(final, init, t / 1.0f);
			// Lerp(0, x, t) equals x*t, so distance and height are rescaled from their current
			// values each frame and shrink toward zero.
			selbevelCameraSmooth.distance = Mathf.Lerp(0,selbevelCameraSmooth.distance,t/1.0f);
			selbevelCameraSmooth.height = Mathf.Lerp(0,selbevelCameraSmooth.height,t/1.0f);
						
			yield return 0;
		}
		
		selbevelCameraSmooth.enabled = false;
		
		SelbevelCamera selbevelCamera = Camera.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
		// radioInit takes the camera's final distance from the origin.
		selbevelCamera.radioInit = Vector3.Distance(Camera.mainCamera.transform.position, Vector3.zero);
		
		if(output != "" || output != " " || output != "  "){
			logicLevel.dLOGIC_GAME(output);
		}
		
		if(loop == true){
			active_gl = false;
		}
		
    }
	
}
