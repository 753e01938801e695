/*
 * Runs a virus's duplication sequence. Setting canMultiply stops spline movement, counts one more
 * virus in the wave and starts ToCoreAnimation. That coroutine plays explotion, moves the virus 20
 * units toward (1,1,1) over two seconds, clones it and makes the original attack the cell. The
 * clone is flagged toOutside, so its own Update starts ToOutsideAnimation, and the original
 * follows after a wait. ToOutsideAnimation copies pathWayInverse, glides to its first point, plays
 * explotion in reverse and resumes spline movement on the copied path.
 */
using UnityEngine;
using System.Collections;

public class VIRMultiply : MonoBehaviour {
	
	public bool canMultiply;
	private bool toOutside;
	public bool onOutsideWay;
	public GameObject pathWayInverse;
	private SplineController splineController;
	private SplineInterpolator splineInterpolator;
	private GameObject model;
	private VIRRotation virRotation;
	private GameObject virCollider;
	private BGSelection bgSelection;
	private VIRUbication virUbication;
	private GameObject wayParents;
	private GameObject soundMultiply;
	
	// Use this for initialization
	void Start () {
		splineController = this.gameObject.GetComponent(typeof(SplineController)) as SplineController;
		splineInterpolator = this.gameObject.GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		model = (GameObject)this.gameObject.transform.FindChild("model").gameObject;
		virRotation =  this.gameObject.GetComponent(typeof(VIRRotation)) as VIRRotation;
		virCollider = (GameObject)this.gameObject.transform.FindChild("virus_collider").gameObject;
		bgSelection = this.gameObject.GetComponent(typeof(BGSelection)) as BGSelection;
		virUbication = this.gameObject.GetComponent(typeof(VIRUbication)) as VIRUbication;
		wayParents = GameObject.Find("WaysVirus");
		soundMultiply = (GameObject)this.gameObject.transform.FindChild("VirDuplicated_snd").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// The wave total grows by one when duplication starts, accounting for the clone made later
		// in ToCoreAnimation.
		if(canMultiply) {
			canMultiply = false;
			splineController.enabled = false;
			splineInterpolator.enabled = false;	
			StartCoroutine(ToCoreAnimation());
			OleadasVirusControll oleada = GameObject.Find("VirusesGO").GetComponent(typeof(OleadasVirusControll)) as OleadasVirusControll;
			oleada.virusesTotalCurrentOleada++;
		}
		if(toOutside) {
			toOutside = false;	
			StartCoroutine(ToOutsideAnimation());
		}
	}
	
	IEnumerator ToCoreAnimation() {
	
		model.animation.Play("explotion");
		virRotation.toCore = true;
		virCollider.active = false;
		bgSelection.bgSelected = false;
		virUbication.enabled = false;
		// Waiting the full clip length makes the movement start only after the explosion animation
		// finishes.
		yield return new WaitForSeconds(model.animation["explotion"].clip.length);
		
		//Duplicate and move
		float originalTime = 2.0f;
		float time = originalTime;
		Vector3 init = this.transform.position;
		// The destination lies 20 units along the direction from this object toward the point
		// (1,1,1).
		Vector3 final = this.transform.position + (new Vector3(1, 1, 1) - this.transform.position).normalized * 20.0f;
		
		while (time > 0.0f) {
		  time -= Time.deltaTime;
		  // t falls from 1 to 0, so the position goes from init to final; after 0.5 s, t is 0.75
		  // and the virus is 25% of the way. Vector3.Lerp clamps a negative t, so the last frame
		  // lands exactly on final.
		  this.transform.position = Vector3.Lerp(final, init, time / originalTime);
		  yield return 0;
		}
		
		virRotation.toCore = false;
		virRotation.toOutside = true;
		// VIRForceOnCell is added before Instantiate, so the clone, copied from this object, also
		// carries it.
		this.gameObject.AddComponent(typeof(VIRForceOnCell));
		GameObject cloneVirus = Instantiate(this.gameObject) as GameObject;
		cloneVirus.transform.parent =  this.gameObject.transform.parent;
		VIRAttackCell virAttackCell = this.gameObject.GetComponent(typeof(VIRAttackCell)) as VIRAttackCell;
		// Only the original deals the hit; the clone only gets toOutside.
		virAttackCell.imAttackNow = true;
		VIRMultiply virMultiply = cloneVirus.GetComponent(typeof(VIRMultiply)) as VIRMultiply;
		// Setting the clone's field directly makes its own Update start ToOutsideAnimation on the
		// next frame.
		virMultiply.toOutside = true;
		// With integer arguments Random.Range excludes the upper bound, so this waits 2 seconds
		// before the original leaves too.
		yield return new WaitForSeconds(Random.Range(2, 3));
		toOutside = true;
	}
	
	public IEnumerator ToOutsideAnimation() {
		onOutsideWay = true;
		// Each exit makes its own copy of the inverse path under WaysVirus, so the two viruses
		// never share a path object.
		GameObject cloneInversePath = Instantiate(pathWayInverse, pathWayInverse.transform.position, pathWayInverse.transform.rotation) as GameObject;
		cloneInversePath.transform.parent = wayParents.transform;
		GameObject firstPoint = (GameObject)cloneInversePath.transform.FindChild("Sphere00").gameObject;
		float originalTime = 2.0f;
		float time = originalTime;
		Vector3 init = this.transform.position;
		Vector3 final = firstPoint.transform.position;
		soundMultiply.audio.Play();
		while (time > 0.0f) {
		  time -= Time.deltaTime;
		  this.transform.position = Vector3.Lerp(final, init, time / originalTime);
		  yield return 0;
		}
		
		// A negative speed, starting from the clip's end, plays explotion backwards.
		model.animation["explotion"].speed =  -1.0f;
		model.animation["explotion"].time =  model.animation["explotion"].length;
		model.animation.Play("explotion");
		virCollider.active = true;
		virUbication.enabled = true;
		splineController.SplineRoot = cloneInversePath;
		splineController.enabled = true;
		splineInterpolator.enabled = true;	
		splineController.multiStart = true;
		// toOutside stays set for one more second, so VIRRotation keeps the virus facing away from
		// the origin as it sets off.
		yield return new WaitForSeconds(1.0f);
		virRotation.toOutside = false;	
	 }
}
