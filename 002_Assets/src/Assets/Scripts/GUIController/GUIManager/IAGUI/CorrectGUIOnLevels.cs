/*
 * Switches individual GUI components on or off by walking fixed child paths under this object,
 * such as GUICommandCenter/GUIRecycle or GUIVisors/GUIBtnEnergy. Each Enable method resolves its
 * child by name, fetches one or two components and sets their enabled flags. Disabling a
 * MonoBehaviour stops its Update and OnGUI, which hides that element. The level number is read
 * once at start, and Update does nothing.
 */
using UnityEngine;

public class CorrectGUIOnLevels : MonoBehaviour {
	
	/// <summary>
	/// Level number derived from the loaded level's name.
	/// </summary>
	private int currentLevel;
	
	void Start () {
		currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Toggles the cell label and its nested health bar together. FindChild returns null for a
	/// missing name, so a renamed child makes the .gameObject access throw NullReferenceException.
	/// </summary>
	void EnableHealth (bool enable) {
		GameObject cellLabelGUI = transform.FindChild("GUICell").gameObject;
		GameObject cellHealthGUI = cellLabelGUI.transform.FindChild("GUICellHealth").gameObject;
	
		CellLabelGUI cellLabel = cellLabelGUI.GetComponent(typeof(CellLabelGUI)) as CellLabelGUI;
		CellHealthGUI cellHealth = cellHealthGUI.GetComponent(typeof(CellHealthGUI)) as CellHealthGUI;
		
		cellLabel.enabled = enable;
		cellHealth.enabled = enable;
	}
	
	void EnableCommandCenterGUI (bool enable) {
		GameObject commandCenterLabelGUI = transform.FindChild("GUICommandCenter").gameObject;
	
		CommandCenterLabelGUI commandCenterLabel = commandCenterLabelGUI.GetComponent(typeof(CommandCenterLabelGUI)) as CommandCenterLabelGUI;
		
		commandCenterLabel.enabled = enable;
	}
	
	/// <summary>
	/// HealthCCLabels and BatteryCCLabel live on the same GUIHealthCC object and are always
	/// switched together. Disabling a component does not stop coroutines it has started, so the
	/// health label's blink coroutine keeps running.
	/// </summary>
	void EnableGUIHealthCC (bool enable) {
		GameObject commandCenterLabelGUI = transform.FindChild("GUICommandCenter").gameObject;
		GameObject healthCCGUI = commandCenterLabelGUI.transform.FindChild("GUIHealthCC").gameObject;
	
		HealthCCLabels healthCCLabel = healthCCGUI.GetComponent(typeof(HealthCCLabels)) as HealthCCLabels;
		BatteryCCLabel batteryCCLabel = healthCCGUI.GetComponent(typeof(BatteryCCLabel)) as BatteryCCLabel;
		
		healthCCLabel.enabled = enable;
		batteryCCLabel.enabled = enable;
	}
	
	/// <summary>
	/// The creation buttons are found by numbered names: GUICreation02 for the gatherer,
	/// GUICreation03 for the hunter, GUICreation01 for the constructor.
	/// </summary>
	void EnableGUICreationGatherer (bool enable) {
		GameObject commandCenterLabelGUI = transform.FindChild("GUICommandCenter").gameObject;
		GameObject gatheringNBGUI = commandCenterLabelGUI.transform.FindChild("GUICreation02").gameObject;
	
		CreateNBGatherer createNBGatherer = gatheringNBGUI.GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer;
		
		createNBGatherer.enabled = enable;
	}
	
	void EnableGUICreationHunter (bool enable) {
		GameObject commandCenterLabelGUI = transform.FindChild("GUICommandCenter").gameObject;
		GameObject hunterNBGUI = commandCenterLabelGUI.transform.FindChild("GUICreation03").gameObject;
	
		CreateNBHunter createNBHunter = hunterNBGUI.GetComponent(typeof(CreateNBHunter)) as CreateNBHunter;
		
		createNBHunter.enabled = enable;
	}
	
	void EnableGUICreationConstructor (bool enable) {
		GameObject commandCenterLabelGUI = transform.FindChild("GUICommandCenter").gameObject;
		GameObject constructorNBGUI = commandCenterLabelGUI.transform.FindChild("GUICreation01").gameObject;
	
		CreateNBConstructor createNBConstructor = constructorNBGUI.GetComponent(typeof(CreateNBConstructor)) as CreateNBConstructor;
		
		createNBConstructor.enabled = enable;
	}
	
	/// <summary>
	/// With RecycleNB disabled, its OnGUI no longer runs, so the button disappears and its hover
	/// checks stop.
	/// </summary>
	void EnableGUIRecycleNB (bool enable) {
		GameObject commandCenterLabelGUI = transform.FindChild("GUICommandCenter").gameObject;
		GameObject recycleNBGUI = commandCenterLabelGUI.transform.FindChild("GUIRecycle").gameObject;
	
		RecycleNB recycleNB = recycleNBGUI.GetComponent(typeof(RecycleNB)) as RecycleNB;
		
		recycleNB.enabled = enable;
	}
	
	/// <summary>
	/// Each of the three visor buttons is a separate child of GUIVisors and is toggled on its own.
	/// </summary>
	void EnableGUIVisorNormal (bool enable) {
		GameObject visorsGUI = transform.FindChild("GUIVisors").gameObject;
		GameObject btnVisorNormalGUI = visorsGUI.transform.FindChild("GUIBtnNormal").gameObject;
	
		BtnVisorNormalGUI btnVisorNormal = btnVisorNormalGUI.GetComponent(typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI;
		
		btnVisorNormal.enabled = enable;
	}
	
	void EnableGUIVisorEnergy (bool enable) {
		GameObject visorsGUI = transform.FindChild("GUIVisors").gameObject;
		GameObject btnVisorEnergyGUI = visorsGUI.transform.FindChild("GUIBtnEnergy").gameObject;
	
		BtnVisorEnergyGUI btnVisorEnergy = btnVisorEnergyGUI.GetComponent(typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI;
		
		btnVisorEnergy.enabled = enable;
	}
	
	void EnableGUIVisorMolecules (bool enable) {
		GameObject visorsGUI = transform.FindChild("GUIVisors").gameObject;
		GameObject btnVisorMoleculesGUI = visorsGUI.transform.FindChild("GUIBtnMolecules").gameObject;
	
		BtnVisorMoleculesGUI btnVisorMolecules = btnVisorMoleculesGUI.GetComponent(typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI;
		
		btnVisorMolecules.enabled = enable;
	}
	
}
