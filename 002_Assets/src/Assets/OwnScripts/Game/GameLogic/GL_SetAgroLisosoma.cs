/*
 * On its input event, enables or disables the SetAgroLisosoma component on the Cell object to
 * match agroLisosoma, then forwards output; it runs once unless loop is set.
 */
using UnityEngine;

public class GL_SetAgroLisosoma : GameLogic {
	
	public bool agroLisosoma;
	
	private LogicLevel logicLevel;
	
	private void Start(){
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;	
	}
	
	private void Update () {
	}
	
	public void HandlerEvent(string eventInput){
		
		if(eventInput==this.input && !this.active_gl){
		
			SetAgroLisosomaFunc();
			
			if(this.output != string.Empty && this.output != " " && this.output!="  "){
			
				logicLevel.dLOGIC_GAME(this.output);
			
			}
		
			if(!this.loop){
				this.active_gl = true;
			}
		
		}
		
	}
	
	private void SetAgroLisosomaFunc(){
		
		GameObject cell = GameObject.Find("Cell");
		SetAgroLisosoma setAgroLisosoma = cell.GetComponent(typeof(SetAgroLisosoma)) as SetAgroLisosoma; 
		
		// The flag is copied both ways: false switches the component off.
		setAgroLisosoma.enabled = this.agroLisosoma;
		
	}
}
