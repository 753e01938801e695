/*
 * Fades this membrane's normal-view material depending on whether the camera is inside the cell.
 * Once isLevelOk holds, Update caches the material's colour a single time and starts
 * DetectIfIamInCell, which updates onCell every second. From then on, Update snaps alpha to 1
 * inside, runs FadeOut outside, and restores alpha 1 on entering the normal visor.
 */
using UnityEngine;
using System.Collections;

public class MembranaTransControl : MonoBehaviour
{
	private Camera mainCamera;
	private LayerMask layerMaskMembranaExt;
	private bool onCell;
	private float alpha;
	private Material materialRelated;
	private Color currentColor;
	private float R;
	private float G;
	private float B;
	private bool onFadeOut;
	private VisorControl visorControl;
	private VisorSwitchMaterial visorSwitchMaterial;
	private bool normalVisor;
	private MasterLevel masterLevel;
	private bool varsInitialized;

	void Start ()
	{
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;

		mainCamera = Camera.mainCamera;
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		visorSwitchMaterial = (VisorSwitchMaterial)gameObject.GetComponent(typeof(VisorSwitchMaterial));
	}

	void Update ()
	{
		if (!masterLevel.isLevelOk)
		{
			return;
		}

		if (!varsInitialized)
		{
			// The colour is changed on this Material object itself, so any renderer sharing it
			// changes too.
			materialRelated = visorSwitchMaterial.normal;

			layerMaskMembranaExt = 1 << LayerMask.NameToLayer("Membrana_ext");
			currentColor = materialRelated.color;
			R = currentColor.r;
			G = currentColor.g;
			B = currentColor.b;
			alpha = currentColor.a;
			StartCoroutine(DetectIfIamInCell());

			varsInitialized = true;
		}

		// Inside the cell opacity jumps straight to 1; outside, onFadeOut stops a second FadeOut
		// from starting while one runs.
		if (onCell && alpha != 1.0f)
		{
			alpha = 1.0f;
			materialRelated.color = new Color(R, G, B, alpha);;
		}
		else if (!onCell && alpha != 0.0f && !onFadeOut)
		{
			StartCoroutine(FadeOut());
		}

		if (!normalVisor && visorControl.eVisorSelected == VisorController.NORMAL)
		{
			alpha = 1.0f;
			materialRelated.color = new Color(R, G, B, alpha);
			normalVisor = true;
		}
		else if (normalVisor && visorControl.eVisorSelected != VisorController.NORMAL)
		{
			normalVisor = false;
		}
	}
	
	IEnumerator DetectIfIamInCell ()
	{
		while (true)
		{
			// The cell's centre is the world origin; a ray from the camera that reaches it without
			// hitting "Membrana_ext" means the camera is inside.
			float distance = Vector3.Distance(mainCamera.transform.position, Vector3.zero);//Deteccion de centro de la celula
			if (!Physics.Raycast(mainCamera.transform.position, (Vector3.zero - mainCamera.transform.position).normalized, distance, layerMaskMembranaExt))
			{
				onCell = true;
			}
			else
			{
				onCell = false;
			}

			yield return new WaitForSeconds(1);
		}
	}

	IEnumerator FadeOut()
	{
		onFadeOut = true;

		var time = 1f;
		float count;
		
		// Fades only from full opacity: t falls from 1 to 0 over one second, so alpha is 0.5 at
		// half a second. Lerp clamps the last negative t, ending at 0.
		if (alpha == 1)
		{
			count = time;
			var initcount = count;
			
			while (count > 0)
			{
				count -= Time.deltaTime;
				alpha = Mathf.Lerp(0, 1, count / initcount);
				materialRelated.color = new Color(R, G, B, alpha);
				yield return 0;
			}
		}

		yield return 0;

		materialRelated.color = new Color(R, G, B, alpha);
		onFadeOut = false;
	}
}
