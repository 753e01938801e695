/*
 * Swaps the material on this object's Bone06 child between a highlight material and a plain one,
 * for whichever of three visor modes VisorSwitchMaterial reports. Start fetches the level
 * controller, the visor component and the hover and selection flag holders. Each Update then waits
 * for MasterLevel.isLevelOk and initializes once. CurrectCurrentMat picks the material pair for
 * the active visor, and CheckMouse writes a material only when the hover or selection flag has
 * changed since it was last seen.
 */
using UnityEngine;

/*FUNCION CONTROLADORA DEL MATERIAL PARA EL MOUSE--------
*Controla los materiales para cuando esta selecionado o
*tiene el mouse encima
--------------------------------------------------------*/

public class CCMouseFunc : MonoBehaviour {

	private Material currentNormal;
	private Material currentEnergy;
	private Material currentMolecular;
	
	public Material mouseNormal;
	public Material mouseEnergy;
	public Material mouseMolecular;
	
	/// <summary>
	/// Pair for the active visor, refreshed by CurrectCurrentMat; CheckMouse assigns one of the two
	/// to the renderer.
	/// </summary>
	private Material currentMatNoMouse;
	private Material currentMatMouse;
	
	private VisorSwitchMaterial visorSwitchMaterial;
	/// <summary>
	/// Starts at 0, so the first frame with visor 1, 2 or 3 loads a pair; any other visor value
	/// leaves the pair as it was.
	/// </summary>
	private int currentVisor;
	
	private GameObject rendererGO;
	
	private CCOnMouse ccOnMouse;
	private CCSelection ccSelection;
	
	//Bools para saber cuando hay cambio---------
	private bool onMouse;
	/// <summary>
	/// Last seen hover and selection states; comparing against them means the renderer is written
	/// only on a change, not every frame.
	/// </summary>
	private bool selected;
	
	private MasterLevel masterLevel;
	
	private bool varsInitialized;
	
	//----------------------------------------------
	void Start () {
		
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		
		visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		
		ccOnMouse = gameObject.GetComponent(typeof(CCOnMouse)) as CCOnMouse;
		ccSelection = gameObject.GetComponent(typeof(CCSelection)) as CCSelection;
	
	}
	
	void Update () {
		
		if (!masterLevel.isLevelOk) {		
			return;
		}
		
		if (!varsInitialized) {
			
			// Done here rather than in Start so it waits for isLevelOk; Bone06 must be a direct
			// child of this transform.
			rendererGO = this.transform.FindChild("Bone06").gameObject;
			
			currentNormal = visorSwitchMaterial.normal;
			currentEnergy = visorSwitchMaterial.energy;
			currentMolecular = visorSwitchMaterial.molecular;
			
			if (MasterGame.LOW_MODE) {
				SetLowMaterial();
			}
			
			varsInitialized = true;
		}
		
		CurrectCurrentMat();
		CheckMouse();
	}
		
	/// <summary>
	/// For each visor, loads the material with the same name from the matching Low Materials folder
	/// in Resources; when no such asset exists the original highlight material is kept.
	/// </summary>
	void SetLowMaterial() {
	
		string materialName = "";
		
		materialName = mouseNormal.name;
		Material lowMatMouseNormal = Resources.Load("Low Materials/Normal_view low/" + materialName) as Material;
		if (lowMatMouseNormal != null) {
			mouseNormal = lowMatMouseNormal;
		}
		
		materialName = mouseEnergy.name;
		Material lowMatMouseEnergy = Resources.Load("Low Materials/Energy_view low/" + materialName) as Material;
		if (lowMatMouseEnergy != null) {
			mouseEnergy = lowMatMouseEnergy;
		}
		
		materialName = mouseMolecular.name;
		Material lowMatMouseMolecular = Resources.Load("Low Materials/Molecules_view low/" + materialName) as Material;
		if (lowMatMouseMolecular != null) {
			mouseMolecular = lowMatMouseMolecular;
		}	
	}
	
	/// <summary>
	/// Acts only when actualVisor differs from the cached value: a switch from 1 to 2 sets
	/// currentVisor to 2 and the energy pair, and later frames with visor 2 skip every branch.
	/// </summary>
	void CurrectCurrentMat () {
		//Si cambio el visor o es el normal----
		if ( (currentVisor != (visorSwitchMaterial.actualVisor)) && (visorSwitchMaterial.actualVisor == 1) ) {
			currentVisor = 1;
			currentMatNoMouse = currentNormal;
			currentMatMouse = mouseNormal;
		}
		
		else if ( (currentVisor != (visorSwitchMaterial.actualVisor)) && (visorSwitchMaterial.actualVisor == 2) ) {
			currentVisor = 2;
			currentMatNoMouse = currentEnergy;
			currentMatMouse = mouseEnergy;
		}
		
		else if ( (currentVisor != (visorSwitchMaterial.actualVisor)) && (visorSwitchMaterial.actualVisor == 3) ) {
			currentVisor = 3;
			currentMatNoMouse = currentMolecular;
			currentMatMouse = mouseMolecular;
		}	
	}
	
	//funciones para que el mouse afecte (cambie de material) al objeto-----------
	void CheckMouse () {
		//cuando el mouse esta sobre la interfase y no esta seleccionado------
		if ((onMouse != ccOnMouse.commandCenterOnMouse) && ccOnMouse.commandCenterOnMouse) {
			onMouse = true;
			rendererGO.renderer.material = currentMatMouse;
		}
		
		else if ((onMouse != ccOnMouse.commandCenterOnMouse) && !ccOnMouse.commandCenterOnMouse) {
			// Hover ended: a selected object keeps the highlight, otherwise it goes back to the
			// plain material.
			onMouse = false;
			rendererGO.renderer.material = ccSelection.commandCenterSelected ? currentMatMouse : currentMatNoMouse;
		}
		
		//cuando el mouse esta encima y se desplaza sobre la interfase cambiada----
		if ((selected != ccSelection.commandCenterSelected) && ccSelection.commandCenterSelected && !ccOnMouse.commandCenterOnMouse) {
			// Selection changes are applied only while the mouse is away; while hovering, selected
			// keeps its old value and catches up on the first frame the mouse leaves.
			selected = true;
			rendererGO.renderer.material = currentMatMouse;
		}
		
		else if ((selected != ccSelection.commandCenterSelected) && !ccSelection.commandCenterSelected && !ccOnMouse.commandCenterOnMouse) {
			selected = false;
			rendererGO.renderer.material = currentMatNoMouse;
		}
		//--------------------------------------------------------------------------
	}
}
