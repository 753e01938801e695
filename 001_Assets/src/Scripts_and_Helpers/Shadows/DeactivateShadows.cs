/*
 * On start, looks up seven named root objects and, for each one found, turns off shadow casting
 * and receiving on its renderer and every descendant's. It then sets deactivateShadows on the
 * MasterLevel component of MasterLevelGO, which must exist in the scene.
 */
using UnityEngine;

public class DeactivateShadows : MonoBehaviour {
	
	GameObject currentGO;
	MasterLevel masterLevel;

	// Use this for initialization
	void Start () {
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		
		currentGO = GameObject.Find("Cell");
 		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
 		currentGO = GameObject.Find("CellMembranas");
		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
		currentGO = GameObject.Find("CellMicrotubulos");
		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
		currentGO = GameObject.Find("CellTransportadoresAnex");
		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
		currentGO = GameObject.Find("CellVesiculas");
		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
		currentGO = GameObject.Find("CommandCenter");
		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
		currentGO = GameObject.Find("Precache");
		if(currentGO){
			DeactivateShadowsF(currentGO);
		}
		
		masterLevel.deactivateShadows = true;
	}
	
	/// <summary>
	/// Depth-first recursion that visits children from the last index to the first. An object
	/// without a renderer is skipped, but its children are still processed. Recursion depth equals
	/// the hierarchy depth.
	/// </summary>
	void DeactivateShadowsF(GameObject myGameObject) {
		
		int cuantosChildrens = 0;
		cuantosChildrens = myGameObject.transform.childCount;

		if (myGameObject.renderer){
			myGameObject.renderer.castShadows = false;
			myGameObject.renderer.receiveShadows = false;
		}
		while (cuantosChildrens > 0){	
			cuantosChildrens--;
			DeactivateShadowsF(myGameObject.transform.GetChild(cuantosChildrens).gameObject);
		}	
		
	}
}
