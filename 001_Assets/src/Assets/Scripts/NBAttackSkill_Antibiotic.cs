/*
 * Adds a cooldown-limited antibiotic skill to a nanobot that has NBAttack. Update fires the skill
 * when useSkill is set and NBQueueSkillController allows it. UseSkill_Antibiotic then waits 2 s
 * and launches a pill model via MoveSkillModel. MoveSkillModel sets skillModelImpact on arrival,
 * and only then does the skill spawn particles and apply damage. CheckSkillDelay restores
 * skillAvailable 10 s after each use, and CheckOutOfRange keeps outOfRange current against
 * NBAttack's target every frame.
 */
using UnityEngine;
using System.Collections;

public class NBAttackSkill_Antibiotic : MonoBehaviour {
	public bool skillAvailable = true;
	public bool useSkill;
	public bool outOfRange;
	private NBAttack nbAttack;
	private float skillDelay = 10.0f;
	private float currentRange;
	private int damageSkill = 75;
	private float skillRange = 40.0f;
	private float delayDamage = 2.0f;
	private NBQueueSkillController nbQueueSkillController;
	private GameObject skillSound;
	private NBAnimationControl nbAnimationControl;
	private GameObject skillModel;
	private bool skillModelImpact;
	private GameObject impactSound;

	void Start () {
		nbAttack = gameObject.GetComponent(typeof(NBAttack)) as NBAttack;
		nbQueueSkillController = gameObject.GetComponent(typeof(NBQueueSkillController)) as NBQueueSkillController;
		skillSound = transform.FindChild("3dsounds").FindChild("NB_Skill1_snd").gameObject;
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		skillModel = transform.FindChild("pildora_verde").gameObject;
		impactSound = skillModel.transform.FindChild("SkillImpact_snd").gameObject;

		StartCoroutine(CheckSkillDelay());
	}
	
	void Update () {
		// Consumes the queue permission and the request together, so one request starts exactly
		// one cast.
		if (useSkill && nbQueueSkillController.canExecSkill) {
			StartCoroutine(UseSkill_Antibiotic());
			skillAvailable = false;
			nbQueueSkillController.canExecSkill = false;
			useSkill = false;
		}
		
		CheckOutOfRange();
	}
	
	void CheckOutOfRange () {
		if (nbAttack.myCurrentEnemie != null) {
			currentRange = Vector3.Distance(transform.position, nbAttack.myCurrentEnemie.transform.position);
			// outOfRange is true when there is no target or it is 40 units or farther away.
			if (currentRange < skillRange) {
				outOfRange = false;
			} else if (currentRange >= skillRange) {
				outOfRange = true;
			}
		} else if (nbAttack.myCurrentEnemie == null) {
			outOfRange = true;
		}
	}
	
	IEnumerator CheckSkillDelay () {
		while (true) {
			// Polled every frame; after a use, availability returns only after the full 10 s wait.
			if (!skillAvailable) {
				yield return new WaitForSeconds(skillDelay);
				skillAvailable = true;
			}
			
			yield return 0;
		}
	}

	IEnumerator UseSkill_Antibiotic () {
		BGProperties bgProperties;
		GameObject target;
		float skillActivationSpeed;
		skillActivationSpeed = Random.Range (0.01f, 0.5f);

		// Set before the range check, so NBAttack pauses its next shot and FollowBadGuys stops
		// repositioning even if nothing is cast.
		nbAttack.onSkillAttack = true;

		target = nbAttack.myCurrentEnemie;
		if (target != null && Vector3.Distance(transform.position, target.transform.position) < skillRange) {
			nbAnimationControl.isFireSkill = true;
			bgProperties = target.GetComponent(typeof(BGProperties)) as BGProperties;
			yield return new WaitForSeconds(skillActivationSpeed);

			if (nbAttack.myCurrentEnemie != null) {
				skillSound.audio.Play ();
			}

			// Waits the remainder, so damage always comes 2 s after cast start; e.g. 0.3 s jitter
			// leaves 1.7 s.
			yield return new WaitForSeconds(delayDamage - skillActivationSpeed);
			
			if (nbAttack.myCurrentEnemie != null) {
				// Re-reads the current target, which may have changed during the wait; the
				// projectile and damage follow the new one.
				target = nbAttack.myCurrentEnemie;
				bgProperties = target.GetComponent(typeof(BGProperties)) as BGProperties;
				StartCoroutine(MoveSkillModel(target));
			} else if (nbAttack.myCurrentEnemie == null) {
				skillSound.audio.Stop();
				yield break;
			}
			
			// Busy-waits one frame at a time until MoveSkillModel reports impact.
			while(!skillModelImpact) {
				yield return 0;
			}
			
			if (target != null) {
				ParticlesAppear(target.transform.position);
			}
			
			// Family 2 enemies take 75 points; all others take 5.
			if (target != null && bgProperties.familyIndex == 2) {
				bgProperties.lifePoints -= damageSkill;
			} else if (target != null && bgProperties.familyIndex != 2) {
				bgProperties.lifePoints -= 5;
			}
			
			// Reset so the next cast waits for its own impact.
			skillModelImpact = false;
		}
	}

	IEnumerator MoveSkillModel (GameObject target) {
		float safeDistance = 1.0f;
		GameObject skillModelClone;
		GameObject bone01;
		Vector3 targetPositionSave = new Vector3();
		float currentDistance = 0.0f;
		float arrivalRate = 0.1f;

		skillModelClone = Instantiate (skillModel, transform.position, transform.rotation) as GameObject;
		bone01 = skillModelClone.transform.FindChild ("Bone01").gameObject;
		bone01.renderer.enabled = true;


		while (true) {
			
			if (target != null) {
				// The last seen position is remembered so the pill still lands if the target is
				// destroyed mid-flight.
				currentDistance = Vector3.Distance(skillModelClone.transform.position, target.transform.position);
				targetPositionSave = target.transform.position;
			} else if (target == null) {
				currentDistance = Vector3.Distance(skillModelClone.transform.position, targetPositionSave);
			}
			
			if (currentDistance >= safeDistance) {
				// deltaTime/arrivalRate moves the pill at 10 units per second in world space.
				skillModelClone.transform.Translate((targetPositionSave-skillModelClone.transform.position).normalized*(Time.deltaTime/arrivalRate), Space.World);
			} else if (currentDistance < safeDistance) {
				// The impact sound is cloned at the template sound's position, not at the
				// projectile, then left to its AutoDestructSoundGO component.
				GameObject skillImpactSoundClone = Instantiate (impactSound, impactSound.transform.position, impactSound.transform.rotation) as GameObject;
				skillImpactSoundClone.audio.Play();
				AutoDestructSoundGO autoDestructSoundGOComp = skillImpactSoundClone.GetComponent(typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
				autoDestructSoundGOComp.enabled = true;
				Destroy(skillModelClone);
				skillModelImpact = true;
				break;
			}

			yield return 0;
		}
	}
	
	void ParticlesAppear (Vector3 target) {
		// Loads the prefab from a Resources folder each call and places one clone at the impact
		// point.
		GameObject antiPlagueParticlesInstantiate = Resources.Load("particles/exp_verde") as GameObject;
		antiPlagueParticlesInstantiate = Instantiate(antiPlagueParticlesInstantiate) as GameObject;
		antiPlagueParticlesInstantiate.transform.position = target;
	}
	
}
