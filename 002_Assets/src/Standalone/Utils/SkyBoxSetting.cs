using UnityEngine;

/// <summary>
/// Keeps the scene skybox material and tint in step with the active visor.
/// </summary>
public class SkyBoxSetting : MonoBehaviour 
{
	private Material currentSkyBoxMaterial;
	private Color currentSkyBoxTint;
	
	public SkyBoxVisor skyBoxVisor;
	private bool onMicroscopy = false;
	private bool onNormal = false;
	private bool onEnergy = false;
	private bool onMolecules = false;
	
	public Material microscopicSkyBoxMat;
	public Color microscopicTint;
	public Material normalSkyBoxMat;
	public Color normalTint;
	public Material energySkyBoxMat;
	public Color energyTint;
	public Material moleculesSkyBoxMat;
	public Color moleculesTint;
	
	private VisorControl visorControl;	// Archivo VisorControl
	
	void Start() 
	{
		// Needs an active object named VisorControlGO with a VisorControl component, which Start
		// and every Update read.
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		
		CheckVisor();
	}

	void Update()
	{
		// CheckVisor runs first so the switch below sees this frame's visor.
		CheckVisor();
		
		SkyBoxController();
	}
	
	/************************************************************

		- SkyBoxController()
		
		- Controla la aplicación de los Materiales de Skybox 
		  de la escena
		- Cambia el material y el color del Skybox según el 
		  visor seleccionado

	************************************************************/
	void SkyBoxController() 
	{
		// Adaptar el Skybox Material según la Escena
		// Se actualiza si es necesario
		if ( currentSkyBoxMaterial != null && RenderSettings.skybox != currentSkyBoxMaterial ) 
		{
			// The material picked by the switch further down is only applied on the next frame,
			// because this check runs before it.
			RenderSettings.skybox = currentSkyBoxMaterial; // Apply Skybox Material
			
		}
		// Adaptar el Skybox según el Visor Normal
		if ( RenderSettings.skybox != null && onNormal ) 
		{
			// The normal tint is set again every frame while the normal visor is on, overwriting
			// any other change to this material's _Tint.
			RenderSettings.skybox.SetColor("_Tint", currentSkyBoxTint);
		}
		// Cambiar color del Skybox: Microscopic Visor
     	if (skyBoxVisor == SkyBoxVisor.microscopic && !onMicroscopy) 
		{
			// Each branch runs once per visor change; its flag blocks repeats until another visor
			// clears it.
			microscopicSkyBoxMat.SetColor("_Tint", microscopicTint);
			currentSkyBoxMaterial = microscopicSkyBoxMat;
			currentSkyBoxTint = microscopicTint;

			// Exactly one flag is set after any branch, marking the visor already applied.
			onMicroscopy = true;
			onNormal = false;
			onEnergy = false;
			onMolecules = false;
		}
		else if (skyBoxVisor == SkyBoxVisor.normal && !onNormal) 
		{
			normalSkyBoxMat.SetColor("_Tint", normalTint);
			currentSkyBoxMaterial = normalSkyBoxMat;
			currentSkyBoxTint = normalTint;

			onMicroscopy = false;
			onNormal = true;
			onEnergy = false;
			onMolecules = false;
		}
		else if (skyBoxVisor == SkyBoxVisor.energy && !onEnergy) 
		{
			energySkyBoxMat.SetColor("_Tint", energyTint);
			currentSkyBoxMaterial = energySkyBoxMat;
			currentSkyBoxTint = energyTint;

			onMicroscopy = false;
			onNormal = false;
			onEnergy = true;
			onMolecules = false;
		}
		else if (skyBoxVisor == SkyBoxVisor.molecules && !onMolecules) 
		{
			moleculesSkyBoxMat.SetColor("_Tint", moleculesTint);
			currentSkyBoxMaterial = moleculesSkyBoxMat;
			currentSkyBoxTint = moleculesTint;
			
			onMicroscopy = false;
			onNormal = false;
			onEnergy = false;
			onMolecules = true;
		}
	}
	/************************************************************

		- CheckVisor()
		
		- Verifica el visor que está siendo usado
		- Verifica el visor que ha sido seleccionado
		- Cambia el estado del visor (skyBoxVisor)

	************************************************************/
	void CheckVisor() 
	{

		// With no visor flag set, skyBoxVisor keeps its previous value, first the one set in the
		// inspector.
		if ( visorControl.visorNormalActive && skyBoxVisor != SkyBoxVisor.normal ) 
		{
			skyBoxVisor = SkyBoxVisor.normal;
		} 
		else if ( visorControl.visorGrayActive && skyBoxVisor != SkyBoxVisor.microscopic ) 
		{
			skyBoxVisor = SkyBoxVisor.microscopic;
		}
		else if ( visorControl.visorEnergyActive && skyBoxVisor != SkyBoxVisor.energy ) 
		{
			skyBoxVisor = SkyBoxVisor.energy;
		}
		else if ( visorControl.visorMoleculesActive && skyBoxVisor != SkyBoxVisor.molecules ) 
		{
			skyBoxVisor = SkyBoxVisor.molecules;
		}

	}
}
