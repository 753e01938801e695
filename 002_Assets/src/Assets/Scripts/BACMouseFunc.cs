/*
 * Swaps this renderer between a plain and a highlighted material, driven by hover and selection on
 * the grandparent's BGOnMouse and BGSelection. Start fetches these components and the three base
 * materials from this object's VisorSwitchMaterial in one pass, so all of them must exist by then.
 * Each frame, the material pair is picked by visor number, then the renderer is repainted only
 * when hover or selection changes.
 */
using UnityEngine;

public class BACMouseFunc : MonoBehaviour
{
    Material currentNormal;
    Material currentEnergy;
    Material currentMolecular;

    //Esferas mouse-rayCast
    public Material mouseNormal;
    public Material mouseEnergy;
    public Material mouseMolecular;

    Material currentMatNoMouse;
    Material currentMatMouse;
    VisorSwitchMaterial visorSwitchMaterial;
    /// <summary>
    /// 0 matches no visor, so the first Update always loads a pair when actualVisor is 1 to 3; any
    /// other value leaves both materials null.
    /// </summary>
    int currentVisor = 0;

    BGOnMouse bgOnMouse;
    BGSelection bgSelection;

    bool onMouse = false;
    bool selected = false;

    // Use this for initialization
    void Start()
    {
        visorSwitchMaterial = gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;

        bgOnMouse = transform.parent.parent.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
        bgSelection = transform.parent.parent.GetComponent(typeof(BGSelection)) as BGSelection;

        currentNormal = visorSwitchMaterial.normal;
        currentEnergy = visorSwitchMaterial.energy;
        currentMolecular = visorSwitchMaterial.molecular;

    }

    // Update is called once per frame
    void Update()
    {
        // A visor change alone updates the pair but does not repaint until the next hover or
        // selection change.
        CurrectCurrentMat();
        CheckMouse();
    }

    void CurrectCurrentMat()
    {
        // The pair is reloaded only on the frame the visor number changes.
        if(currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor == 1)
        {
            currentVisor = 1;
            currentMatNoMouse = currentNormal;
            currentMatMouse = mouseNormal;
        }
        else if (currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor == 2)
        {
            currentVisor = 2;
            currentMatNoMouse = currentEnergy;
            currentMatMouse = mouseEnergy;
        }
        else if (currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor == 3)
        {
            currentVisor = 3;
            currentMatNoMouse = currentMolecular;
            currentMatMouse = mouseMolecular;
        }
    }

    void CheckMouse()
    {
        // The material is written only on the frame hover flips; when hover ends, a selected
        // object keeps the highlight.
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

        // Selection changes wait while the object is hovered: selected stays stale, and the
        // mismatch is applied once hover ends.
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
