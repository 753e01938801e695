/*
 * Drives a timed area-damage skill: when another component sets useSkill and the shared
 * NBQueueSkillController allows it, Update starts UseSkill_Antiviral and clears both flags, while
 * background loops restore availability. UseSkill_Antiviral waits out the sound and damage delays,
 * then launches MoveSkillModel, which flies a clone of the skill model at the enemy and raises
 * skillModelImpact on arrival. The waiting coroutine resumes on that shared flag, damages the hit
 * enemy and the tagged enemies near the impact point, then clears the flag for the next cast.
 * CheckOutOfRange runs every frame to publish whether the current enemy is within reach.
 */
using UnityEngine;
using System.Collections;

public class NBAttackSkill_Antiviral : MonoBehaviour
{
    public bool useSkill;
    private NBAttack nbAttack;
    private float currentRange;
    /// <summary>
    /// True when there is no current enemy or it is at least skillRange away; recomputed every
    /// frame by CheckOutOfRange.
    /// </summary>
    public bool outOfRange;
    private int damageSkill;
    private NBQueueSkillController nbQueueSkillController;
    private GameObject skillSound;
    private GameObject[] otherEnemies;
    private NBAnimationControl nbAnimationControl;
    private GameObject skillModel;
    /// <summary>
    /// Handshake between the coroutines: MoveSkillModel sets it on arrival, and UseSkill_Antiviral
    /// waits on it and resets it after dealing damage.
    /// </summary>
    private bool skillModelImpact;
    private GameObject impactSound;
	
	// Skill properties
	public bool skillAvailable = true;
	/// <summary>
	/// Radius of the splash around the impact point, separate from skillRange, which is the largest
	/// distance at which a cast can start.
	/// </summary>
	private float rangeSkill =10f;
	/// <summary>
	/// Seconds after skillAvailable goes false before CheckSkillDelay sets it true again.
	/// </summary>
	private float skillDelay=10f;
	private float skillRange=40f;
	/// <summary>
	/// Seconds from the start of the cast until the projectile launches; the random sound delay is
	/// subtracted from it, so the total stays 2 seconds.
	/// </summary>
	private float delayDamage=2.0f;
	
    void Start()
	{
        nbAttack = gameObject.GetComponent(typeof(NBAttack)) as NBAttack;
        nbQueueSkillController = gameObject.GetComponent(typeof(NBQueueSkillController)) as NBQueueSkillController;
        skillSound = transform.FindChild("3dsounds").FindChild("NB_Skill2_snd").gameObject;
        nbAnimationControl = gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
        skillModel = transform.FindChild("pildora_roja").gameObject;
        impactSound = skillModel.transform.FindChild("SkillImpact_snd").gameObject;

        StartCoroutine(CheckSkillDelay());
	}

	void Update()
    {
        // Both flags are cleared in the same frame the coroutine starts, so one request gives one
        // cast; canExecSkill comes back through NBQueueSkillController's timer.
        if(useSkill == true && nbQueueSkillController.canExecSkill == true)
		{
		StartCoroutine(UseSkill_Antiviral());
		skillAvailable = false;
        nbQueueSkillController.canExecSkill = false;
        useSkill = false;
		}
          CheckOutOfRange();
	}
	
    void CheckOutOfRange()
	{
		if(nbAttack.myCurrentEnemie != null)
		{
		currentRange = Vector3.Distance(transform.position, nbAttack.myCurrentEnemie.transform.position);
		if(currentRange < skillRange)
		{
		outOfRange = false;
		}
		else if(currentRange >= skillRange)
		{
		outOfRange = true;
		}
		}
		else if (nbAttack.myCurrentEnemie == null)
		{
		outOfRange = true;
		}
	}
	
	/// <summary>
	/// Polls every frame, and once skillAvailable is false it waits skillDelay (10 s) and restores
	/// it, so the cooldown counts from the frame that noticed the change.
	/// </summary>
	IEnumerator CheckSkillDelay()
	{
		while(true)
		{
        if (skillAvailable == false)
		{
        yield return new WaitForSeconds(skillDelay);
		skillAvailable = true;

		}
		yield return 0;
		}
	}
	
	IEnumerator UseSkill_Antiviral()
    {
        nbAttack.onSkillAttack = true;
        float delaySkill = Random.Range(0.01f, 0.50f); //this delay allow the particles to start to emit
        BGProperties bgProperties_Enemy = null;
        Vector3 targetSkill = new Vector3();
		
        GameObject enemy = nbAttack.myCurrentEnemie;

        // With no enemy, or one 40 or more units away, none of the cast below runs.
        if (enemy != null && Vector3.Distance(transform.position, enemy.transform.position) < skillRange)
        {
            targetSkill = enemy.transform.position;

            nbAnimationControl.isFireSkill = true;
            // Wait for delaySkill and play Antiviral sound
            bgProperties_Enemy = enemy.GetComponent(typeof(BGProperties)) as BGProperties;
			
            yield return new WaitForSeconds(delaySkill);
            if (nbAttack.myCurrentEnemie != null)
            {
                skillSound.audio.Play();
            }
            // Wait for damageDelay - delaySkill and check if the enemy is alive like this, if it's not there isn't any damage and star the Model move

            yield return new WaitForSeconds(delayDamage - delaySkill);
            // The enemy is read again because the current target may have changed during the
            // waits, and the projectile flies at whoever is current now.
            if (nbAttack.myCurrentEnemie != null)
            {
                enemy = nbAttack.myCurrentEnemie;
                StartCoroutine(MoveSkillModel(enemy));
            }
            else if (nbAttack.myCurrentEnemie == null)
            {
                // If no target remains after the delays, the skill sound is stopped and
                // onSkillAttack cleared before the coroutine ends.
                skillSound.audio.Stop();
                nbAttack.onSkillAttack = false;
                yield break;
            }
            // If the Skill Model collide with the enemy and with the another aereaSkill enemies this part of the code deals damage
			
            while (skillModelImpact == false)
            {
                // Yields one frame at a time until MoveSkillModel reports arrival.
                yield return 0;
            }

            // If the enemy died during the flight, targetSkill keeps the position recorded when
            // the cast began, so the splash centres there.
            if (enemy != null)
            {
                targetSkill = enemy.transform.position;
                ParticlesAppear(enemy);
            }

            // Enemies are gathered by tag at impact time, so only those existing now are
            // considered.
            otherEnemies = GameObject.FindGameObjectsWithTag("badGuyTag");
            // Check all the enemies if they are withing the range of rangeSkill
            for (int i = 0; i < otherEnemies.Length; i++)
            {
                // Damage for the enemy that collides with the skill model separately from the others
                if (enemy != null && otherEnemies[i] != null && otherEnemies[i] == enemy)
                {
                    // The directly hit enemy takes a separate hit: the integer Random.Range
                    // excludes its maximum, so 20 to 49 points for family 1, otherwise 3. It is
                    // tested by the splash check below as well, where its near-zero distance gives
                    // a factor close to 0.
                    bgProperties_Enemy = enemy.GetComponent(typeof(BGProperties)) as BGProperties;
                    if (otherEnemies[i] != null && bgProperties_Enemy.familyIndex == 1)
                    {
                        damageSkill = Random.Range(20, 50);
                        bgProperties_Enemy.lifePoints = bgProperties_Enemy.lifePoints - damageSkill;
                    }
                    else if(otherEnemies[i] != null && bgProperties_Enemy.familyIndex != 1)
                    {
                        bgProperties_Enemy.lifePoints = bgProperties_Enemy.lifePoints - 3;
                    }
                }

                if(otherEnemies[i] != null && Vector3.Distance(otherEnemies[i].transform.position, targetSkill) < rangeSkill)
                {
                    bgProperties_Enemy = otherEnemies[i].GetComponent(typeof(BGProperties)) as BGProperties;
                    // The factor is distance over rangeSkill, from 0 at the centre to just under 1
                    // at the edge; for example, an enemy 5 units away gets 0.5, so a roll of 50 to
                    // 69 becomes 25 to 34 after truncation.
                    float factorDamage = (Vector3.Distance(otherEnemies[i].transform.position, targetSkill) / (float)rangeSkill);
                    // Damage if it's a human enemy
                    if (otherEnemies[i] != null && bgProperties_Enemy.familyIndex == 1)
                    {
                        // This wait sits inside the loop, so each family 1 enemy in range delays
                        // the rest, and enemies may be destroyed meanwhile, which the null checks
                        // on otherEnemies[i] cover.
                        yield return new WaitForSeconds(Random.Range(0.01f, 0.02f));
                        damageSkill = (int)(Random.Range(50, 70) * factorDamage);

                        bgProperties_Enemy.lifePoints = (bgProperties_Enemy.lifePoints - damageSkill);
                    }
                    // Damage if it's a robot enemy
                    else if (otherEnemies[i] != null && bgProperties_Enemy.familyIndex != 1)
                    {
                        bgProperties_Enemy.lifePoints = (bgProperties_Enemy.lifePoints - 1);
                    }
                }
            }
            // Reset so that the next cast waits for its own projectile.
            skillModelImpact = false;
        }
    }
	
	/// <summary>
	/// Moves a new clone each frame toward the target at Time.deltaTime / 0.1, that is 10 units per
	/// second, and finishes once it is within 1 unit.
	/// </summary>
	IEnumerator MoveSkillModel(GameObject target)
    {
		float closeEnough = 1;
        float distanceSkill = 0f;
        Vector3 finalPosition = new Vector3();
        GameObject skillModelClone = Instantiate(skillModel, this.transform.position, this.transform.rotation) as GameObject;
        float skillModelVelocity = 0.1f;
        GameObject bone1 = skillModelClone.transform.FindChild("Bone01").gameObject;
		bone1.renderer.enabled = true;

		while(true)
		{
	    // finalPosition follows the target while it exists, so a destroyed target leaves the
	    // projectile heading for its last known position.
	    if(target != null)
		{
		distanceSkill = Vector3.Distance(skillModelClone.transform.position, target.transform.position);
        finalPosition=target.transform.position;
		}
		else if(target==null)
		{
		distanceSkill = Vector3.Distance(skillModelClone.transform.position, finalPosition);
		}
		
		if(distanceSkill>=closeEnough)
		{
        skillModelClone.transform.Translate((finalPosition-skillModelClone.transform.position).normalized*((Time.deltaTime)/(skillModelVelocity)),Space.World);
		
		}else if(distanceSkill<closeEnough)
		{
        // The impact sound child is cloned and played, and the clone's AutoDestructSoundGO is
        // enabled.
        GameObject impactSoundClone = Instantiate(impactSound, impactSound.transform.position, impactSound.transform.rotation) as GameObject;
        impactSoundClone.audio.Play();
        AutoDestructSoundGO soundToDestroy = impactSoundClone.GetComponent(typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
        soundToDestroy.enabled = true;
		
		Destroy(skillModelClone);
		skillModelImpact = true;
		break;
		}
		
		yield return 0;
        }
    }
	
    /// <summary>
    /// Loads the exp_roja prefab from Resources on each call and places the instance at the target;
    /// no reference to it is kept.
    /// </summary>
    private void ParticlesAppear(GameObject target)
    {
        GameObject particle = Instantiate(Resources.Load("particles/exp_roja")) as GameObject;
        particle.transform.position = target.transform.position;
    }
}
