/*
 * Turns glucose that arrives under the glucosas child into ATP and upgrades the mitochondrion's
 * energy material. For at most two arrivals, Update starts MoveGlucosaToCenter, counts the pass in
 * timesPassed and reports it to LogicLevel. While a pass runs, ControlRendering hides the render
 * object. The coroutine glides the glucose for five seconds and destroys it. It creates one ATP
 * group the first time and attaches ten ATP clones that each add health. RepairMitocondria then
 * picks materials by the number of finished passes, and after the second pass it reports the
 * repair once and disables the component.
 */
using UnityEngine;
using System.Collections;

/* IMPLEMENTA OPERACION DEL ATP */

public class TransformGlucosaToATP : MonoBehaviour {

    LayerMask layerMask;
    HealthProperties healthProperties;
    GameObject glucosas;
    public int saveMitocondria;
    int limitATPGroups = 1;
    ArrayList atpGroupsArray = new ArrayList();
    int atpNumPerOneGlucosa = 10;
    public int timesPassed = 0;
    public Material minLvlEnergy;
    bool mitocondriaRepaired;
	
    private LogicLevel logicLevel;

    public GameObject mitocondriaRender;
    public GameObject mitocondriaTransRelated;

    public VisorSwitchMaterial visorSwitchMaterialMT01;
    public VisorSwitchMaterial visorSwitchMaterialMT02;
    public bool onGlicolisis;

    bool renderMitNormal, renderMitTrans;

	// Use this for initialization
	void Start () {
        this.logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
        this.layerMask = 1 << LayerMask.NameToLayer("Navigation");
        healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;        
        glucosas = gameObject.transform.FindChild("glucosas").gameObject;

        // In low mode, a material of the same name under the low-materials Resources folder
        // replaces minLvlEnergy; if none loads, the original stays.
        if (MasterGame.LOW_MODE) {
            SetLowMaterial();
        }
	}

    void SetLowMaterial() {
        string matName = minLvlEnergy.name;
        Material low = Resources.Load("Low Materials/Energy_view low/" + matName) as Material;
        if (low != null) {
            minLvlEnergy = low;
        }
    }

	// Update is called once per frame
	void Update () {
        ControlRendering();

        // timesPassed caps the passes at two, and MitocondriaEnergyBar reads it as 0, 50 or 100
        // energy.
        if (glucosas.transform.childCount > 0 && timesPassed < 2) {
            StartCoroutine(MoveGlucosaToCenter());
            timesPassed++;
            this.logicLevel.dLOGIC_GAME("englicolisis");
            onGlicolisis = true;
        } 
	}

    IEnumerator MoveGlucosaToCenter() {

        
        ActivateDisplayInfo();
        GameObject glucosaLocal = glucosas.transform.FindChild("Glucosa_GO(Clone)").gameObject;
        // Reparenting takes the glucose out of glucosas before the first yield, so the next Update
        // does not start a second pass for it.
        glucosaLocal.transform.parent = this.gameObject.transform;
        Vector3 normal = transform.position - glucosaLocal.transform.position;
        Vector3 initPosition = glucosaLocal.transform.position;
        Vector3 newPosition = GameObjectsUtils.InsideUnitCircleOnPlane(initPosition, -normal, 0.0f, 0.0f, layerMask);
        float timeIn = 5.0f;
        float originalTime = timeIn;
        while (timeIn > 0.0f) {
            timeIn -= Time.deltaTime;
            // t falls from 1 to 0, so the glucose starts at initPosition and ends at newPosition;
            // 2.5 s in, it is halfway.
            glucosaLocal.transform.position = Vector3.Lerp(newPosition, initPosition, timeIn / originalTime);
            yield return 0;
        }
        yield return new WaitForSeconds(2.0f);
        Destroy(glucosaLocal);
        
        // instancio el atp group si es necesario
        if (atpGroupsArray.Count < limitATPGroups ) {
            CreateATPGroup(initPosition, normal);
        }
        // instancio el atp heredado del ATPGroup
        for (int i = 0; i < atpNumPerOneGlucosa; i++) {
            AttachATPToATPGroup();
        }

        saveMitocondria++;
        //el brillo debe ser igual diciendo que tiene la misma energia
        RepairMitocondria();
    }

    void CreateATPGroup(Vector3 position, Vector3 normal) {
        Vector3 newPosition = GameObjectsUtils.InsideUnitCircleOnPlane(position, -normal, 1.0f, 2.0f,layerMask);
        GameObject atpGroup = GameObject.Find("ATPGroup_GO");
        GameObject atps = GameObject.Find("ATPsGO");
        // The clone is numbered after the current children of ATPsGO, e.g. three existing children
        // give "AtpGroup(Clone)_4".
        int name = atps.transform.childCount + 1;
        GameObject atpGroupInstance = Instantiate(atpGroup, newPosition, atpGroup.transform.rotation) as GameObject;
        ATPGroupProperties atpGroupProperties = (ATPGroupProperties) atpGroupInstance.GetComponent(typeof(ATPGroupProperties));
        atpGroupInstance.name = "AtpGroup(Clone)_" + name;
        atpGroupInstance.transform.parent = atps.transform;
        atpGroupInstance.tag = "atpGroupTag";
        GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("ATPGroup"), atpGroupInstance);

        atpGroupProperties = (ATPGroupProperties)atpGroupInstance.GetComponent(typeof(ATPGroupProperties));
        atpGroupProperties.myPosition = newPosition;
        atpGroupProperties.myNormal = -normal;

        atpGroupsArray.Add(atpGroupInstance);
    }

    void AttachATPToATPGroup() {
        // Integer Random.Range(0, 0) returns 0, so with one group every ATP goes to index 0.
        int rd = Random.Range(0, limitATPGroups - 1);
        GameObject atpGroup = atpGroupsArray[rd] as GameObject;
        Vector3 position = atpGroup.transform.position;
        Vector3 newPosition = GameObjectsUtils.InsideUnitCircleOnPlane(position, position - this.transform.position, 1.0f, 2.0f, layerMask);
        GameObject atp = GameObject.Find("ATP_GO");
        GameObject atpInstance = Instantiate(atp, newPosition, atp.transform.rotation) as GameObject;
        atpInstance.transform.parent = atpGroup.transform;
        atpInstance.tag = "atpTag";
        GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("ATP"), atpInstance);
        // Each ATP adds oneATPCost to health, clamped to healthMax; e.g. 99 plus 2 with a maximum
        // of 100 ends at 100.
        healthProperties.healthCurrentPoints += healthProperties.oneATPCost;
        if (healthProperties.healthCurrentPoints > healthProperties.healthMax) {
            healthProperties.healthCurrentPoints = healthProperties.healthMax;
        }
    }

    void RepairMitocondria() {
        VisorControl visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
        VisorSwitchMaterial visorSwitchMaterial = this.gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;

        // Passes 1 and 2 give this object energy levels 3 and 6. The two linked mitochondria get 4
        // and 3 in both cases, and only when both are assigned.
        if (saveMitocondria == 1) {
            visorSwitchMaterial.energy = visorControl.EnergyLevels[3];

            if (visorSwitchMaterialMT01 != null && visorSwitchMaterialMT02 != null) {
                visorSwitchMaterialMT01.energy = visorControl.EnergyLevels[4];
                visorSwitchMaterialMT02.energy = visorControl.EnergyLevels[3];
            }
        } else if (saveMitocondria == 2) {
            visorSwitchMaterial.energy = visorControl.EnergyLevels[6];

            if (visorSwitchMaterialMT01 != null && visorSwitchMaterialMT02 != null) {
                visorSwitchMaterialMT01.energy = visorControl.EnergyLevels[4];
                visorSwitchMaterialMT02.energy = visorControl.EnergyLevels[3];
            }

            if (!mitocondriaRepaired) {
                mitocondriaRepaired = true;
                this.logicLevel.dLOGIC_GAME("mitocondriarepaired");
            }

            // Disabling stops Update, so no more glucose is taken, but the rest of this method
            // still runs.
            this.enabled = false; 
        }

        // The chosen materials are applied now only if the energy visor is showing; otherwise they
        // are only stored in the energy fields.
        if (visorSwitchMaterial.actualVisor == (int)VisorController.ENERGY) {
            GameObjectsUtils.ChangeMaterialIncludeChildrens(this.gameObject, visorSwitchMaterial.energy);

            if (visorSwitchMaterialMT01 != null && visorSwitchMaterialMT02 != null) {
                visorSwitchMaterialMT01.gameObject.renderer.material = visorSwitchMaterialMT01.energy;
                visorSwitchMaterialMT02.gameObject.renderer.material = visorSwitchMaterialMT02.energy;
            }
        }

        // Shows the mitochondrion again at once instead of waiting for the next Update.
        onGlicolisis = false;
        ControlRendering();
    }

    void ActivateDisplayInfo() {
        InfoLabelController infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
        infoLabelController.glicolisis = true;
    }

    void ControlRendering() {
        if (this.onGlicolisis && this.mitocondriaRender.renderer.enabled) { //NO RENDEREAR
            this.mitocondriaRender.renderer.enabled = false;
        } else if (!this.onGlicolisis && !this.mitocondriaRender.renderer.enabled) { //RENDEREAR
            this.mitocondriaRender.renderer.enabled = true;
        }
    }
}
