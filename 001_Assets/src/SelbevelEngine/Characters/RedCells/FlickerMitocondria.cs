/*
 * Makes a mitochondrion's child renderer flicker between two energy materials, choosing the pair
 * from the parent's TransformGlucosaToATP level. Update picks the pair and follows the parent's
 * visor, and the coroutine plays the flicker, pausing while a visor other than 2 sets a fixed
 * material. The component switches itself off if the parent converter is disabled at Start or if
 * the level reaches 2.
 */
using UnityEngine;
using System.Collections;

public class FlickerMitocondria : MonoBehaviour {
	
	private GameObject parentMitocondria;
	
	private Material currentEnergyMat;
	
	private Material flickerEnergyMat;
	
	private TransformGlucosaToATP transformGlucosaToATP;
	
	private VisorControl visorControl;
	
	/// <summary>
	/// -1 matches no level, so the first Update always loads a material pair.
	/// </summary>
	private int mitocondriaLevel = -1;
	
	private VisorSwitchMaterial visorSwitchMaterial;	
	
	private bool pauseFlicker;

	void Start () {
		parentMitocondria = transform.parent.gameObject;
		transformGlucosaToATP = parentMitocondria.GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP;
		if(transformGlucosaToATP.enabled == false) {
			enabled = false;
			return;
		}
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		visorSwitchMaterial = parentMitocondria.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		
		StartCoroutine(FlickerAnimation());		
	}

	void Update () {
		CurrentEnergyMaterial();
		CurrentVisor();
	}

	void CurrentEnergyMaterial () {
		if (transformGlucosaToATP.saveMitocondria != mitocondriaLevel) {
			mitocondriaLevel = transformGlucosaToATP.saveMitocondria;

			// Levels 0 and 1 index EnergyLevels at 0/3 and 3/6. Level 2 disables this component,
			// and the coroutine's outer loop runs only while the level is below 2.
			if (mitocondriaLevel == 0) {
				currentEnergyMat = visorControl.EnergyLevels[0];
				flickerEnergyMat = visorControl.EnergyLevels[3];
			} else if (mitocondriaLevel == 1) {
				currentEnergyMat = visorControl.EnergyLevels[3];
				flickerEnergyMat = visorControl.EnergyLevels[6];
			} else if (mitocondriaLevel == 2) {		
				enabled = false;
			}
		}
	}

	void CurrentVisor() {
		if (visorSwitchMaterial.actualVisor == 0) {
			if (renderer.material != visorSwitchMaterial.gray) {
				renderer.material = visorSwitchMaterial.gray;
				pauseFlicker = true;
			}			
			return;
		}
		if (visorSwitchMaterial.actualVisor == 1) {
			if (renderer.material != visorSwitchMaterial.normal) {
				renderer.material = visorSwitchMaterial.normal;
				pauseFlicker = true;
			}			
		} else if (visorSwitchMaterial.actualVisor == 2) {
			pauseFlicker = false;
		} else if (visorSwitchMaterial.actualVisor == 3) {
			if (renderer.material != visorSwitchMaterial.molecular) {
				renderer.material = visorSwitchMaterial.molecular;
				pauseFlicker = true;	
			}
		}
	}

	IEnumerator FlickerAnimation() {		
		// Waits frame by frame until Update has chosen both materials.
		while (currentEnergyMat == null || flickerEnergyMat == null) {
			yield return 0;
		}
		float time = 0;
		int doIt = 1;
		while (mitocondriaLevel < 2) {
			renderer.material = currentEnergyMat;
			// With integer arguments the upper bound is exclusive, so this wait is always one
			// second.
			time = Random.Range(1, 2);			
			yield return new WaitForSeconds(time);
			// Gives 0 to 3 bursts, each three quick swaps of 0.01 to 0.05 s ending on the flicker
			// material; a pause breaks out at once.
			doIt = Random.Range(0, 4);
			for(int i = 0; i < doIt; ++i) {
				if (!pauseFlicker) {
					renderer.material = flickerEnergyMat;
					time = Random.Range(0.01f, 0.05f);
					yield return new WaitForSeconds(time);
				} else {
					break;
				}
				if (!pauseFlicker) {
					renderer.material = currentEnergyMat;
					time = Random.Range(0.01f, 0.05f);
					yield return new WaitForSeconds(time);
				} else {
					break;
				}
				if (!pauseFlicker) {
					renderer.material = flickerEnergyMat;
					time = Random.Range(0.01f, 0.05f);
					yield return new WaitForSeconds(time);
				} else {
					break;
				}
			}
			while (pauseFlicker) {
				yield return 0;
			}
		}			
	}
}
