/*
 * Energy-visor layer of a three-material organelle. When OrganelleHealthTricapa flags updateData,
 * it averages the three restoration fractions and shows its renderer only while visor 2 is
 * selected. It also sets the energy material's _Cutoff to 1 minus that average.
 */
using UnityEngine;

public class OrganelleLayer_energy_tri : MonoBehaviour {
	
	public float health_hdc_PercentRestored;
	public float health_lip_PercentRestored;
	public float health_pro_PercentRestored;
	private float healthPercentRestored;
	public bool updateData = false;
	private VisorControl visorControl;
	private VisorSwitchMaterial visorSwitchMaterial;
	
	// Use this for initialization
	void Start () {
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		if(updateData){
			UpdateData();
			updateData = false;
		}
	}
	
	private void UpdateData(){
		// E.g. fractions of 1, 0.5 and 0 average to 0.5, giving a _Cutoff of 0.5; a full restore
		// gives 0.
		healthPercentRestored = (health_hdc_PercentRestored + health_lip_PercentRestored + health_pro_PercentRestored) / 3;
		MaterialEffect();
		
	}
	
	
	private void MaterialEffect(){
		
		if(visorControl.visorSelected != 2){
			gameObject.renderer.enabled = false;
		}else{
			gameObject.renderer.enabled = true;
		}
		visorSwitchMaterial.energy.SetFloat( "_Cutoff", 1f - healthPercentRestored );
	}

}
