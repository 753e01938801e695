/*
 * Runs the glycolysis step on this object. Each glucose that appears under the "glucosas" child is
 * taken by a coroutine, slid for five seconds, destroyed, and turned into ATP clones that raise
 * the player's health. Update starts at most two such coroutines, counted by timesPassed. Each
 * finished coroutine bumps saveMitocondria and calls RepairMitocondria, which steps the
 * energy-view materials and, on the second call, fires "mitocondriarepaired" and disables this
 * component. While a glucose is moving, onGlicolisis is true and ControlRendering hides
 * mitocondriaRender.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class TransformGlucosaToATP : MonoBehaviour
{
	private LayerMask layerMask;
	private HealthProperties healthProperties;

	private GameObject glucosas;
	public int saveMitocondria;
	public int timesPassed;
	public Material minLvlEnergy;
	private bool mitocondriaRepaired;

	/// <summary>
	/// Caps the groups held in atpGroupsArray; with 1, every glucose's ATPs join the same group.
	/// </summary>
	private int limitATPGroups = 1;
	private ArrayList atpGroupsArray = new ArrayList();
	private int atpNumPerOneGlucosa = 10;

	private LogicLevel logicLevel;

	public GameObject mitocondriaRender;
	public GameObject mitocondriaTransRelated;
	public VisorSwitchMaterial visorSwitchMaterialMT01;
	public VisorSwitchMaterial visorSwitchMaterialMT02;

	public bool onGlicolisis;
	private bool renderMitNormal;
	private bool renderMitTrans;
	
	void Start ()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		// Mask holding only the "Navigation" layer: if that layer's index is 8, the mask is 1 << 8
		// = 256.
		layerMask = 1 << LayerMask.NameToLayer("Navigation");
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		glucosas = gameObject.transform.FindChild("glucosas").gameObject;
		if (MasterGame.LOW_MODE)
		{
			SetLowMaterial();
		}
	}

	/// <summary>
	/// In low mode, swaps minLvlEnergy for a same-named material under Resources "Low
	/// Materials/Energy_view low/"; if none loads, the assigned one stays.
	/// </summary>
	private void SetLowMaterial()
	{
		string name = minLvlEnergy.name;
		Material res = Resources.Load("Low Materials/Energy_view low/" + name) as Material;
		if (res != null)
		{
			minLvlEnergy = res;
		}
	}
	
	void Update ()
	{
		ControlRendering();

		// StartCoroutine runs MoveGlucosaToCenter up to its first yield at once, and that part
		// reparents the glucose out of "glucosas". The child count therefore drops in the same
		// frame, and one glucose starts only one coroutine.
		if (glucosas.transform.childCount > 0 && timesPassed < 2)
		{
			StartCoroutine(MoveGlucosaToCenter());
			timesPassed ++;
			logicLevel.dLOGIC_GAME ("englicolisis");
			onGlicolisis = true;
		}
	}

	IEnumerator MoveGlucosaToCenter()
	{
		ActivateDisplayInfo();
		
		GameObject glucosaPrefab = glucosas.transform.FindChild("Glucosa_GO(Clone)").gameObject;
		glucosaPrefab.transform.parent = gameObject.transform;
		
		// endPosition is the glucose's current spot; t = count / initCount falls from 1 to 0, so
		// it starts there and ends at initPosition. At count 2.5 of 5, t is 0.5 and it is halfway.
		Vector3 direction = (transform.position - glucosaPrefab.transform.position);
		Vector3 endPosition = glucosaPrefab.transform.position;
		Vector3 initPosition = GameObjectsUtils.InsideUnitCircleOnPlane(endPosition, -direction, 0, 0, layerMask);
		
		float count = 5.0f;
		var initCount = count;
		
		while (count > 0)
		{
			count -= Time.deltaTime;
			glucosaPrefab.transform.position = Vector3.Lerp(initPosition, endPosition, count / initCount);
			yield return 0;
		}
		
		yield return new WaitForSeconds(2.0f);
		
		Destroy(glucosaPrefab);

		// Only the first glucose creates the group; later ones reuse it, and the loop below needs
		// at least one group to index.
		if (atpGroupsArray.Count < limitATPGroups)
		{
			CreateATPGroup(endPosition, direction);
		}
		
		for (int i = 0; i < atpNumPerOneGlucosa; i ++)
		{
			AttachATPToATPGroup();
		}

		saveMitocondria ++;
		RepairMitocondria();
	}

	private void CreateATPGroup(Vector3 position, Vector3 normal)
	{
		Vector3 endPosition = GameObjectsUtils.InsideUnitCircleOnPlane(position, -normal, 1f, 2f, layerMask);
		GameObject atpGroupPrefab = GameObject.Find("ATPGroup_GO");
		GameObject atpContent = GameObject.Find("ATPsGO");
		// Child count plus one numbers the groups 1, 2, ... under "ATPsGO".
		int atpGroupNumber = atpContent.transform.childCount + 1;
		
		GameObject atpGroup = Instantiate(atpGroupPrefab,
		                                  endPosition,
		                                  atpGroupPrefab.transform.rotation) as GameObject;
		
		ATPGroupProperties atpGroupProperties = atpGroup.GetComponent(typeof(ATPGroupProperties)) as ATPGroupProperties;
		
		atpGroup.name = "AtpGroup(Clone)_" + atpGroupNumber;
		atpGroup.transform.parent = atpContent.transform;
		atpGroup.tag = "atpGroupTag";
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("ATPGroup"), atpGroup);
		
		atpGroupProperties = atpGroup.GetComponent(typeof(ATPGroupProperties)) as ATPGroupProperties;
		atpGroupProperties.myPosition = endPosition;
		atpGroupProperties.myNormal = -normal;
		
		atpGroupsArray.Add(atpGroup);
	}

	private void AttachATPToATPGroup()
	{
		// Int Random.Range excludes its maximum; with limitATPGroups at 1 both bounds are 0, so
		// index 0, the only group, is used.
		int groupsCount = UnityEngine.Random.Range(0, limitATPGroups-1);

		GameObject atpGroupClone = null;
		atpGroupClone = atpGroupsArray[groupsCount] as GameObject;
		
		Vector3 position = atpGroupClone.transform.position;
		Vector3 normal = position - transform.position;

		Vector3 initPosition = GameObjectsUtils.InsideUnitCircleOnPlane(position, normal, 1, 2, layerMask);

		GameObject atpPrefab = GameObject.Find("ATP_GO");
		GameObject atp = Instantiate(atpPrefab,
		                             initPosition,
		                             atpPrefab.transform.rotation) as GameObject;
		
		atp.transform.parent = atpGroupClone.transform;
		atp.tag = "atpTag";
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("ATP"), atp);
		
		// Each ATP adds oneATPCost, clamped at healthMax, so one glucose adds at most ten times
		// that cost.
		healthProperties.healthCurrentPoints += healthProperties.oneATPCost;
		if (healthProperties.healthCurrentPoints > healthProperties.healthMax)
		{
			healthProperties.healthCurrentPoints = healthProperties.healthMax;
		}
	}

	private void RepairMitocondria()
	{
		VisorControl visorControlController = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		VisorSwitchMaterial visorSwitchMaterial = (VisorSwitchMaterial)gameObject.GetComponent(typeof(VisorSwitchMaterial));

		// saveMitocondria is 1 after the first glucose and 2 after the second; each value picks
		// EnergyLevels entries for this object and, when both are assigned, the two extra parts.
		if (saveMitocondria == 1)
		{
			visorSwitchMaterial.energy = visorControlController.EnergyLevels[3];

			if (visorSwitchMaterialMT01 != null && visorSwitchMaterialMT02 != null)
			{
				visorSwitchMaterialMT01.energy = visorControlController.EnergyLevels[4];
				visorSwitchMaterialMT02.energy = visorControlController.EnergyLevels[3];
			}
		}
		else if (saveMitocondria == 2)
		{
			visorSwitchMaterial.energy = visorControlController.EnergyLevels[6];

			if (visorSwitchMaterialMT01 != null && visorSwitchMaterialMT02 != null)
			{
				visorSwitchMaterialMT01.energy = visorControlController.EnergyLevels[4];
				visorSwitchMaterialMT02.energy = visorControlController.EnergyLevels[3];
			}

			if (!mitocondriaRepaired)
			{
				mitocondriaRepaired = true;
				logicLevel.dLOGIC_GAME ("mitocondriarepaired");
			}
			// Disabling stops Update from starting coroutines and hides MitocondriaEnergyBar; the
			// rest of this method still runs.
			this.enabled = false;
		}
		
		// New materials are applied right away only while the energy visor is active.
		if (visorSwitchMaterial.actualVisor == VisorController.ENERGY)
		{
			GameObjectsUtils.ChangeMaterialIncludeChildrens(gameObject, visorSwitchMaterial.energy);
			if (visorSwitchMaterialMT01 != null && visorSwitchMaterialMT02 != null)
			{
				visorSwitchMaterialMT01.gameObject.renderer.material = visorSwitchMaterialMT01.energy;
				visorSwitchMaterialMT02.gameObject.renderer.material = visorSwitchMaterialMT02.energy;
			}
		}

		onGlicolisis = false;

		ControlRendering();
	}

	private void ActivateDisplayInfo()
	{
		InfoLabelController infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		infoLabelController.glicolisis = true;
	}

	/// <summary>
	/// Touches the renderer only when its state differs from onGlicolisis: hidden during a
	/// transfer, shown otherwise.
	/// </summary>
	private void ControlRendering()
	{
		if (onGlicolisis && mitocondriaRender.renderer.enabled)
		{
			mitocondriaRender.renderer.enabled = false;
		}
		else if (!onGlicolisis && !mitocondriaRender.renderer.enabled)
		{
			mitocondriaRender.renderer.enabled = true;
		}
	}
}
