/*
 * Every 2 seconds it raycasts toward the world origin, and the virus counts as on the cell when no
 * Membrana_ext surface lies in between. Update reacts only when onCell changes. Inside, it enables
 * BGSelection and BGOnMouse and moves the object tree to the BadGuys layer. Outside, it disables
 * both components and uses the Default layer.
 */
using UnityEngine;
using System.Collections;

public class VIROnCell : MonoBehaviour {

	private LayerMask layerMaskMembranaExt;
	private BGSelection bgSelection;
	private BGOnMouse bgOnMouse;
	public bool onCell;
	/// <summary>
	/// Starting true means that if the first check, run during Start, finds the virus outside, the
	/// next Update calls OutOfCell; if it finds the virus inside, nothing changes.
	/// </summary>
	private bool propertiesEnabled = true;
	// Use this for initialization
	void Start () {
		layerMaskMembranaExt = (LayerMask)(1 << LayerMask.NameToLayer("Membrana_ext"));
		bgSelection = this.gameObject.GetComponent(typeof(BGSelection)) as BGSelection;
		bgOnMouse = this.gameObject.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
		StartCoroutine(DetectIfIamInCell());
	}
	
	// Update is called once per frame
	void Update () {
		if(onCell && !propertiesEnabled) {
			InCell();
			propertiesEnabled = true;
		}else if(!onCell && propertiesEnabled) {
			OutOfCell();
			propertiesEnabled = false;
		}
	}
	
	IEnumerator DetectIfIamInCell()
	{	
		while(true) {
			float currentDistance =  Vector3.Distance(this.transform.position, Vector3.zero);
			if(!Physics.Raycast(this.transform.position, (Vector3.zero - this.transform.position).normalized, currentDistance, layerMaskMembranaExt)) {
				onCell = true;
			}else {
				onCell = false;
			}
			yield return new WaitForSeconds(2.0f);
         } 
    }
	
	void OutOfCell() {
		bgSelection.enabled = false;
		bgOnMouse.enabled = false;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Default") ,this.gameObject);
	}
	
	void InCell() {
		bgSelection.enabled = true;
		bgOnMouse.enabled = true;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys") ,this.gameObject);
	}
}
