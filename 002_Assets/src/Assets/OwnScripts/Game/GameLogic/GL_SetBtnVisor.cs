/*
 * On its input event, marks one of three visor buttons available or unavailable and forwards
 * output; it fires once unless loop is set.
 */
using UnityEngine;

public class GL_SetBtnVisor : GameLogic {
	
	public int type; //1 normal, 2 energy, 3 molecules
	public bool available; 
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			SetBtnVisor();
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		
		}
		
	}
	
	/// <summary>
	/// type picks the GUI object: 1 is GUIBtnNormal, 2 is GUIBtnEnergy and 3 is GUIBtnMolecules;
	/// any other value changes nothing. unAvailable is the inverse of available, so available true
	/// clears it.
	/// </summary>
	private void SetBtnVisor(){
		
		if(this.type==1){
			BtnVisorNormalGUI btnVisorNormalGUI = GameObject.Find("GUIBtnNormal").GetComponent(typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI;
			btnVisorNormalGUI.unAvailable = !this.available;
		}else if(this.type==2){
			BtnVisorEnergyGUI btnVisorEnergyGUI = GameObject.Find("GUIBtnEnergy").GetComponent(typeof(BtnVisorEnergyGUI)) as BtnVisorEnergyGUI;
			btnVisorEnergyGUI.unAvailable = !this.available;
		}else if(this.type==3){
			BtnVisorMoleculesGUI btnVisorMoleculesGUI = GameObject.Find("GUIBtnMolecules").GetComponent(typeof(BtnVisorMoleculesGUI)) as BtnVisorMoleculesGUI;
			btnVisorMoleculesGUI.unAvailable = !this.available;
		}
	}
}
