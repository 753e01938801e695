/*
 * Picks up a glucose item and carries it to a mitochondrion. Once glucosaGroupRelated is set and
 * the unit stands within 5 units, Update starts the eat animation and one Working coroutine. After
 * 3 s with sound, Working attaches the group's "Glucosa_GO(Clone)" child, tells LogicLevel and
 * starts CheckMitocondria. That coroutine hands the item to a nearby mitocondriaTag object.
 * startedEatAnimation and startWork limit each approach to one run, and NBSomeCharge.someCharge
 * holds the item being carried.
 */
using UnityEngine;
using System.Collections;

public class NBToCollectGlucosa : MonoBehaviour {
		
		//Inits scripts and visible vars
		public bool collectGlucosa = true;
		public GameObject glucosaGroupRelated;
		
		private bool initChecked = false;
		private NBAnimationControl nbAnimationControl;		
		private float secsToEat = 3f;
		
		private float distanceToMitocondria = 25f;		
		private float distanceToGlucosa = 5f;
		private Vector3 positionToWork;
		private bool startedEatAnimation = false;
		private bool startWork = false;
		private GameObject glucosaGroup;
		private GameObject glucosaClone;
		public bool withGlucosa = false;
		private NBSomeCharge nbSomeCharge;
		private NBSmoothMove nbSmoothMove;
		
		private GameObject soundCollect;
		
		public bool canCollectGlucosa = true;
		private LogicLevel logicLevel;
		
		
		
		// Use this for initialization
		void Start () {
				logicLevel = GameObject.Find ("LogicLevelGO").GetComponent (typeof(LogicLevel)) as LogicLevel;
				nbAnimationControl = gameObject.GetComponent (typeof(NBAnimationControl)) as NBAnimationControl;
				nbSmoothMove = gameObject.GetComponent (typeof(NBSmoothMove)) as NBSmoothMove;
				nbSomeCharge = gameObject.GetComponent (typeof(NBSomeCharge)) as NBSomeCharge;
				soundCollect = gameObject.transform.FindChild ("NB_Collect_snd").gameObject;
		}
		
		// Update is called once per frame
		void Update () {
						//Init initial data
		
						if (!canCollectGlucosa || glucosaGroupRelated == null || withGlucosa) {
								// While carrying, when disabled, or with no group, any assigned
								// group is thrown away every frame.
								glucosaGroupRelated = null;
								return;
						}
		
						if (collectGlucosa == false) {
								// Resetting initChecked makes the next enable clear the
								// per-approach flags.
								initChecked = false;
								return;
						}
		
						if (initChecked == false) {
								startedEatAnimation = false;
								startWork = false;
								initChecked = true;
						}
		
						//Need to check all conditions to get in:
		
						if (CheckIfIamOnDistance ()) {
				
								// On distance OK
								if (!startedEatAnimation) {
										if (withGlucosa == false) {
												nbAnimationControl.isEat = true;
										}
				
										startedEatAnimation = true;
								}
				
								// Only one Working coroutine starts per approach; RenewVars clears
								// the guard once it ends.
								if (!startWork) {
										//Do things like eating and throw the glucosa
										StartCoroutine (Working ());
										startWork = true;
								}
			
								// Set Ok
						}		
				
		}
		
		/// <summary>
		/// Returns true only when the group exists, lies within distanceToGlucosa (5) and
		/// NBSmoothMove is not walking.
		/// </summary>
		private bool CheckIfIamOnDistance ()
		{
				if (glucosaGroupRelated == null) {
						return false;
				}
		
				bool distanceResult = false;
		
				float distanceCurrent = Vector3.Distance (this.transform.position, glucosaGroupRelated.transform.position);
		
				if (distanceCurrent <= distanceToGlucosa && nbSmoothMove.walk == false) {
						distanceResult = true;
				}
		
				return distanceResult;
		}
		
		private IEnumerator Working()
		{
				// Any charge already being carried is destroyed before the new pickup.
				if (nbSomeCharge.someCharge != null) {
						DestroyImmediate (nbSomeCharge.someCharge);
				}
		
				if (!withGlucosa) {
						ActivateDisplayInfo();
				}
				soundCollect.audio.Play ();
				yield return new WaitForSeconds (secsToEat);
				soundCollect.audio.Stop ();
		
				startedEatAnimation = false;
		
				nbAnimationControl.isIdle = true;
				
		
				// There are two outcomes. If the group is still set, the item is picked up. If the
				// group was cleared during the wait, collectGlucosa is turned off until something
				// enables it again.
				if (collectGlucosa && withGlucosa == false && glucosaGroupRelated != null) {
						withGlucosa = true;
						AttachGlucosaToNanobot (glucosaGroupRelated);
						glucosaGroupRelated = null;
						if (withGlucosa) {
								// LogicLevel gets the "recogiglucosa" event only if the attach
								// kept withGlucosa true.
								logicLevel.dLOGIC_GAME.Invoke("recogiglucosa");
						}
				} else if (collectGlucosa && withGlucosa == false && glucosaGroupRelated == null) {
						withGlucosa = false;
						collectGlucosa = false;
				}
		
				RenewVars ();
		
		}
		
		private void AttachGlucosaToNanobot (GameObject localGlucosaGroup)
		{
				if (localGlucosaGroup == null) {
						return;
				}
				
				
				Transform glucosaChild = localGlucosaGroup.transform.FindChild ("Glucosa_GO(Clone)");
				// With no child of that name nothing is carried, and reverting withGlucosa also
				// blocks the event above.
				if (glucosaChild == null) {
						withGlucosa = false;
						return;
				}
				glucosaClone = glucosaChild.gameObject;
				glucosaClone.transform.position = this.gameObject.transform.position;
				glucosaClone.transform.parent = this.gameObject.transform;
				
				
				nbSomeCharge.someCharge = glucosaClone;

				StartCoroutine(CheckMitocondria(glucosaClone));
		}
		
		private IEnumerator CheckMitocondria(GameObject glucosa)
		{	GameObject[] mitocondrias = GameObject.FindGameObjectsWithTag ("mitocondriaTag");
				while (withGlucosa) {
						
						for (int i=0; i<mitocondrias.Length; i++) {
								float distanceFromMitocondrias = Vector3.Distance (this.gameObject.transform.position, mitocondrias [i].transform.position);
								TransformGlucosaToATP tgta=mitocondrias[i].GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP;
								// A mitochondrion accepts the item only when it is within 25
								// units, its TransformGlucosaToATP is enabled and timesPassed is
								// below 2.
								if (distanceFromMitocondrias < distanceToMitocondria && tgta.enabled==true && tgta.timesPassed<2) {
										// The item is moved under the "glucosas" child and shown,
										// and the carry is cleared, which ends the loop.
										glucosa.transform.parent = mitocondrias [i].transform.FindChild ("glucosas");
										GameObjectsUtils.ActivateGORendersIncludeChildrens (glucosa, true);
										withGlucosa=false;
										nbSomeCharge.someCharge=null;
										break;
								}
						}
						yield return new WaitForSeconds(1f);
				}
				
		
		}
		
		private void RenewVars ()
		{
				startedEatAnimation = false;
				startWork = false;
		
		}
		
		private void ActivateDisplayInfo ()
		{
				// This needs a scene object named "CommonInfoController" with an
				// InfoLabelController.
				InfoLabelController infoLabelController = (InfoLabelController)GameObject.Find ("CommonInfoController").GetComponent (typeof(InfoLabelController));
				infoLabelController.entradaGlucosa = true;
		}
}
