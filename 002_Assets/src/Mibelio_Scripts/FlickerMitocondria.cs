/*
 * Flickers a child renderer of a mitochondria between two energy materials from
 * VisorControl.EnergyLevels. The material pair is picked by the parent TransformGlucosaToATP's
 * saveMitocondria level. The component turns itself off if that script is disabled at Start.
 * Update tracks the level and pauses the flicker unless the parent's visor is 2. In visors 0, 1
 * and 3, it shows the visor's own material instead. A coroutine waits until a material pair exists
 * and then loops until the level reaches 2.
 */
using UnityEngine;
using System.Collections;

public class FlickerMitocondria : MonoBehaviour {
	
	//Clase que hace un titileo en la mitocondria cargada
	
	GameObject parentMitocondria;
	TransformGlucosaToATP transformGlucosaToATP;
	VisorControl 		  visorControl;
	VisorSwitchMaterial   visorSwitchMaterial;
	
	Material currentEnergyMat;
	Material flickerEnergyMat;
	
	bool pauseFlicker = false;
	/// <summary>
	/// Starts at -1 so the first Update always sees a change and picks materials.
	/// </summary>
	int mitocondriaLevel = -1;
	

	void Start () 
	{
		parentMitocondria = transform.parent.gameObject;
		transformGlucosaToATP = parentMitocondria.GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP;	
		if(!transformGlucosaToATP.enabled)
		{
			enabled = false;
			return;
		}
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		visorSwitchMaterial = parentMitocondria.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		
		StartCoroutine(FlickerAnimation());	
	}

	void Update () 
	{
		CurrentEnergyMaterial();
		CurrentVisor();	
	}
	
	void CurrentEnergyMaterial()
	{
		// Level 0 uses EnergyLevels[0] as the base and [3] as the flicker; level 1 uses [3] and
		// [6]. Other levels leave the materials as they are.
		if(transformGlucosaToATP.saveMitocondria != mitocondriaLevel)
		{
			mitocondriaLevel = transformGlucosaToATP.saveMitocondria;
			if(mitocondriaLevel == 0)
			{
				currentEnergyMat = visorControl.EnergyLevels[0];
				flickerEnergyMat = visorControl.EnergyLevels[3];
			}
			else if(mitocondriaLevel == 1)
			{
				currentEnergyMat = visorControl.EnergyLevels[3];
				flickerEnergyMat = visorControl.EnergyLevels[6];
			}
			else if(mitocondriaLevel == 2)
			{
				// mitocondriaLevel is already 2 at this point, which ends the animation loop.
				enabled = false;
			}
		}
	}
	
	void CurrentVisor()
	{
		if(visorSwitchMaterial.actualVisor == 0)
		{
			if(renderer.material != visorSwitchMaterial.gray)
			{
				renderer.material = visorSwitchMaterial.gray;
				pauseFlicker = true;
			}
		}
		else if(visorSwitchMaterial.actualVisor == 1)
		{
			if(renderer.material != visorSwitchMaterial.normal)
			{
				renderer.material = visorSwitchMaterial.normal;
				pauseFlicker = true;
			}
		}
		else if(visorSwitchMaterial.actualVisor == 2)
		{
			pauseFlicker = false;
		}
		else if(visorSwitchMaterial.actualVisor == 3)
		{
			if(renderer.material != visorSwitchMaterial.molecular)
			{
				renderer.material = visorSwitchMaterial.molecular;
				pauseFlicker = true;
			}
		}
	}
	
	
	IEnumerator FlickerAnimation()
	{
		// Waits frame by frame until level 0 or 1 has set both materials.
		while(currentEnergyMat == null || flickerEnergyMat == null)
		{
			yield return 0;
		}
		
		float timeRandom = 0;
		int repeatFlicker = 1;
		while(mitocondriaLevel < 2)
		{
			renderer.material = currentEnergyMat;
			
			// Integer overload with an exclusive maximum, so the pause between bursts is 1 second.
			timeRandom = Random.Range(1, 2);
			yield return new WaitForSeconds(timeRandom);
			// Each cycle runs 0 to 3 bursts of flicker, base and flicker, with 0.01 to 0.05 s
			// between steps. A pause is checked before every change.
			repeatFlicker = Random.Range(0, 4);
			for(int i = 0; i < repeatFlicker; i++)
			{
				if(pauseFlicker) break;
				
				renderer.material = flickerEnergyMat;
				timeRandom = Random.Range(0.01f, 0.05f);
				yield return new WaitForSeconds(timeRandom);
				
				if(pauseFlicker) break;
				renderer.material = currentEnergyMat;
				timeRandom = Random.Range(0.01f, 0.05f);
				yield return new WaitForSeconds(timeRandom);	
				
				if(pauseFlicker) break;
				renderer.material = flickerEnergyMat;
				timeRandom = Random.Range(0.01f, 0.05f);
				yield return new WaitForSeconds(timeRandom);
				
				if(pauseFlicker) break;		
			}
			// While another visor is active, the renderer keeps the visor material until visor 2
			// clears pauseFlicker.
			while(pauseFlicker)
			{
				yield return 0;
			}
		}
	}
}
