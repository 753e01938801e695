/*
 * Holds the active view mode and applies it to the cell particle sprite. visorSelected (0 gray, 1
 * normal, 2 energy, 3 molecule) is set together with changed; the next Update then mirrors the
 * choice into eVisorSelected and the four flags, which other components poll. It also swaps the
 * particle material and clears changed. Start also signals MasterLevel through visorControlDone.
 */
using UnityEngine;

public class VisorControl : MonoBehaviour 
{	
	public VisorController eVisorSelected;
	
	public int visorSelected = 1; // 0 = GRAY , 1 = NORMAL , 2 = ENERGY , 3 = MOLECULE
	
	public bool visorNormalActive = true;
	public bool visorGrayActive;
	public bool visorEnergyActive;
	/// <summary>
	/// Exactly one of the four flags is true after any handled change.
	/// </summary>
	public bool visorMoleculesActive;
	
	public bool changed;
	
	public Material skyBoxGray;
	public Material skyBoxNormal;
	public Material skyBoxEnergy;
	public Material skyBoxMolecules;
	
	public Material particleCellGray;
	public Material particleCellNormal;
	public Material particleCellEnergy;
	public Material particleCellMolecules;
	
	public Material[] EnergyLevels;
	
	ParticleRenderer particle_cell_sprite;
	
	MasterLevel masterLevel;
	
	void Start () 
	{
		masterLevel = GameObject
			.Find("MasterLevelGO")
			.GetComponent(typeof(MasterLevel)) as MasterLevel;
		
		particle_cell_sprite = GameObject
			.Find("particle_cell_sprite")
			.GetComponent(typeof(ParticleRenderer)) as ParticleRenderer;
		
		// A graphics shader level below 20 (shader model 2.0) switches EnergyLevels to low-end
		// copies.
		if(SystemInfo.graphicsShaderLevel < 20)
		{
	    	SetLowMaterial();
		}
		
		masterLevel.visorControlDone = true;
	}
	
	/// <summary>
	/// Each EnergyLevels entry is replaced by the material of the same name under Low
	/// Materials/Energy_view low in Resources; an entry with no such resource keeps its original
	/// material.
	/// </summary>
	void SetLowMaterial()
	{
		for (int i = 0; i < EnergyLevels.Length; i++)
		{
			string materialName = EnergyLevels[i].name;
			Material MatChange = Resources.Load("Low Materials/Energy_view low/" + materialName) as Material;
			
			if(MatChange != null )
			{
				EnergyLevels[i] = MatChange; 
			}
		}
	}
	
	void Update () 
	{
		// A visorSelected outside 0 to 3 matches no branch, so changed stays true and nothing
		// changes until a valid index is set.
		if (visorSelected == 0 && changed)
		{
			eVisorSelected = VisorController.GRAY;
			
			visorNormalActive = false;
			
			visorGrayActive = true;
			visorEnergyActive = false;
			visorMoleculesActive = false;
			
			SearchChangeVisor(0);
			
			changed = false;
		}
		else if (visorSelected == 1 && changed)
		{
			eVisorSelected = VisorController.NORMAL;
			
			visorNormalActive = true;
			
			visorGrayActive = false;
			visorEnergyActive = false;
			visorMoleculesActive = false;
			
			SearchChangeVisor(1);
			
			changed = false;
		}
		else if (visorSelected == 2 && changed)
		{
			eVisorSelected = VisorController.ENERGY;
			
			visorNormalActive = false;
			
			visorGrayActive = false;
			visorEnergyActive = true;
			visorMoleculesActive = false;
			
			SearchChangeVisor(2);
			
			changed = false;
		}
		else if (visorSelected == 3 && changed)
		{
			eVisorSelected = VisorController.MOLECULE;
			
			visorNormalActive = false;
			
			visorGrayActive = false;
			visorEnergyActive = false;
			visorMoleculesActive = true;
			
			SearchChangeVisor(3);
			
			changed = false;
		}
	}
	
	void SearchChangeVisor(int visor)
	{
		switch (visor)
		{	
			case 0:
				particle_cell_sprite.material = particleCellGray;
				break;
				
			case 1:
				particle_cell_sprite.material = particleCellNormal;
				break;
			
			case 2:
				particle_cell_sprite.material = particleCellEnergy;
				break;
			
			case 3:
				particle_cell_sprite.material = particleCellMolecules;
				break;
		}
				
	}
}
