/*
 * Flies the object named jeringaGO in along the line from the origin through the CommandCenter,
 * plays its idle animation, then flies it back out. It then destroys the object, sends the output
 * event and accepts the trigger again only when loop is set.
 */
using UnityEngine;
using System.Collections;

public class GL_JeringaAnim : GameLogic {
	
	public float timeIn;
	public float timeOut;
	private LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void HandlerEvent (string eventInput){
		if(eventInput == input && active_gl == false){
			AnimJeringa();
			active_gl = true;
		}
	}
	
	void AnimJeringa(){
		GameObject jeringa = GameObject.Find("jeringaGO");
		if(jeringa != null){
			
			Vector3 CCPOsition = GameObject.Find("CommandCenter").transform.position;
			Vector3 directionCC = (CCPOsition - Vector3.zero).normalized; //os centrem al 0,0,0
			
			Vector3 pointNearCC = Vector3.zero + directionCC;
			// directionCC already has unit length, so the start point is 500 units from the origin
			// toward the CommandCenter; the target below lies 125 units out on the same line.
			Vector3 positionToInitiate = pointNearCC.normalized * 500;
			
			// Points the object back toward the origin.
			Quaternion rotationTowardsCC = Quaternion.LookRotation(Vector3.zero - positionToInitiate);
			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Default"), jeringa);
			jeringa.transform.position = positionToInitiate;
			
			jeringa.transform.rotation = rotationTowardsCC;
			
			Vector3 target = (Vector3.zero + directionCC).normalized * 125;
			
			StartCoroutine(MoveJeringa(jeringa.transform.position, target, jeringa));
		}	
	}
	
	IEnumerator MoveJeringa(Vector3 init, Vector3 final, GameObject jeringa){
		float t = timeIn;
		while (t > 0.0f){
			t -= Time.deltaTime;
			// Lerp from final to init with t/timeIn falling from 1 to 0 moves the object inward
			// from the 500 point to the 125 point over timeIn seconds.
			jeringa.transform.position = Vector3.Lerp(final, init, t / timeIn);	
			yield return 0;
		}
		
		jeringa.animation.Play("idle");
		yield return new WaitForSeconds(1);
		
		t = timeOut;
		while(t > 0.0f){
			t -= Time.deltaTime;
			// The arguments are swapped here, so over timeOut seconds the object travels from 125
			// back out to 500 before it is destroyed.
			jeringa.transform.position = Vector3.Lerp(init, final, t / timeOut);	
			yield return 0;
		}
		
		Destroy(jeringa);
		
		if(output != "" || output != " " || output != "  "){
			logicLevel.dLOGIC_GAME(output);
		}
		
		if(loop == true){
			active_gl = false;
		}
    }
}
