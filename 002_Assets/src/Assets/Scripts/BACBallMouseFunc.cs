/*
 * Swaps this renderer between a plain and a highlighted material, driven by the hover and
 * selection flags on the grandparent's BGOnMouse and BGSelection. Update retries each frame until
 * both grandparent components are found, then caches the three base materials from this object's
 * VisorSwitchMaterial; nothing else runs before that. From then on, each frame first picks the
 * material pair for the active visor (1, 2 or 3), then repaints only when hover or selection
 * changes.
 */
using UnityEngine;

public class BACBallMouseFunc : MonoBehaviour
{
    Material currentNormal;
    Material currentEnergy;
    Material currentMolecular;

    //Esferas mouse-rayCast
    public Material mouseNormal;
    public Material mouseEnergy;
    public Material mouseMolecular;

    /// <summary>
    /// This pair stays null until actualVisor is 1, 2 or 3.
    /// </summary>
    Material currentMatNoMouse;
    Material currentMatMouse;
    VisorSwitchMaterial visorSwitchMaterial;

    BGOnMouse bgOnMouse;
    BGSelection bgSelection;

    bool onMouse = false;
    bool selected = false;
    bool init = false;

    // Use this for initialization
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        if (!init)
        {
            bgOnMouse = transform.parent.parent.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
            bgSelection = transform.parent.parent.GetComponent(typeof(BGSelection)) as BGSelection;
            if (bgOnMouse != null && bgSelection != null)
            {
                visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
                currentNormal = visorSwitchMaterial.normal;
                currentEnergy = visorSwitchMaterial.energy;
                currentMolecular = visorSwitchMaterial.molecular;
                init = true;
            }
            else
            {
                return;
            }
            
        }
        else
        {         
            // The pair is picked first so a state change on this frame uses it; a visor change
            // alone does not repaint until the next hover or selection change.
            CurrectCurrentMat();
            CheckMouse();
        }

       
    }

    void CurrectCurrentMat()
    {
        // The pair is only rewritten when the stored plain material differs from the active
        // visor's base material.
        if (currentMatNoMouse != currentNormal && visorSwitchMaterial.actualVisor == 1)
        {
            currentMatNoMouse = currentNormal;
            currentMatMouse = mouseNormal;
        }
        else if (currentMatNoMouse != currentEnergy && visorSwitchMaterial.actualVisor == 2)
        {
            currentMatNoMouse = currentEnergy;
            currentMatMouse = mouseEnergy;
        }
        else if (currentMatNoMouse != currentMolecular && visorSwitchMaterial.actualVisor == 3)
        {
            currentMatNoMouse = currentMolecular;
            currentMatMouse = mouseMolecular;
        }
    }

    void CheckMouse()
    {
        // Acts only on the frame hover flips; when hover ends, a selected object keeps the
        // highlight.
        if (onMouse != bgOnMouse.bgOnMouse && bgOnMouse.bgOnMouse)
        {
            onMouse = true;
            this.renderer.material = currentMatMouse;
        }
        else if (onMouse != bgOnMouse.bgOnMouse && !bgOnMouse.bgOnMouse)
        {
            onMouse = false;
            this.renderer.material = bgSelection.bgSelected ? currentMatMouse : currentMatNoMouse;
        }

        // Selection changes wait while the pointer is over the object: selected stays stale, and
        // the mismatch is applied on the first frame after hover ends.
        if (selected != bgSelection.bgSelected && bgSelection.bgSelected && !bgOnMouse.bgOnMouse)
        {
            selected = true;
            this.renderer.material = currentMatMouse;
        }
        else if (selected != bgSelection.bgSelected && !bgSelection.bgSelected && !bgOnMouse.bgOnMouse)
        {
            selected = false;
            this.renderer.material = currentMatNoMouse;
        }
    }

}
