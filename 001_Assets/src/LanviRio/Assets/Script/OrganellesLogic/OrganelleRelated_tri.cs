/*
 * Swaps this damaged organelle for its repaired counterpart. Until OrganelleHealthTricapa reports
 * restored, the counterpart's renderer is kept off. Once restored, the counterpart is shown, this
 * object's renderers are hidden, LogicLevel gets "agujeroreparado", and this object is destroyed.
 */
using UnityEngine;

public class OrganelleRelated_tri : MonoBehaviour {
	
	public GameObject organelleRelatedGO;
	private OrganelleHealthTricapa organelleHealth;
	private bool organelleRenderSwitched = false;
	private LogicLevel logicLevel;
	
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		organelleHealth = gameObject.GetComponent(typeof(OrganelleHealthTricapa)) as OrganelleHealthTricapa;
	}
	
	// Update is called once per frame
	void Update () {
		CheckOrganelleRestored();
		ForceOrganelleRelatedToDeactivate();
	}
	
	private void CheckOrganelleRestored(){
		if(organelleHealth.restored && !organelleRenderSwitched){
			organelleRelatedGO.renderer.enabled = true;
			GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
			// Set before the destroy so that ForceOrganelleRelatedToDeactivate, which still runs
			// this frame, leaves the counterpart visible.
			organelleRenderSwitched = true;
			logicLevel.dLOGIC_GAME("agujeroreparado");
			DestroyImmediate(gameObject);
		}
	}
	
	private void ForceOrganelleRelatedToDeactivate(){
		if(organelleRelatedGO.renderer.enabled && !organelleRenderSwitched){
			organelleRelatedGO.renderer.enabled = false;
		}
	}
	
}
