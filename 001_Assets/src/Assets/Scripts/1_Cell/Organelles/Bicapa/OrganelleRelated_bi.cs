/*
 * Keeps a related GameObject's renderer off until OrganelleHealthBicapa reports restored, then
 * turns it on, hides this object's renderers including children, sends "agujeroreparado" to the
 * level logic and destroys this GameObject.
 */
using UnityEngine;

public class OrganelleRelated_bi : MonoBehaviour {

	public GameObject organelleRelatedGO;
	private OrganelleHealthBicapa organelleHealth;
	private bool organelleRenderSwitched;
	private LogicLevel logicLevel;

	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find ("LogicLevelGO").GetComponent (typeof(LogicLevel))as LogicLevel;
		organelleHealth = gameObject.GetComponent (typeof(OrganelleHealthBicapa))as OrganelleHealthBicapa;
	}
	
	// Update is called once per frame
	void Update () {
		CheckOrganelleRestored ();
		ForceOrganelleRelatedToDeactivate();
	}

	void CheckOrganelleRestored(){
		if (organelleHealth.restored && !organelleRenderSwitched) {
			organelleRelatedGO.renderer.enabled = true;
			GameObjectsUtils.ActivateGORendersIncludeChildrens(gameObject, false);
			// Set before the destroy so ForceOrganelleRelatedToDeactivate, still called later in
			// this same Update, does not switch the related renderer back off.
			organelleRenderSwitched = true;
			logicLevel.dLOGIC_GAME.Invoke("agujeroreparado");
			DestroyImmediate(gameObject);
		}
	}

	void ForceOrganelleRelatedToDeactivate(){
		if (organelleRelatedGO.renderer.enabled && !organelleRenderSwitched) {
			organelleRelatedGO.renderer.enabled = false;
		}
		
	}
}
