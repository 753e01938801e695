using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one virus through its multiply sequence: it goes toward the core, clones itself, and both
/// copies travel back out along a fresh inverse path.
/// </summary>
public class VIRMultiply : MonoBehaviour
{
	// Public
	public bool canMultiply;
	
	// Private
	private bool toOutside;
	/// <summary>
	/// Set true when the outbound trip starts. Nothing in this class sets it back to false.
	/// </summary>
	public bool onOutsideWay;
	
	private SplineController splineController;
	private SplineInterpolator splineInterpolator;
	private GameObject model;
	private VIRRotation virRotation;
	private GameObject virCollider;
	private BGSelection bgSelection;
	private VIRUbication virUbication;
	
	/// <summary>
	/// Template path. Each outbound trip instantiates its own copy of it.
	/// </summary>
	public GameObject pathWayInverse;
	private GameObject wayParents;
	
	private GameObject soundMultiply;
	
	// References
	public AppearVirus appearVirusReference;
	
	/// <summary>
	/// Needs children "model", "virus_collider" and "VirDuplicated_snd". If one is missing,
	/// .gameObject throws here.
	/// </summary>
	void Start ()
	{
		splineController = gameObject.GetComponent(typeof(SplineController)) as SplineController;
		splineInterpolator = gameObject.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		model = gameObject.transform.FindChild("model").gameObject;
		virRotation = gameObject.GetComponent(typeof(VIRRotation)) as VIRRotation;
		virCollider = gameObject.transform.FindChild("virus_collider").gameObject;
		bgSelection = gameObject.GetComponent(typeof(BGSelection)) as BGSelection;
		virUbication = gameObject.GetComponent(typeof(VIRUbication)) as VIRUbication;
		wayParents = GameObject.Find("WaysVirus");
		soundMultiply = gameObject.transform.FindChild("VirDuplicated_snd").gameObject;
	}
	
	void Update ()
	{
		if (canMultiply)
		{
			// Cleared right away so one request starts exactly one sequence.
			canMultiply = false;
			// The splines are off so they don't overwrite the positions the coroutine sets.
			splineController.enabled = false;
			splineInterpolator.enabled = false;
			StartCoroutine(ToCoreAnimation());
			
			OleadasVirusControll ovc = GameObject.Find("VirusesGO").GetComponent(typeof(OleadasVirusControll)) as OleadasVirusControll;
			// The clone made later counts toward the current wave's total.
			ovc.virusesTotalCurrentOleada += 1;
		}
		
		if (toOutside)
		{
			toOutside = false;
			StartCoroutine(ToOutsideAnimation());
		}
	}
	
	IEnumerator ToCoreAnimation()
   	{
    	model.animation.Play("explotion");
		
		// Desactivo algunas propiedades
		virRotation.toCore = true;
		// Off during the trip and turned back on in ToOutsideAnimation.
		virCollider.active = false;
		bgSelection.bgSelected = false;
		virUbication.enabled = false;
		
		// Espero a que acabe la animacion
		yield return new WaitForSeconds(model.animation["explotion"].clip.length);
		
		// Interpolo hacia el core
		float looptime = 2.0f;
		Vector3 startPoint = transform.position;
		// 20 units toward (1,1,1). For example, a start of (21,1,1) gives an end of (1,1,1). If
		// the virus already sits at (1,1,1), the direction is zero and it stays put.
		Vector3 endPoint = transform.position + (new Vector3(1, 1, 1) - transform.position).normalized * 20.0f;
		while(looptime > 0.0f)
		{
			looptime -= Time.deltaTime;
			// t runs from 1 down to 0 over 2 s. Lerp clamps a negative last step, so the virus
			// ends exactly on endPoint.
			transform.position = Vector3.Lerp(endPoint, startPoint, ( looptime / 2.0f) );
			yield return 0;
		}
		
		// Activo el flag de toOutside, que es el que lanza la respectiva funcion
		virRotation.toCore = false;
		virRotation.toOutside = true;
		
		// Me añado la fuerza de emision (al centro de la celula)
		// No es un waypoint, pero es un spline que apunta justo en direccion contraria a
		// el centro de la celula (eje -Z)
		gameObject.AddComponent(typeof(VIRForceOnCell));
		
		// Duplico el virus y lo lanzo
		GameObject virDuplicated = Instantiate(gameObject) as GameObject;
		virDuplicated.transform.parent = transform.parent;
		
		// Registro el virus duplicado en el array de virus "controlados" del appearVirus
		appearVirusReference.virusesReferencesArray.Add(virDuplicated);
		
		
		// El viruys original deja de atacar
		// Se usa porq se pierde la notificacion ya que el splinecontroller deja de estar "enabled"
		VIRAttackCell vac = gameObject.GetComponent(typeof(VIRAttackCell)) as VIRAttackCell;
		vac.imAttackNow = true;
		
		// Llamo a la funcion toOutside
		// No uso la de aqui y como en el otro sentido solo desde actualizacion por limitarlo a una unica vez, uso esta
		VIRMultiply vm = virDuplicated.GetComponent(typeof(VIRMultiply)) as VIRMultiply;
		// The clone's own Update then starts its outbound trip once.
		vm.toOutside = true;
		
		// The integer overload excludes the maximum, so the wait is 2 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(2, 3));
		
		// Finalmente le meto el salto exterior pero en el otro sentido
		toOutside = true;
   	}
	
	public IEnumerator ToOutsideAnimation()
   	{
		onOutsideWay = true;
		
		// Me dupliko el waypoint para que no se desmonte el que tiene todo el virus
		GameObject myNewWayParent = Instantiate(pathWayInverse, pathWayInverse.transform.position, pathWayInverse.transform.rotation) as GameObject;
		
		myNewWayParent.transform.parent = wayParents.transform;
		
		// Meto todo esto en un par de bloques
		{
			// In inverse order, "Sphere00" is the last node. The virus flies there before the
			// spline takes over.
			GameObject lastWayPoint = myNewWayParent.transform.FindChild("Sphere00").gameObject; // El ultimo nodo es este (en sentido inverso)
			
			// Sonido
			soundMultiply.audio.Play();
			
			float looptime = 2.0f;
			Vector3 startPoint = transform.position;
			Vector3 endPoint = lastWayPoint.transform.position;
			while(looptime > 0.0f)
			{
				looptime -= Time.deltaTime;
				transform.position = Vector3.Lerp(endPoint, startPoint, ( looptime / 2.0f) );
				yield return 0;
			}
		}
		
		// "Desbloqueo" la animacion de waypoints y vuelvo a sincronizar la animacion a 0
		model.animation["explotion"].speed = -1f;
		model.animation["explotion"].time = model.animation["explotion"].length;
		model.animation.Play("explotion");
		
		// Activo el collider y posibles activaciones que irian durante el desplazamiento
		virCollider.active = true;
		virUbication.enabled = true;
		
		// Activo el spline y el path random relacionado con el virus
		// Le establezco su waypoint random
		splineController.SplineRoot = myNewWayParent;
		// Finalmente habilito los controladores
		splineController.enabled = true;
		splineInterpolator.enabled = true;
		
		// Activo el flag de multipl inicil de los virus
		// Este flag tmb es usado en el VirAttackCell pero en otro sentido, para tema de audios
		splineController.multiStart = true;
		
		// After one second, the random rotation in VIRRotation is allowed again.
		yield return new WaitForSeconds(1);
		
		// Desactivo bajo flag
		virRotation.toOutside = false;
   	}
}
