/*
 * Keeps Unity's global fog in step with the active visor. CheckVisor maps VisorControl's flags to
 * fogVisor, and FogController loads the matching colour and density preset once per switch and
 * writes the cached values into RenderSettings every frame. Because FogController runs before
 * CheckVisor, and writes before it loads, a visor change reaches RenderSettings two frames later.
 * On the first frame RenderSettings receives the zeroed default colour and density.
 */
using UnityEngine;

public class FogSettings : MonoBehaviour {

    public bool enableFog;
    private Color currentColorFog;
    private float currentDensityFog;

    public FogVisor fogVisor;
    private bool onMicroscopy, onNormal, onEnergy, onMolecules;

    public Color microscopicColor;
    public float microscopicDensity;
    public Color normalColor;
    public float normalDensity;
    public Color energyColor;
    public float energyDensity;
    public Color moleculesColor;
    public float moleculesDensity;

    private VisorControl visorControl;
    
    void Start()
    {
        visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
    }

	void Update()
    {
        FogController();
        CheckVisor();
	}

    void FogController()
    {
        if (enableFog && !RenderSettings.fog)
            RenderSettings.fog = true;
        else if (!enableFog && RenderSettings.fog)
            RenderSettings.fog = false;

        // Writing every frame overrides any fog colour or density set elsewhere.
        if (RenderSettings.fogColor != currentColorFog)
            RenderSettings.fogColor = currentColorFog;

        if (RenderSettings.fogDensity != currentDensityFog)
            RenderSettings.fogDensity = currentDensityFog;

        // The on flags make each preset load only on a switch, so editing a preset's values while
        // it is active has no effect until another visor is chosen and this one is chosen again.
        if (fogVisor == FogVisor.microscopic && !onMicroscopy)
        {
            currentColorFog = microscopicColor;
            currentDensityFog = microscopicDensity;
            onMicroscopy = true;
            onNormal = false;
            onEnergy = false;
            onMolecules = false;
        }
        else if (fogVisor == FogVisor.normal && !onNormal)
        {
            currentColorFog = normalColor;
            currentDensityFog = normalDensity;
            onMicroscopy = false;
            onNormal = true;
            onEnergy = false;
            onMolecules = false;
        }
        else if (fogVisor == FogVisor.energy && !onEnergy)
        {
            currentColorFog = energyColor;
            currentDensityFog = energyDensity;
            onMicroscopy = false;
            onNormal = false;
            onEnergy = true;
            onMolecules = false;
        }
        else if (fogVisor == FogVisor.molecules && !onMolecules)
        {
            currentColorFog = moleculesColor;
            currentDensityFog = moleculesDensity;
            onMicroscopy = false;
            onNormal = false;
            onEnergy = false;
            onMolecules = true;
        }
    }

    void CheckVisor()
    {
        // If several visor flags are set, normal wins, then gray as microscopic, then energy, then
        // molecules; with none set, fogVisor keeps its value.
        if (visorControl.visorNormalActive && fogVisor != FogVisor.normal)
            fogVisor = FogVisor.normal;
        else if (visorControl.visorGrayActive && fogVisor != FogVisor.microscopic)
            fogVisor = FogVisor.microscopic;
        else if (visorControl.visorEnergyActive && fogVisor != FogVisor.energy)
            fogVisor = FogVisor.energy;
        else if (visorControl.visorMoleculesActive && fogVisor != FogVisor.molecules)
            fogVisor = FogVisor.molecules;
    }
}
