/*
 * Keeps the scene skybox matched to whichever visor mode VisorControl reports as active. Each
 * frame, CheckVisor first copies the active visor flag into skyBoxVisor. SkyBoxController then
 * swaps in the matching material and tint once per mode change, which the four on* flags track. It
 * also puts the stored material back whenever something else replaced RenderSettings.skybox.
 */
using UnityEngine;

public class SkyBoxSetting : MonoBehaviour
{

	private Material currentSkyBoxMaterial;
	private Color currentSkyBoxTint;
	private VisorControl visorControl;
	public SkyBoxVisor skyBoxVisor;
	/// <summary>
	/// After the first switch exactly one of these is true, so each material swap runs only once
	/// per mode change.
	/// </summary>
	private bool onMicroscopy, onNormal, onEnergy, onMolecules;
	public Material microscopicSkyBoxMat;
	public Color microscopicTint;
	public Material normalSkyBoxMat;
	public Color normalTint;
	public Material energySkyBoxMat;
	public Color energyTint;
	public Material moleculesSkyBoxMat;
	public Color moleculesTint;
	

	void Start ()
	{
		// Needs a scene object named VisorControlGO that carries VisorControl; without it this
		// line throws and CheckVisor cannot read the flags.
		visorControl = GameObject.Find ("VisorControlGO").GetComponent (typeof(VisorControl)) as VisorControl;	
		CheckVisor ();
	}

	void Update ()
	{
		CheckVisor ();
		SkyBoxController ();
	}
	

	private void SkyBoxController ()
	{
		//Restaura automatico el ultimo skybox
		if (currentSkyBoxMaterial != null && RenderSettings.skybox != currentSkyBoxMaterial) {
			RenderSettings.skybox = currentSkyBoxMaterial;
		}
		//Restaura automatico el color del ultimo skybox
		if (RenderSettings.skybox != null && onNormal) {
			RenderSettings.skybox.SetColor ("_Tint", currentSkyBoxTint);
		}

		// Example: moving from normal to energy clears onNormal and sets onEnergy, so the energy
		// branch runs once and is skipped on later frames.
		if (skyBoxVisor == SkyBoxVisor.microscopic && !onMicroscopy) {
			microscopicSkyBoxMat.SetColor ("_Tint", microscopicTint);
			currentSkyBoxMaterial = microscopicSkyBoxMat;
			currentSkyBoxTint = microscopicTint;
			onMicroscopy = true;
			onNormal = false;
			onEnergy = false;
			onMolecules = false;
			

		} else if (skyBoxVisor == SkyBoxVisor.normal && !onNormal) {
			normalSkyBoxMat.SetColor ("_Tint", normalTint);
			currentSkyBoxMaterial = normalSkyBoxMat;
			currentSkyBoxTint = normalTint;
			onMicroscopy = false;
			onNormal = true;
			onEnergy = false;
			onMolecules = false;
			

		} else if (skyBoxVisor == SkyBoxVisor.energy && !onEnergy) {
			energySkyBoxMat.SetColor ("_Tint", energyTint);
			currentSkyBoxMaterial = energySkyBoxMat;
			currentSkyBoxTint = energyTint;
			onMicroscopy = false;
			onNormal = false;
			onEnergy = true;
			onMolecules = false;

		} else if (skyBoxVisor == SkyBoxVisor.molecules && !onMolecules) {
			moleculesSkyBoxMat.SetColor ("_Tint", moleculesTint);
			currentSkyBoxMaterial = moleculesSkyBoxMat;
			currentSkyBoxTint = moleculesTint;
			onMicroscopy = false;			
			onNormal = false;
			onEnergy = false;
			onMolecules = true;

		}
	}
	

	private void CheckVisor ()
	{
		// The flags are tested in this order, so if several are true, normal wins over
		// microscopic, then energy, then molecules.
		if (visorControl.visorNormalActive && skyBoxVisor != SkyBoxVisor.normal) {
			skyBoxVisor = SkyBoxVisor.normal;
		} else if (visorControl.visorGrayActive && skyBoxVisor != SkyBoxVisor.microscopic) {
			skyBoxVisor = SkyBoxVisor.microscopic;
		} else if (visorControl.visorEnergyActive && skyBoxVisor != SkyBoxVisor.energy) {
			skyBoxVisor = SkyBoxVisor.energy;
		} else if (visorControl.visorMoleculesActive && skyBoxVisor != SkyBoxVisor.molecules) {
			skyBoxVisor = SkyBoxVisor.molecules;
		}
	}

}
