/*
 * Swaps the material on the "Bone06" child's renderer between a base look and a highlight look as
 * the building is hovered or selected. Each frame, once MasterLevel reports the level is ready,
 * Update reads the visor's three base materials a single time. It then picks the base/highlight
 * pair for VisorSwitchMaterial.actualVisor and compares the CCOnMouse and CCSelection flags with
 * cached copies. The renderer is written only when one of those flags changes.
 */
using UnityEngine;

public class CCMouseFunc : MonoBehaviour {
    
    private Material currentNormal;
    private Material currentEnergy;
    private Material currentMolecular;
    
    public Material mouseNormal;
    public Material mouseEnergy;
    public Material mouseMolecular;
    
    private Material currentMatNoMouse;
    private Material currentMatMouse;
    private VisorSwitchMaterial visorSwitchMaterial;
    
    private int currentVisor;
    private GameObject rendererGO;
    
    private CCOnMouse ccOnMouse;
    private CCSelection ccSelection;
    
    private bool onMouse;
    private bool selected;
    
    private MasterLevel masterLevel;
    
    private bool varsInitialized;
	// Use this for initialization
	void Start () {
	    masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
		visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		ccOnMouse = gameObject.GetComponent(typeof(CCOnMouse)) as CCOnMouse;
		ccSelection = gameObject.GetComponent(typeof(CCSelection)) as CCSelection;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!masterLevel.isLevelOk)
		    return;
		
		// This setup runs once, on the first frame after the level is ready; varsInitialized keeps
		// it from running again.
		if ( !varsInitialized ) {
		    rendererGO = transform.FindChild("Bone06").gameObject;
		    currentNormal = visorSwitchMaterial.normal;
            currentEnergy = visorSwitchMaterial.energy;
            currentMolecular = visorSwitchMaterial.molecular;
		           
            // Low mode must replace the highlight materials before CurrectCurrentMat copies them
            // into currentMatMouse, or the old ones would stay in use.
            if ( MasterGame.LOW_MODE )
                SetLowMaterial();
            
            varsInitialized = true;
		}
		
		CurrectCurrentMat();
		CheckMouse();
	    
	}
	
	/// <summary>
	/// Each highlight material is looked up by its own name in the matching low-quality Resources
	/// folder and is kept unchanged if no asset of that name is found.
	/// </summary>
	void SetLowMaterial() {
	    string cadena = mouseNormal.name;
		Material tmpMaterial = Resources.Load("Low Materials/Normal_view low/" + cadena ) as Material;
		if (tmpMaterial!=null)
			mouseNormal = tmpMaterial;
			
		cadena = mouseEnergy.name;
        tmpMaterial = Resources.Load("Low Materials/Energy_view low/" + cadena ) as Material;
        if (tmpMaterial!=null)
            mouseEnergy = tmpMaterial;
            
        cadena = mouseMolecular.name;
        tmpMaterial = Resources.Load("Low Materials/Molecules_view low/" + cadena ) as Material;
        if (tmpMaterial!=null)
            mouseMolecular = tmpMaterial;
	}
	
	void CurrectCurrentMat() {
	    
	    // currentVisor starts at 0, so the first frame with actualVisor 1, 2 or 3 always picks a
	    // pair. Any other value keeps the previous pair, which is null before the first match.
	    if (currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor == 1 ) {
			currentVisor = 1;
			currentMatNoMouse= currentNormal;
			currentMatMouse= mouseNormal;
		} else if (currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor == 2 ) {
			currentVisor = 2;
			currentMatNoMouse= currentEnergy;
			currentMatMouse= mouseEnergy;
		} else if (currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor == 3 ) {
			currentVisor = 3;
			currentMatNoMouse= currentMolecular;
			currentMatMouse= mouseMolecular;
		}
	}
	
	void CheckMouse() {
	    
	    // Hover wins: entering hover always shows the highlight, and leaving hover keeps the
	    // highlight while the building is still selected. A new visor pair only shows on the next
	    // hover or selection change, since the renderer is written only here.
	    if (onMouse != ccOnMouse.commandCenterOnMouse && ccOnMouse.commandCenterOnMouse) {
	        onMouse = true;
			rendererGO.renderer.material = currentMatMouse;
	    } else if ( onMouse != ccOnMouse.commandCenterOnMouse && !ccOnMouse.commandCenterOnMouse) {
	        onMouse = false;
			rendererGO.renderer.material = ccSelection.commandCenterSelected ? currentMatMouse : currentMatNoMouse;
	    }
	    
	    // Selection changes are applied only while not hovered. A change during hover leaves
	    // selected unchanged until hover ends, and then this block catches up in that same frame.
	    if (selected != ccSelection.commandCenterSelected && ccSelection.commandCenterSelected && !ccOnMouse.commandCenterOnMouse) {
	        selected = true;
	        rendererGO.renderer.material = currentMatMouse;
	    } else if ( selected != ccSelection.commandCenterSelected && !ccSelection.commandCenterSelected && !ccOnMouse.commandCenterOnMouse){
	        selected = false;
	        rendererGO.renderer.material = currentMatNoMouse;
	    }
	}
}
