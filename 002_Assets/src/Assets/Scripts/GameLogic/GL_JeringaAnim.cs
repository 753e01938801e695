/*
 * Flies the jeringaGO object in toward the origin along the command center's direction, plays its
 * idle animation, then flies it back out and destroys it before forwarding output. AnimJeringa
 * computes the start point, end point and facing. MoveJeringa runs the two timed moves with a
 * one-second pause between them.
 */
using UnityEngine;
using System.Collections;

public class GL_JeringaAnim : GameLogic {

	public float timeIn;
	public float timeOut;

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
			AnimJeringa();

			active_gl = true;
		}
	}



	private void AnimJeringa()
	{
		GameObject jeringaGO = GameObject.Find("jeringaGO");

		// If no jeringaGO exists, the event still marks the instance active, but nothing moves and
		// no output is sent.
		if(jeringaGO == null)
		{
			return;
		}
		
		Vector3 commandCenterPosInMap = GameObject.Find("CommandCenter").transform.position;
		Vector3 vectorNormalized = (commandCenterPosInMap - Vector3.zero).normalized;

		//initPosition
		Vector3 initPos = (Vector3.zero + vectorNormalized).normalized;
		// The start point is 500 units from the origin and the end point 125 units, both along the
		// command center's direction, with the object facing the origin; a command center on the
		// +x axis gives a move from (500,0,0) to (125,0,0).
		initPos *=500f;
		
		//initrotation
		Quaternion initRotation = Quaternion.LookRotation(Vector3.zero - initPos);
		
		//Ponemos jeringaGO con las propiedades calculadas
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Default"), jeringaGO);
		jeringaGO.transform.position = initPos;
		jeringaGO.transform.rotation = initRotation;

		Vector3 finalPos = (Vector3.zero + vectorNormalized).normalized;
		finalPos *= 125f;

		StartCoroutine(MoveJeringa(jeringaGO.transform.position, finalPos, jeringaGO));
	}
	
	IEnumerator MoveJeringa(Vector3 init, Vector3 final, GameObject jeringa)
	{
		float localtime = timeIn;
		float originalTime = localtime;

		while(localtime > 0)
		{
			localtime -= Time.deltaTime;
			jeringa.transform.position = Vector3.Lerp(final, init, localtime/originalTime);
			
			yield return 0;
		}

		jeringa.animation.Play("idle");

		yield return new WaitForSeconds(1);

		// The way out lerps from final back to init over timeOut seconds.
		localtime = timeOut;
		originalTime = localtime;
		
		while(localtime > 0)
		{
			localtime -= Time.deltaTime;
			jeringa.transform.position = Vector3.Lerp(init, final, localtime/originalTime);
			
			yield return 0;
		}
		
		//Borramos la jeringa
		Destroy(jeringa);

		//OUTPUT
		if(output != string.Empty && output != " " && output != "  "  )
		{
			logicLevel.dLOGIC_GAME(output);	
		}
		
		if(loop)
			active_gl = false;
	}
}
