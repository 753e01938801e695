/*
 * Tracks how far this organelle has been repaired in three materials (hdc, lip, pro) and passes
 * the progress to its five layer children. Other code writes the restored counts. When updateData
 * is set or the selected visor changes, Update clamps the counts, turns each into a fraction of
 * its slot count, hands the fractions to the normal, energy and per-material layers, and flags
 * them to refresh. HealthProperties gains 200 points the first time each material fills, and 500
 * once when all three are full, at which point restored is set.
 */
using UnityEngine;

public class OrganelleHealthTricapa : MonoBehaviour {
	
	//POR ESTADO DE CAPA
	public int materia_hdc_H_slots = 1;
	public int materia_lip_H_slots = 1;
	public int materia_pro_H_slots = 1;
	
	
	//RECUPERADO
	public int materia_hdc_Restored;
	public int materia_lip_Restored;
	public int materia_pro_Restored;
	/// <summary>
	/// Set only once; it guards the 500-point award and is read by OrganelleRelated_tri.
	/// </summary>
	public bool restored = false;
	
	private int pointsRestored = 500;
	private int partialpointsRestored = 200;
	private bool hdcPartialGranted = false;
	private bool lipPartialGranted = false;
	private bool proPartialGranted = false;
	
	private GameObject capa_Normal;
	private GameObject capa_Energy;
	private GameObject capa_hdc;
	private GameObject capa_lip;
	private GameObject capa_pro;
	private OrganelleLayer_normal_tri organelleLayerNormal;
	private OrganelleLayer_energy_tri organelleLayerEnergy;
	private OrganelleLayer_hdc organelleLayer_hdc;
	private OrganelleLayer_lip organelleLayer_lip;
	private OrganelleLayer_pro organelleLayer_pro;
	private VisorControl visorControl;
	/// <summary>
	/// Starts at 0, so any nonzero visor that is already selected triggers a refresh on the first
	/// check.
	/// </summary>
	private int currentVisor = 0;
	private HealthProperties healthProperties;
	/// <summary>
	/// Starts true so the layers get their first values on the first frame; other code sets it
	/// after changing the restored counts.
	/// </summary>
	public bool updateData = true;
	
	// Use this for initialization
	void Start () {
		capa_Normal = gameObject.transform.FindChild("capa_normal").gameObject;
		capa_Energy = gameObject.transform.FindChild("capa_energy").gameObject;
		capa_hdc = gameObject.transform.FindChild("capa_hdc").gameObject;
		capa_lip = gameObject.transform.FindChild("capa_lip").gameObject;
		capa_pro = gameObject.transform.FindChild("capa_pro").gameObject;
		organelleLayerNormal = capa_Normal.GetComponent(typeof(OrganelleLayer_normal_tri)) as OrganelleLayer_normal_tri;
		organelleLayerEnergy = capa_Energy.GetComponent(typeof(OrganelleLayer_energy_tri)) as OrganelleLayer_energy_tri;
		organelleLayer_hdc = capa_hdc.GetComponent(typeof(OrganelleLayer_hdc)) as OrganelleLayer_hdc;
		organelleLayer_lip = capa_lip.GetComponent(typeof(OrganelleLayer_lip)) as OrganelleLayer_lip;
		organelleLayer_pro = capa_pro.GetComponent(typeof(OrganelleLayer_pro)) as OrganelleLayer_pro;
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
	}
	
	// Update is called once per frame
	void Update () {
		CheckVisorUpdated();
		if(updateData){
			// Clamping must come first: it keeps every fraction at 1 or below and lets the
			// equality test in CheckIfRestored pass when a count overshoots.
			FixReparationData();
			UpdateData();
			updateData = false;
		}
		CheckIfRestored();
	}
	
	
	private void UpdateData(){
		
		// Fraction for the layers, e.g. 1 of 3 slots gives 0.333. With 0 slots and 0 restored this
		// test fails and the else branch sets 1, so the division never sees a zero.
		if(materia_hdc_Restored < materia_hdc_H_slots){			
			organelleLayerNormal.health_hdc_PercentRestored = (float)materia_hdc_Restored / (float)materia_hdc_H_slots;
			organelleLayerEnergy.health_hdc_PercentRestored = (float)materia_hdc_Restored / (float)materia_hdc_H_slots;
			organelleLayer_hdc.healthPercentRestored = (float)materia_hdc_Restored / (float)materia_hdc_H_slots;
		}else if(materia_hdc_Restored >= materia_hdc_H_slots){
			organelleLayerNormal.health_hdc_PercentRestored = 1f;
			organelleLayerEnergy.health_hdc_PercentRestored = 1f;
			organelleLayer_hdc.healthPercentRestored = 1f;
			// This branch runs on every refresh, so the granted flag keeps each 200-point bonus to
			// one award.
			if(!hdcPartialGranted){
				healthProperties.healthCurrentPoints += partialpointsRestored;
				hdcPartialGranted = true;
			}
		}
		
		if(materia_lip_Restored < materia_lip_H_slots){			
			organelleLayerNormal.health_lip_PercentRestored = (float)materia_lip_Restored / (float)materia_lip_H_slots;
			organelleLayerEnergy.health_lip_PercentRestored = (float)materia_lip_Restored / (float)materia_lip_H_slots;
			organelleLayer_lip.healthPercentRestored = (float)materia_lip_Restored / (float)materia_lip_H_slots;
		}else if(materia_lip_Restored >= materia_lip_H_slots){
			organelleLayerNormal.health_lip_PercentRestored = 1f;
			organelleLayerEnergy.health_lip_PercentRestored = 1f;
			organelleLayer_lip.healthPercentRestored = 1f;
			if(!lipPartialGranted){
				healthProperties.healthCurrentPoints += partialpointsRestored;
				lipPartialGranted = true;
			}
		}
		
		if(materia_pro_Restored < materia_pro_H_slots){			
			organelleLayerNormal.health_pro_PercentRestored = (float)materia_pro_Restored / (float)materia_pro_H_slots;
			organelleLayerEnergy.health_pro_PercentRestored = (float)materia_pro_Restored / (float)materia_pro_H_slots;
			organelleLayer_pro.healthPercentRestored = (float)materia_pro_Restored / (float)materia_pro_H_slots;
		}else if(materia_pro_Restored >= materia_pro_H_slots){
			organelleLayerNormal.health_pro_PercentRestored = 1f;
			organelleLayerEnergy.health_pro_PercentRestored = 1f;
			organelleLayer_pro.healthPercentRestored = 1f;
			if(!proPartialGranted){
				healthProperties.healthCurrentPoints += partialpointsRestored;
				proPartialGranted = true;
			}
		}
		
		
		// Layers only recompute when flagged; without this they keep their old fractions.
		organelleLayerNormal.updateData = true;
		organelleLayerEnergy.updateData = true;
		organelleLayer_hdc.updateData = true;
		organelleLayer_lip.updateData = true;
		organelleLayer_pro.updateData = true;
	}
	
	
	private void FixReparationData(){
		
		if(materia_hdc_Restored > materia_hdc_H_slots){
			materia_hdc_Restored = materia_hdc_H_slots;
		}
		
		if(materia_lip_Restored > materia_lip_H_slots){
			materia_lip_Restored = materia_lip_H_slots;
		}
		
		if(materia_pro_Restored > materia_pro_H_slots){
			materia_pro_Restored = materia_pro_H_slots;
		}
		
	}
	
	
	private void CheckVisorUpdated(){
		
		// A visor switch forces a refresh because each layer turns its renderer on or off only
		// during its own refresh.
		if(visorControl.visorSelected != currentVisor){
			currentVisor = visorControl.visorSelected;
			updateData = true;
		}
		
	}
	
	
	private void CheckIfRestored(){
		
		// Uses equality, not >=, so counts above their slots pass only after a refresh has clamped
		// them.
		if(!restored && materia_hdc_Restored == materia_hdc_H_slots && materia_lip_Restored == materia_lip_H_slots && materia_pro_Restored == materia_pro_H_slots){
			healthProperties.healthCurrentPoints += pointsRestored;
			restored = true;
		}
		
		
	}

}
