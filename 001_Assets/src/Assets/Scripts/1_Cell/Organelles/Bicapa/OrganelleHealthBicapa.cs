/*
 * Counts the lipid and protein molecules put back into a bilayer organelle and feeds the repair
 * fractions to its four layer components. A visor change, or anything setting updateData, makes
 * the next Update clamp the counts, push fractions to the layers and flag them to redraw; the
 * first frame does this because updateData starts true. Completing a material adds health points,
 * and matching both slot counts sets restored for OrganelleRelated_bi.
 */
using UnityEngine;

public class OrganelleHealthBicapa : MonoBehaviour {

	public bool restored;

	public int materia_lip_Restored;		//Number of lipide molecules restored in the organelle
	public int materia_pro_Restored;	//Number of proteine molecules restored in the organelle


	public int materia_lip_H_slots = 1;	//Number of lipide molecules necessary to restore the organelle
	public int materia_pro_H_slots = 1;	//Number of proteine molecules necessary to restore the organelle


	/// <summary>
	/// Other code that raises the restored counts must set this for the counts to be clamped and
	/// shown on the layers.
	/// </summary>
	public bool updateData = true;	

	private int pointsRestored = 500;
	private int partialpointsRestored = 200;
	private bool lipPointsAwarded;
	private bool proPointsAwarded;
	private GameObject capa_Normal;
	private GameObject capa_Energy;
	private GameObject capa_lip;
	private GameObject capa_pro;
	private OrganelleLayer_normal_bi organelleLayerNormal;
	private OrganelleLayer_energy_bi organelleLayerEnergy;
	private OrganelleLayer_lip organelleLayer_lip;
	private OrganelleLayer_pro organelleLayer_pro;
	
	private VisorControl visorControl;
	private int currentVisor;

	private HealthProperties healthProperties;

	// Use this for initialization
	void Start () {

		capa_Normal = gameObject.transform.FindChild ("capa_normal").gameObject;
		capa_Energy = gameObject.transform.FindChild ("capa_energy").gameObject;
		capa_lip = gameObject.transform.FindChild ("capa_lip").gameObject;
		capa_pro = gameObject.transform.FindChild ("capa_pro").gameObject;
		organelleLayerNormal = capa_Normal.GetComponent (typeof(OrganelleLayer_normal_bi))as OrganelleLayer_normal_bi;
		organelleLayerEnergy = capa_Energy.GetComponent (typeof(OrganelleLayer_energy_bi))as OrganelleLayer_energy_bi;
		organelleLayer_lip = capa_lip.GetComponent (typeof(OrganelleLayer_lip))as OrganelleLayer_lip;
		organelleLayer_pro = capa_pro.GetComponent (typeof(OrganelleLayer_pro))as OrganelleLayer_pro;

		visorControl = GameObject.Find ("VisorControlGO").GetComponent (typeof(VisorControl))as VisorControl;
		healthProperties = GameObject.Find ("HealthGO").GetComponent (typeof(HealthProperties))as HealthProperties;
	}
	
	// Update is called once per frame
	void Update () {
		
		CheckVisorUpdated ();
		if (updateData) {
			FixReparationData ();
			UpdateData();
			updateData = false;
		}
		CheckIfRestored ();
	}

	void UpdateData(){

		// Fraction restored per material, e.g. 1 of 2 lipid slots gives 0.5; the float casts keep
		// integer division from truncating it to 0.
		if (materia_lip_Restored < materia_lip_H_slots) {
			organelleLayerNormal.health_lip_PercentRestored = (float)materia_lip_Restored / (float)materia_lip_H_slots;
			organelleLayerEnergy.health_lip_PercentRestored = (float)materia_lip_Restored / (float)materia_lip_H_slots;
			organelleLayer_lip.healthPercentRestored = (float)materia_lip_Restored / (float)materia_lip_H_slots;
		} else if (materia_lip_Restored >= materia_lip_H_slots) {
			organelleLayerNormal.health_lip_PercentRestored = 1;
			organelleLayerEnergy.health_lip_PercentRestored = 1;
			organelleLayer_lip.healthPercentRestored = 1;
			// The flag limits the 200-point partial award to once per material, even though this
			// branch runs on every later refresh.
			if (!lipPointsAwarded) {
				healthProperties.healthCurrentPoints += partialpointsRestored;
				lipPointsAwarded = true;
			}
		}

		if (materia_pro_Restored < materia_pro_H_slots) {
			organelleLayerNormal.health_pro_PercentRestored = (float)materia_pro_Restored / (float)materia_pro_H_slots;
			organelleLayerEnergy.health_pro_PercentRestored = (float)materia_pro_Restored / (float)materia_pro_H_slots;
			organelleLayer_pro.healthPercentRestored = (float)materia_pro_Restored / (float)materia_pro_H_slots;
		} else if (materia_pro_Restored >= materia_pro_H_slots) {
			organelleLayerNormal.health_pro_PercentRestored = 1;
			organelleLayerEnergy.health_pro_PercentRestored = 1;
			organelleLayer_pro.healthPercentRestored = 1;
			if (!proPointsAwarded) {
				healthProperties.healthCurrentPoints += partialpointsRestored;
				proPointsAwarded = true;
			}
		}

		
		
		// Flagged rather than called, so each layer recomputes on its own next Update.
		organelleLayerNormal.updateData = true;
		organelleLayerEnergy.updateData = true;
		organelleLayer_lip.updateData = true;
		organelleLayer_pro.updateData = true;
		
	}

	/// <summary>
	/// Clamping before UpdateData keeps counts above the slot count from failing the equality test
	/// in CheckIfRestored; e.g. 3 lipids against 1 slot become 1.
	/// </summary>
	void FixReparationData(){
		if (materia_lip_Restored > materia_lip_H_slots) {
			materia_lip_Restored = materia_lip_H_slots;
		}
		
		if (materia_pro_Restored > materia_pro_H_slots) {
			materia_pro_Restored = materia_pro_H_slots;
		}

	}

	void CheckVisorUpdated(){
		// Refreshing on a visor change lets each layer switch its renderer on or off for the newly
		// chosen visor.
		if (visorControl.visorSelected != currentVisor) {
			currentVisor = visorControl.visorSelected;
			updateData = true;
		}
	}

	void CheckIfRestored(){
		// Equality is tested, so this relies on FixReparationData having clamped the counts;
		// restored is the value OrganelleRelated_bi polls.
		if (materia_lip_Restored == materia_lip_H_slots && materia_pro_Restored == materia_pro_H_slots) {
			healthProperties.healthCurrentPoints += pointsRestored;
			restored = true;
		}
	}
}
