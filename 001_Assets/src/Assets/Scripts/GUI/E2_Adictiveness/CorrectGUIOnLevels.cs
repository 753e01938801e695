/*
 * Turns GUI components in this object's hierarchy on or off by child name. Start gets the current
 * level from the loaded scene name and branches on levels 1 to 7. Each Enable method finds fixed
 * children under this transform, fetches one or two components and sets their enabled flag to the
 * argument. A disabled MonoBehaviour gets no Update or OnGUI calls from Unity.
 */
using UnityEngine;

public class CorrectGUIOnLevels : MonoBehaviour {
	
	int currentLevel;

	void Start () {
		
		// GameObjectsUtils.CurrentLevel turns the loaded scene name into a level number. Any value
		// outside 1 to 7 matches no branch below.
		currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
		
		if(currentLevel == 1){
			
			
			
		}else if(currentLevel == 2){
			
			
			
		}else if(currentLevel == 3){
			
			
			
		}else if(currentLevel == 4){
			
			
			
		}else if(currentLevel == 5){
			
			
			
		}else if(currentLevel == 6){
			
			
			
		}else if(currentLevel == 7){
			
			
			
		}
		
		
		
	}

	void Update () {
		
		
		
	}
	
	/// <summary>
	/// Switches the label on GUICell and the health component on its child GUICellHealth together.
	/// The local named gameObject hides the inherited gameObject property here. If FindChild finds
	/// no such child it returns null, and .gameObject throws a NullReferenceException. If the
	/// component is missing, the as-cast gives null and setting enabled throws. The same applies to
	/// every method below.
	/// </summary>
	void EnableHealth(bool enable){
		
		GameObject gameObject = transform.gameObject.transform.FindChild("GUICell").gameObject;
		GameObject goGUIHealth = gameObject.transform.FindChild("GUICellHealth").gameObject;
	
		CellLabelGUI cellLabelGUI = gameObject.GetComponent(typeof(CellLabelGUI)) as CellLabelGUI;
		CellHealthGUI cellHealthGUI = goGUIHealth.GetComponent(typeof(CellHealthGUI)) as CellHealthGUI;
		
		cellLabelGUI.enabled = enable;
		cellHealthGUI.enabled = enable;
		
	}
	
	void EnableCommandCenterGUI(bool enable){
		
		GameObject gameObject = transform.gameObject.transform.FindChild("GUICommandCenter").gameObject;
	
		CommandCenterLabelGUI commandCenterLabelGUI = gameObject.GetComponent(typeof(CommandCenterLabelGUI)) as CommandCenterLabelGUI;
		
		commandCenterLabelGUI.enabled = enable;
		
	}
	
	

	/// <summary>
	/// Both components sit on the same GUIHealthCC child of GUICommandCenter and always switch
	/// together.
	/// </summary>
	void EnableGUIHealthCC(bool enable){
		
		GameObject goCommandCenter = transform.gameObject.transform.FindChild("GUICommandCenter").gameObject;
		GameObject goGUIHealthCC = goCommandCenter.transform.FindChild("GUIHealthCC").gameObject;
		
		HealthCCLabels healtCCLabels = goGUIHealthCC.GetComponent(typeof(HealthCCLabels)) as HealthCCLabels;
		BatteryCCLabel batteryCCLabel = goGUIHealthCC.GetComponent(typeof(BatteryCCLabel)) as BatteryCCLabel;
		
		healtCCLabels.enabled = enable;
		batteryCCLabel.enabled = enable;
		
	}
	
	/// <summary>
	/// GUICreation02 is the name ArrowBtnGathGUIH looks up for the button rect it follows.
	/// </summary>
	void EnableGUICreationGatherer(bool enable){
		
		GameObject goCommandCenter = transform.gameObject.transform.FindChild("GUICommandCenter").gameObject;
		GameObject goCreateNBGatherer = goCommandCenter.transform.FindChild("GUICreation02").gameObject;
		
		CreateNBGatherer createNBGatherer = goCreateNBGatherer.GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer;
		
		createNBGatherer.enabled = enable;
		
	}
	
	void EnableGUICreationHunter(bool enable){
		
		GameObject goCommandCenter = transform.gameObject.transform.FindChild("GUICommandCenter").gameObject;
		GameObject goCreateNBHunter = goCommandCenter.transform.FindChild("GUICreation03").gameObject;
		
		CreateNBHunter createNBHunter = goCreateNBHunter.GetComponent(typeof(CreateNBHunter)) as CreateNBHunter;
		
		createNBHunter.enabled = enable;
		
	}
	

	void EnableGUICreationConstructor(bool enable){
		
		GameObject goCommandCenter = transform.gameObject.transform.FindChild("GUICommandCenter").gameObject;
		GameObject goCreateNBConstructor= goCommandCenter.transform.FindChild("GUICreation01").gameObject;
		
		// The local is named createNBGatherer but holds the CreateNBConstructor from
		// GUICreation01.
		CreateNBConstructor createNBGatherer = goCreateNBConstructor.GetComponent(typeof(CreateNBConstructor)) as CreateNBConstructor;
		
		createNBGatherer.enabled = enable;
		
	}
	
	void EnableGUIRecycleNB(bool enable){
		
		GameObject goCommandCenter = transform.gameObject.transform.FindChild("GUICommandCenter").gameObject;
		GameObject goRecycleNB = goCommandCenter.transform.FindChild("GUIRecycle").gameObject;
		
		RecycleNB recycleNB = goRecycleNB.GetComponent(typeof(RecycleNB)) as RecycleNB;
		
		recycleNB.enabled = enable;
		
	}
	
	/// <summary>
	/// The three visor methods share the GUIVisors parent and differ only in the child name and
	/// component type.
	/// </summary>
	void EnableGUIVisorNormal(bool enable){
		
		GameObject goGUIVisors = transform.gameObject.transform.FindChild("GUIVisors").gameObject;
		GameObject goGUIBtnNormal = goGUIVisors.transform.FindChild("GUIBtnNormal").gameObject;
		
		BtnVisorNormalGUI btnVisorNormal = goGUIBtnNormal.GetComponent(typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI;
		
		btnVisorNormal.enabled = enable;
		
	}
	
	void EnableGUIVisorEnergy(bool enable){
		
		GameObject goGUIVisors = transform.gameObject.transform.FindChild("GUIVisors").gameObject;
		GameObject goGUIBtnEnergy= goGUIVisors.transform.FindChild("GUIBtnEnergy").gameObject;
		
		BtnVisorEnergyGUI btnVisorEnergy = goGUIBtnEnergy.GetComponent(typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI;
		
		btnVisorEnergy.enabled = enable;
		
	}
	
	void EnableGUIVisorMolecules(bool enable){
		
		GameObject goGUIVisors = transform.gameObject.transform.FindChild("GUIVisors").gameObject;
		GameObject goGUIBtnMolecules = goGUIVisors.transform.FindChild("GUIBtnMolecules").gameObject;
		
		BtnVisorMoleculesGUI btnMolecules = goGUIBtnMolecules.GetComponent(typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI;
		
		btnMolecules.enabled = enable;
		
	}
	
}
