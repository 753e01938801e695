/*
 * Runs a ranged area skill against the enemy that NBAttack currently targets. When useSkill is set
 * and the shared NBQueueSkillController allows it, Update starts UseSkill_Antiviral, marks the
 * skill unavailable and closes the queue gate; CheckSkillDelay makes the skill available again
 * after skillDelay seconds. The skill coroutine launches a projectile through MoveSkillModel and
 * waits on the skillModelImpact flag that the projectile sets when it arrives. It then damages the
 * target and every "badGuyTag" object near the impact point, with larger random amounts for family
 * 1. CheckOutOfRange publishes outOfRange every frame.
 */
using UnityEngine;
using System.Collections;

public class NBAttackSkill_Antiviral : MonoBehaviour
{
	
	public bool useSkill;
	public bool skillAvailable = true;
	
	NBAttack nbAttack;
	
	/// <summary>
	/// Splash radius around the impact point; only tagged objects closer than this take area
	/// damage.
	/// </summary>
	float rangeSkill = 10.0f;
	float skillDelay = 10.0f;
	/// <summary>
	/// Maximum distance to the current enemy at which the skill fires; it also sets outOfRange.
	/// </summary>
	float skillRange = 40.0f;
	
	float  currentRange;
	
	public bool outOfRange;
	
	/// <summary>
	/// Seconds from the start of the skill until the projectile is launched, split around the
	/// random sound delay.
	/// </summary>
	float delayDamage = 2.0f;
	
	int damageSkill;
	
	NBQueueSkillController nbQueueSkillController;
	
	GameObject skillSound;
	
	GameObject[] otherEnemies;
	
	NBAnimationControl nbAnimationControl;
	
	GameObject skillModel;
	
	/// <summary>
	/// Set by MoveSkillModel on arrival and cleared by UseSkill_Antiviral after damage, so it is
	/// one flag for every projectile this component launches.
	/// </summary>
	bool skillModelImpact;
	
	GameObject impactSound;
	
	
	void Start () {
		nbAttack = gameObject.GetComponent (typeof(NBAttack)) as NBAttack;
		nbQueueSkillController = gameObject.GetComponent(typeof(NBQueueSkillController)) as NBQueueSkillController;
		skillSound = transform.FindChild("3dsounds").FindChild("NB_Skill2_snd").gameObject;
		nbAnimationControl = gameObject.GetComponent (typeof(NBAnimationControl)) as NBAnimationControl;
		skillModel = transform.FindChild("pildora_roja").gameObject;
		impactSound = skillModel.transform.FindChild("SkillImpact_snd").gameObject;
		
		
		StartCoroutine("CheckSkillDelay");
	}
	
	
	void Update (){
		// useSkill is only cleared when the gate is open, so a request made while the gate is
		// closed fires once NBQueueSkillController reopens it.
		if(useSkill && nbQueueSkillController.canExecSkill){
			StartCoroutine("UseSkill_Antiviral");
			skillAvailable = false;
			nbQueueSkillController.canExecSkill = false;
			useSkill = false;
			
		}
		
		CheckOutOfRange();
		
	}

	/// <summary>
	/// With no enemy the result is out of range; with an enemy, range is the current distance
	/// compared with skillRange.
	/// </summary>
	void CheckOutOfRange (){
		if(nbAttack.myCurrentEnemie != null){
			currentRange = Vector3.Distance(transform.position, nbAttack.myCurrentEnemie.transform.position);
		}
		
		if(nbAttack.myCurrentEnemie != null){
			if(currentRange < skillRange){
				outOfRange = false;
			}else if(currentRange >= skillRange){
				outOfRange = true;
			}
		}else if(nbAttack.myCurrentEnemie == null){
			outOfRange = true;
		}
	}

	
	/// <summary>
	/// Polls every frame; each time skillAvailable goes false it waits skillDelay (10 s) before
	/// restoring it.
	/// </summary>
	IEnumerator CheckSkillDelay (){
		while(true){
			if(!skillAvailable){
				yield return new WaitForSeconds(skillDelay);
				skillAvailable = true;
				
			}
			yield return 0;
		}
	}
	
	
	IEnumerator UseSkill_Antiviral(){
		nbAttack.onSkillAttack = true;
		
		// Example: with randomWait 0.3 the sound plays at 0.3 s and the projectile launches at 2.0
		// s, because the second wait is delayDamage minus randomWait.
		float randomWait = Random.Range(0.01f, 0.5f);
		
		Vector3 lastPositionTarget = new Vector3();
		
		GameObject lastEnemie;
		
		lastEnemie = nbAttack.myCurrentEnemie;
		
		if(lastEnemie != null){
			// If there is no enemy or it is beyond skillRange, the coroutine ends without firing.
			if(Vector3.Distance(transform.position, lastEnemie.transform.position) < skillRange){
				lastPositionTarget = lastEnemie.transform.position;
				
				nbAnimationControl.isFireSkill = true;
			
				BGProperties bgProperties = lastEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
				
				yield return new WaitForSeconds(randomWait);
			
				if(nbAttack.myCurrentEnemie != null){
					skillSound.audio.Play();
				}
				
				yield return new WaitForSeconds(delayDamage - randomWait);
				
				// The projectile goes to whatever enemy is current now, which may differ from the
				// first one; with none, the sound stops and the skill is abandoned.
				if(nbAttack.myCurrentEnemie != null){
					lastEnemie = nbAttack.myCurrentEnemie;
					StartCoroutine("MoveSkillModel", lastEnemie);
				}else if(nbAttack.myCurrentEnemie == null){
					skillSound.audio.Stop();
					yield break;
				}
				
				// Waits frame by frame until MoveSkillModel reports the hit.
				while(!skillModelImpact){ yield return 0;}
				
				if(lastEnemie != null){
					lastPositionTarget = lastEnemie.transform.position;
					
					ParticlesAppear(lastEnemie);
				}
					
				// For the direct target, family 1 loses Random.Range(20, 50), which gives 20 to
				// 49; any other family loses 3.
				otherEnemies = GameObject.FindGameObjectsWithTag("badGuyTag");
					
				for (int i = 0; i < otherEnemies.Length; i++) {
					if(lastEnemie != null){
						if(otherEnemies[i] != null && otherEnemies[i] == lastEnemie){
							bgProperties = lastEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
							
							if(otherEnemies[i] != null && bgProperties.familyIndex == 1){
								damageSkill = Random.Range(20, 50);
					
								bgProperties.lifePoints = bgProperties.lifePoints - damageSkill;
							}else if(otherEnemies[i] != null && bgProperties.familyIndex != 1){
								bgProperties.lifePoints = bgProperties.lifePoints - 3;
							}
						}
					}
					
					
						if(otherEnemies[i] != null && Vector3.Distance(otherEnemies[i].transform.position, lastPositionTarget) < rangeSkill){
							bgProperties = otherEnemies[i].GetComponent(typeof(BGProperties)) as BGProperties;
							
							// Fraction of rangeSkill, from 0 to 1, so family-1 splash damage rises
							// with distance from the impact: at 5 units it is 0.5 times a value
							// from 50 to 69, for example 60 × 0.5 = 30.
							float distanceEnemie = Vector3.Distance(otherEnemies[i].transform.position, lastPositionTarget)/rangeSkill;
							
							if(otherEnemies[i] != null && bgProperties.familyIndex == 1){
								// Each family-1 splash victim waits a short random time first, so
								// area damage spreads over several frames.
								yield return new WaitForSeconds(Random.Range(0.01f, 0.02f));
								
								damageSkill = (int)(Random.Range(50,70)*distanceEnemie);
					
								bgProperties.lifePoints = bgProperties.lifePoints - damageSkill;
							}else if(otherEnemies[i] != null && bgProperties.familyIndex != 1){
								bgProperties.lifePoints = bgProperties.lifePoints - 1;
							}
							
							
						}
					
					
				}
				
				// Cleared so the next cast waits for its own projectile.
				skillModelImpact = false;
			}
		}
	}
	
	
	/// <summary>
	/// Clones the hidden skill model at this object, shows its "Bone01" renderer and moves it
	/// toward the target each frame. If the target is destroyed, it keeps flying to the last known
	/// position. Within 1 unit it plays a cloned impact sound with AutoDestructSoundGO enabled,
	/// destroys the clone and sets skillModelImpact.
	/// </summary>
	IEnumerator MoveSkillModel(GameObject target){
		float distanceTolerance = 1.0f;
		float currentDistance = 0.0f;
		// Step is Time.deltaTime / 0.1, which is 10 units per second; at 60 fps that is about 0.17
		// units per frame.
		float velocSkill = 0.2f/2;
		
		GameObject skillModelClone = Instantiate(skillModel, transform.position, transform.rotation) as GameObject;
		
		GameObject rendererGO = skillModelClone.transform.FindChild("Bone01").gameObject;
		
		rendererGO.renderer.enabled = true;
		
		Vector3 lastPositionTarget = new Vector3();
		
		while(true){
			if(target != null){
				currentDistance = Vector3.Distance(skillModelClone.transform.position, target.transform.position);
				
				lastPositionTarget = target.transform.position;
			}else if(target == null){
					currentDistance = Vector3.Distance(skillModelClone.transform.position, lastPositionTarget);
				}
			
				if(currentDistance >= distanceTolerance){
					skillModelClone.transform.Translate((lastPositionTarget - skillModelClone.transform.position).normalized * (Time.deltaTime/velocSkill), Space.World);
					
				}else if(currentDistance < distanceTolerance){
						GameObject cloneSound = Instantiate(impactSound, impactSound.transform.position, impactSound.transform.rotation) as GameObject;
						
						cloneSound.audio.Play();
						
						AutoDestructSoundGO autoDestructSoundGO = cloneSound.GetComponent (typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
						autoDestructSoundGO.enabled = true;
						
						GameObject.Destroy(skillModelClone);
						skillModelImpact = true;
						break;
					}
				
				yield return 0;
				
		}
		
	}
	
	
	void ParticlesAppear (GameObject target){
		GameObject particles = Instantiate(Resources.Load("particles/exp_roja")) as GameObject;
		particles.transform.position = target.transform.position;
	}
	
}
