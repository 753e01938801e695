using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class VIRSetPlasmaticLayer : MonoBehaviour
{
	private bool inTheCell = false; // De primeras todavia no estan en topo de la cel (les queda toldo lo del main)
	private LayerMask layerMask;
	
	private GameObject virus_ball;
	
	void Start ()
	{
		// Chapo esto, que si ya son del main no tienen la bola
		try {
			virus_ball = transform.FindChild("virus_ball").gameObject;
			virus_ball.active = false;
		} catch {
			inTheCell = true;
		}
		
		layerMask = 1 << LayerMask.NameToLayer("Membrana_ext");
		
		StartCoroutine(CheckOnCell());
	}
	
	IEnumerator CheckOnCell()
   	{
		// En caso de que ya tuvieran la bola de inicio, veo si con el raycast detecto que ya esta fuera y le activo el eliminar (ya basta con que le llegue uno)
		while(!inTheCell)
		{
			if (virus_ball != null)
			{
				// Same test as VIROnCell: no membrane hit toward the origin means the virus is
				// inside.
				if(!Physics.Raycast(transform.position, (Vector3.zero - transform.position).normalized, Vector3.Distance(transform.position, Vector3.zero), layerMask))
				{
					virus_ball.active = true;
					StartCoroutine(DestroyPlasmaticLayer());
					
					// Me lo guardo en TRUE para que deje de revisar, ya no lo volvera a poner en false.
					inTheCell = true;
					// Runs once. inTheCell stays true afterwards.
					break;
				}
			}
			
			yield return new WaitForSeconds(1);
		}
		
   	}
	
	IEnumerator DestroyPlasmaticLayer ()
	{
		// No hace falta chequear el raycast porq esto se lanza siempre cuando deixa una CELULA
		// Por ser un EMIT instantaneo con tiempo de vida (esta hardcodeado pero bueh..)
		yield return new WaitForSeconds(7);
		
		// Elimino el componente directamente
		UnityEngine.Object.DestroyImmediate(virus_ball);
	}
}
