/*
 * Tracks whether a virus is inside the cell and switches its selectability to match. A coroutine
 * checks every two seconds by casting a ray toward the world origin against the outer-membrane
 * layer, and Update reacts only when that result changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VIROnCell : MonoBehaviour
{
	private LayerMask layerMaskMembranaExt;
	
	public bool onCell;
	
	private BGSelection bgSelection;
	private BGOnMouse bgOnMouse;
	
	/// <summary>
	/// Starts true, so a virus first found inside changes nothing, while one found outside is
	/// switched off at once.
	/// </summary>
	private bool propertiesEnabled = true;
	
	void Start ()
	{
		
		layerMaskMembranaExt = 1 << LayerMask.NameToLayer("Membrana_ext");
		bgSelection = gameObject.GetComponent(typeof(BGSelection)) as BGSelection;
		bgOnMouse = gameObject.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
		
		StartCoroutine(DetectIfIamInCell());
	}
	
	void Update ()
	{
		if (onCell && !propertiesEnabled)
		{
			InCell();
			propertiesEnabled = true;
		}
		else if (!onCell && propertiesEnabled)
		{
			OutOfCell();
			propertiesEnabled = false;
		}
	}
	
	IEnumerator DetectIfIamInCell ()
	{
		while(true)
		{
			var distance = Vector3.Distance(transform.position, Vector3.zero);
			// The ray stops at the origin, so only membrane lying between the virus and the centre
			// counts; no hit means inside.
			if (!Physics.Raycast(transform.position, (Vector3.zero - transform.position).normalized, distance, layerMaskMembranaExt))
			{
				onCell = true;
			}
			else
			{
				onCell = false;
			}
			yield return new WaitForSeconds(2);
		}
	}
	
	private void OutOfCell()
	{
		bgSelection.enabled = false;
		bgOnMouse.enabled = false;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Default"), gameObject);
	}
	
	private void InCell()
	{
		bgSelection.enabled = true;
		bgOnMouse.enabled = true;
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("BadGuys"), gameObject);
	}
}
