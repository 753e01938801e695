/*
 * Shows this layer only under visor 3 and sets its molecular material's _Cutoff to one minus the
 * public healthPercentRestored, read on the Update after updateData is set; e.g. 0.3 restored
 * gives a cutoff of 0.7.
 */
using UnityEngine;

public class OrganelleLayer_rib : MonoBehaviour {

	public float healthPercentRestored;
	public bool updateData;
	private VisorControl visorControl;
	private VisorSwitchMaterial visorSwitchMaterial;



	// Use this for initialization
	void Start () {
		visorControl = GameObject.Find ("VisorControlGO").GetComponent (typeof(VisorControl)) as VisorControl;
		visorSwitchMaterial = gameObject.GetComponent (typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		if (updateData) {
			UpdateData();
			updateData = false;
		}
	}
	
	void UpdateData(){

		MaterialEffect ();
	}

	void MaterialEffect(){
		if (visorControl.visorSelected != 3) {
			gameObject.renderer.enabled = false;
		} else {
			gameObject.renderer.enabled = true;
		}

		visorSwitchMaterial.molecular.SetFloat ("_Cutoff", 1 - healthPercentRestored );
	}
}
