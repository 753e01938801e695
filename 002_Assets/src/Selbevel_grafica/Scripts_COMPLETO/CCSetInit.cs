/*
 * Places the command center on a named placeholder and then switches on its nanobot spawner.
 * SetPosCommandCenter takes the child cc_position_N of the CommandCenterPositions object, copies
 * its position and rotation, moves this object and its children to the CommandCenter layer, sets
 * onMyPosition and enables MakeNanobot on the same object.
 */
using UnityEngine;

/*SETEOS iniciales del CommandCenter-------------------
*aqui se controla en que posicion se pone
--------------------------------------------------------*/

public class CCSetInit : MonoBehaviour {

	private GameObject commandCenterPositions;
	
	//para el cambio de posiciones por nivel-----
	private int currentLevel;
	//-------------------------------------------
	
	private GameObject positionToCommandCenter;
	
	public bool onMyPosition;
	
	public void SetPosCommandCenter (int somePosition) {
		
		commandCenterPositions = GameObject.Find("CommandCenterPositions");
		
		positionToCommandCenter = commandCenterPositions.transform.FindChild("cc_position_"+ somePosition).gameObject;
		
		gameObject.transform.position = positionToCommandCenter.transform.position;
		
		gameObject.transform.rotation = positionToCommandCenter.transform.rotation;
		
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("CommandCenter"), gameObject);
		
		onMyPosition = true;
		
		initOtherScripts();
	}
		
	void initOtherScripts () {
		
		MakeNanobot makeNanobot = gameObject.GetComponent(typeof(MakeNanobot)) as MakeNanobot;
		makeNanobot.enabled = true;
	}
}
