/*
 * Each time updateData is set, this layer's renderer is enabled only if visor 3 is selected, and
 * the molecular material's alpha cutoff follows healthPercentRestored.
 */
using Bidimensional;
using UnityEngine;
using Stealth;


public class OrganelleLayer_pro : MonoBehaviour
{
		public float healthPercentRestored;
		public bool updateData;
		VisorControl visorControl;
		VisorSwitchMaterial visorSwitchMaterial;

		void Start ()
		{
				visorControl = GameObject.Find ("VisorControlGO").GetComponent (typeof(VisorControl)) as VisorControl;
				visorSwitchMaterial = gameObject.GetComponent (typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
		}

		void Update ()
		{
				if (updateData) {
						UpdateData ();
						updateData = false;
				}
		}

		void UpdateData ()
		{
				MaterialEffect ();
		}
	
		void MaterialEffect ()
		{
				if (visorControl.visorSelected != 3)
						gameObject.renderer.enabled = false;
				else
						gameObject.renderer.enabled = true;

				// The cutoff is one minus the restored fraction, so 1 restored gives 0 and 0
				// restored gives 1.
				visorSwitchMaterial.molecular.SetFloat ("_Cutoff", 1.0f - healthPercentRestored);
		}
}
