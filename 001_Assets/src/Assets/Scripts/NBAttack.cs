/*
 * Runs a nanobot's basic attack loop. Start caches sibling components and starts FollowBadGuys;
 * Update starts CheckEnemies only once the object carries "nanobotTag", and then each frame gates
 * attacking on movement and turns toward the target. CheckEnemies picks a visible "badGuyTag"
 * object within minDistance, stores it in myCurrentEnemie and hits it about once per second.
 * FollowBadGuys moves the movement pivot closer to that enemy. Flags such as onSkillAttack and
 * nbUbication.underAttack are shared with skill and movement scripts.
 */
using UnityEngine;
using System.Collections;

public class NBAttack : MonoBehaviour {
	public GameObject myCurrentEnemie;
	public float minDistance = 20.0f;
	public bool canAttack = true;
	public bool onSkillAttack;
	public bool rotationControl;
	private bool initializedCorutines;
	private int damagePoints = 6;
	private float secsOnSkill = 2.0f;
	private LayerMask layerMask;
	private NBProperties nbProperties;
	private NBAnimationControl nbAnimationControl;
	private NBSmoothMove nbSmoothMove;
	private GameObject pivot;
	private NBAirMove nbAirMove;
	private GameObject model;
	private NBLightningFire nbLightningFire;
	private NBUbication nbUbication;
	private NBFireSoundControl nbFireSoundControl;

	void Start () {
		// Line-of-sight mask: any hit on these two layers between nanobot and enemy counts as
		// blocked.
		layerMask = (1 << LayerMask.NameToLayer("Navigation") | 1 << LayerMask.NameToLayer("Membrana"));
		nbProperties = gameObject.GetComponent(typeof(NBProperties)) as NBProperties;
		nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
		nbSmoothMove = gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
		nbLightningFire = gameObject.GetComponent(typeof(NBLightningFire)) as NBLightningFire;
		model = transform.FindChild("model").gameObject;
		pivot = nbSmoothMove.goToFollow;
		nbAirMove = pivot.GetComponent(typeof(NBAirMove)) as NBAirMove;
		nbUbication = gameObject.GetComponent(typeof(NBUbication)) as NBUbication;
		nbFireSoundControl = gameObject.GetComponent(typeof(NBFireSoundControl)) as NBFireSoundControl;
		
		StartCoroutine(FollowBadGuys());
	}
	
	void Update () {
		if (gameObject.tag == "nanobotTag") {
			// The tag can be assigned after Start, so the enemy loop is started lazily and guarded
			// to run once.
			if (!initializedCorutines) {
				StartCoroutine(CheckEnemies());
				initializedCorutines = true;
			}

			CheckMovement();
			FixRotation();
		}
	}

	IEnumerator CheckEnemies() {
		float currentRange;
		while (nbProperties.isAlive) {
			// While walking, no targeting happens; a running fire animation is switched back to
			// idle.
			if (!canAttack) {
				if (myCurrentEnemie != null) {
					if (model.animation.IsPlaying("fire")) {
						nbAnimationControl.isIdle = true;
					}
					
					nbUbication.underAttack = false;
				}

				yield return new WaitForSeconds(1.0f);
				continue;
			}
			
			GameObject[] badGuys = GameObject.FindGameObjectsWithTag("badGuyTag");
			for (int i = 0; i < badGuys.Length; i++) {
				// Only the first clear, in-range enemy is taken; once one is held, later
				// iterations only drop it if it has moved beyond minDistance.
				if (Vector3.Distance(badGuys[i].transform.position, transform.position) <= minDistance && myCurrentEnemie == null) {
					currentRange = Vector3.Distance(badGuys[i].transform.position, transform.position);
					if (!Physics.Raycast(transform.position, (badGuys[i].transform.position - transform.position).normalized, currentRange, layerMask)) {
						myCurrentEnemie = badGuys[i];
						break;
					}
				} else if (myCurrentEnemie != null && Vector3.Distance(myCurrentEnemie.transform.position, transform.position) > minDistance) {
					myCurrentEnemie = null;
				}
			}
			
			if (myCurrentEnemie != null) {
				// A skill cast holds the basic attack for secsOnSkill (2 s) before it resumes.
				if (onSkillAttack) {
					yield return new WaitForSeconds(secsOnSkill);
					onSkillAttack = false;
				}

				nbUbication.underAttack = true;
				// Random 0.01–0.5 s jitter, so with the 1 s wait below shots land every 1–1.5 s.
				yield return new WaitForSeconds(Random.Range(0.01f, 0.5f));
				Attack(myCurrentEnemie);
			} else if (model.animation.IsPlaying("fire")) {
				nbFireSoundControl.playSoundAttack = false;
				nbUbication.underAttack = false;
				nbAnimationControl.isIdle = true;
			}

			yield return new WaitForSeconds(1.0f);
		}
	}
	
	void Attack(GameObject myCurrentEnemie) {
		if (myCurrentEnemie == null)
			return;
		
		if (!model.animation.IsPlaying("fire")) {
			nbAnimationControl.isFire = true;
		}

		nbFireSoundControl.playSoundAttack = true;
		StartCoroutine(nbLightningFire.normalFire(gameObject.transform.position, myCurrentEnemie.transform.position));
		BGProperties bgProperties = myCurrentEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
		// Flat 6 points per shot; the enemy must have a BGProperties component.
		bgProperties.lifePoints -= damagePoints;
	}
	
	void CheckMovement () {
		// canAttack simply mirrors whether the nanobot is not walking.
		if (!nbSmoothMove.walk) {
			canAttack = true;
		} else {
			canAttack = false;
			nbUbication.underAttack = false;
		}
	}
	
	void FixRotation () {
		Quaternion qTo;
		float followMouseSpeed = 10.0f;

		if (canAttack && myCurrentEnemie != null) {
			float distance = Vector3.Distance(transform.position, myCurrentEnemie.transform.position);
			if (distance < minDistance) {
				// The up vector points from the world origin to the nanobot, so it faces the enemy
				// while staying upright relative to that centre; Slerp at 10×deltaTime eases the
				// turn.
				qTo = Quaternion.LookRotation(myCurrentEnemie.transform.position - transform.position, transform.position - Vector3.zero);
				transform.rotation = Quaternion.Slerp(transform.rotation, qTo, Time.deltaTime * followMouseSpeed);
				// Tells NBSmoothMove that rotation is being driven here; cleared in every other
				// case.
				nbSmoothMove.otherRotationControl = true;
			} else
				nbSmoothMove.otherRotationControl = false;
		} else
			nbSmoothMove.otherRotationControl = false;

	}

	IEnumerator FollowBadGuys () {
		float minStablishedDistance;
		float followDistance;
		float currentDistance;
		bool follow = false;
		BGProperties bgProperties;

		// Captured once, so later changes to minDistance do not affect the follow range.
		minStablishedDistance = minDistance;

		while (nbProperties.isAlive) {
			
			followDistance = 7.0f;
			
			if (canAttack && myCurrentEnemie != null) {
				// Only repositions when the pivot is idle, the nanobot is not walking and no skill
				// is running.
				if (!nbAirMove.follow && !nbAirMove.canMove && !nbSmoothMove.walk && !onSkillAttack) {

					currentDistance = Vector3.Distance(transform.position, myCurrentEnemie.transform.position);
					bgProperties = myCurrentEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
					
					// Stand-off distance by enemy family: 7 by default, 11 for family 1, 15 for
					// family 2.
					if (bgProperties.familyIndex == 1) {
						followDistance = 11.0f;
					} else if (bgProperties.familyIndex == 2) {
						followDistance = 15.0f;
					}
					
					if (!Physics.Raycast(transform.position, (myCurrentEnemie.transform.position - transform.position).normalized, currentDistance, layerMask)) {
						follow = true;
					} else {
						follow = false;
					}
					
					// Example: family 2, distance 18, minDistance 20 gives 15 < 18 < 20, so the
					// pivot is placed 7.5 units from the enemy on the line toward the nanobot.
					if (currentDistance < minStablishedDistance && currentDistance > followDistance && follow) {
						pivot.transform.position = myCurrentEnemie.transform.position -(myCurrentEnemie.transform.position-transform.position).normalized*(followDistance/2);
					}
				
				}
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
}
