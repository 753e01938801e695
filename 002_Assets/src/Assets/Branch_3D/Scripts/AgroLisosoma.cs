/*
 * Drives an enemy that guards its spawn point: once a second it scans objects tagged nanobotTag
 * and, when one is within minDistanceToAttack of originalPos, switches to attack mode and chases
 * it while a LineRenderer points at it. Start creates the line and sound children and launches the
 * FixOffsetLine and AgroLisosomaChecks coroutines. AgroLisosomaChecks starts AttackBehavior and
 * then waits until modeAttack goes false. Update keeps distanceToTarget, the line texture and the
 * line material current each frame, and AttackBehavior reads those values. A caught nanobot gets
 * secsToScape seconds to move beyond distanceToScape before it is disabled, counted in
 * NanobotsKilled and destroyed.
 */
using UnityEngine;
using System.Collections;

public class AgroLisosoma : MonoBehaviour {
		
	/// <summary>
	/// Radius measured around originalPos, not the current position, inside which a nanobot is
	/// picked as the target; it is also the leash, so a target that leaves it ends the chase.
	/// </summary>
	private float minDistanceToAttack = 50;
		
	/// <summary>
	/// Refreshed by each scan from the tag lookup and only read inside AgroLisosomaChecks.
	/// </summary>
	GameObject 		   [] nanobots;
	/// <summary>
	/// Current prey, null when there is none; a destroyed Unity object also compares equal to null,
	/// which ends the pursuit loop.
	/// </summary>
	GameObject 	   		  nanobotOnTarget = null;
	/// <summary>
	/// Shared flag that the scan sets and AttackBehavior clears; while it is true, Update stops
	/// pulling the enemy home and the scan coroutine stays paused.
	/// </summary>
	bool               modeAttack = false;
	Vector3            originalPos;
		
	GameObject advertLineGO;
	LineRenderer advertLine;
	
	/// <summary>
	/// Distance from this enemy to nanobotOnTarget, refreshed in Update; it keeps its last value
	/// after the target is gone.
	/// </summary>
	float distanceToTarget;
	/// <summary>
	/// Texture offset that FixOffsetLine sweeps from 1 down to 0 every half second.
	/// </summary>
	float currentOffset;
	
	/// <summary>
	/// Material captured in Start, which MantainLineAspect puts back if the line's material gets
	/// swapped.
	/// </summary>
	Material currentMaterialLine;
    NanobotsKilled nanobotsKilled;
    LogicLevel logicLevel;
	
	/// <summary>
	/// Within this distance the pursuit stops and the escape window starts.
	/// </summary>
	private float distanceToDamage = 1; 
	/// <summary>
	/// Escape window in seconds; on the first level Start adds secsToScapeModifier, giving 3 + 5 =
	/// 8.
	/// </summary>
	private float secsToScape = 3;
	/// <summary>
	/// A caught nanobot that is farther than this when the window ends survives.
	/// </summary>
	private float distanceToScape = 2;
    private GameObject sourceExplosionNB;
    /// <summary>
    /// On the first level this multiplies both chase accelerations, so 1..2.5 becomes 0.3..0.75.
    /// </summary>
    private float acelModifier = 0.3F;
    private float secsToScapeModifier = 5;
    private bool bApplyModifier = false;
    private GameObject snd_nbDied;
    private GameObject snd_nbUnderAttck;
    private GameObject snd_lisosomaEat;

	void Start () {
        logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
        
        // The line object is parented to this enemy, so it moves and is removed together with it.
        advertLineGO = Instantiate(Resources.Load("lines/lisosoma_line"), transform.position, transform.rotation) as GameObject;
		advertLineGO.transform.parent = this.gameObject.transform;
		advertLine = advertLineGO.GetComponent(typeof(LineRenderer)) as LineRenderer;
		// Read through .material, which gives this renderer its own instance; that instance is the
		// one restored later.
		currentMaterialLine = advertLine.material;
		StartCoroutine(FixOffsetLine());
		
		// Home position for the scans and the leash, fixed here; later movement does not change
		// it.
		originalPos = transform.position;
		
		StartCoroutine(AgroLisosomaChecks());

        nanobotsKilled = GameObject.Find("Nanobots").GetComponent(typeof(NanobotsKilled)) as NanobotsKilled;

        // The sound children sit at the enemy's origin, so the positional audio plays from the
        // enemy.
        GameObject soundCloud = Instantiate(Resources.Load("cell/3dsoundsLisosoma")) as GameObject;
        soundCloud.transform.parent = this.gameObject.transform;
        soundCloud.transform.localPosition = Vector3.zero;

        snd_nbDied = soundCloud.transform.FindChild("NB_died_snd").gameObject;
        snd_nbUnderAttck = soundCloud.transform.FindChild("NB_underattack_snd").gameObject;
        snd_lisosomaEat = soundCloud.transform.FindChild("Lisosoma_eat_snd").gameObject;

        sourceExplosionNB = GameObject.Find("ExplosionNB_snd");

        // Only the two first-level scene names slow the chase and lengthen the escape window.
        if ((string.Compare(Application.loadedLevelName, "level_01") == 0) || (string.Compare(Application.loadedLevelName, "level_01_loadingIn") == 0))
        {
            bApplyModifier = true;
            secsToScape += secsToScapeModifier;
        }
	}
	
	/// <summary>
	/// Outside attack mode the enemy eases back home, closing about half of the remaining gap per
	/// second with a Lerp factor of deltaTime * 0.5. The distance is updated after FixLine, so the
	/// line texture uses the previous frame's distance.
	/// </summary>
	void Update () {
		if(!modeAttack) {
			transform.position = Vector3.Lerp(transform.position, originalPos, Time.deltaTime * 0.5f);
		}
		FixLine();
		CalculeDistanceToTarget();
		MantainLineAspect();
	}
	
	IEnumerator AgroLisosomaChecks() {
		while(true) {
			// Scans once a second rather than every frame.
			yield return new WaitForSeconds(1);
			nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
			for(int i = 0; i < nanobots.Length; i++) {
				// The first nanobot in lookup order that is within range is chosen, and the break
				// ignores any later match.
				if(Vector3.Distance(originalPos, nanobots[i].transform.position) <= minDistanceToAttack ) {
					advertLine.SetVertexCount(2);
					nanobotOnTarget = nanobots[i];
					modeAttack = true;
					StartCoroutine(AttackBehavior());
					break;
				}
			}
			
			// Keeps this loop from scanning again until AttackBehavior clears modeAttack.
			while(modeAttack) {
				yield return 0;
			}
		}
	}
	
	/// <summary>
	/// Runs one chase. Each frame the enemy moves toward the target with an acceleration that ramps
	/// from min to max over three seconds, and the pointer line is drawn while the target is
	/// farther than 5 units. The pursuit ends when the target leaves the leash radius, comes within
	/// distanceToDamage or is destroyed. After a catch the escape window and the kill run. The
	/// nanobot's NBProperties is read once at the start, so nanobotOnTarget must already be set
	/// when this coroutine starts.
	/// </summary>
	IEnumerator AttackBehavior() {
		bool inflictDamage = false;
		float minAceleration = 1;
		float maxAceleration = 2.5F;

        NBProperties nbProperties = nanobotOnTarget.GetComponent(typeof(NBProperties)) as NBProperties;

        if (bApplyModifier)
        {
            minAceleration *= acelModifier;
            maxAceleration *= acelModifier;
        }

        advertLine.SetVertexCount(2);
		
		while (modeAttack) {
			bool underAttack = true;
			// Each round restarts the speed ramp from minAceleration.
			float aceleration = minAceleration;
			float timeAc = 3;
			float originalTime = timeAc;
           
            //localizaci√≥n segura de nanobotOnTarget
            while (underAttack && nanobotOnTarget != null) {

                // Any exception thrown during this frame's step is caught and ignored, and the
                // loop yields and tries again on the next frame.
                try
                {
                    //dibujando la linea
                    if (distanceToTarget >= 5 && nanobotOnTarget != null)
                    {
                        advertLine.SetVertexCount(2);
                        // The endpoints are pulled 3 units in from this enemy and 2 units in from
                        // the target, so the line spans the gap between the two objects rather
                        // than their centres.
                        advertLine.SetPosition(0, transform.position + (nanobotOnTarget.transform.position - transform.position).normalized * 3);
                        advertLine.SetPosition(1, nanobotOnTarget.transform.position + (transform.position - nanobotOnTarget.transform.position).normalized * 2);
                    }
                    else
                    {
                        advertLine.SetVertexCount(0);
                    }
                    //moviendo el lisosoma
                    transform.Translate((nanobotOnTarget.transform.position - transform.position).normalized * Time.deltaTime * aceleration, Space.World);
                    //por si se sale del rango permitido del lisosoma
                    if (Vector3.Distance(originalPos, nanobotOnTarget.transform.position) > minDistanceToAttack)
                    {
                        // The target has left the leash radius around home. Ending attack mode
                        // lets Update pull the enemy back and lets the scan run again.
                        modeAttack = false;
                        underAttack = false;
                        break;
                    }
                    //verifico si ya puede hacer daño
                    float currentDistanceToNB = Vector3.Distance(transform.position, nanobotOnTarget.transform.position);
                    if (currentDistanceToNB <= distanceToDamage)
                    {
                        // Caught: the escape window below runs next.
                        inflictDamage = true;
                        underAttack = false;
                        break;
                    }

                    //planteo la aceleraci√≥n para que tome velocidad cuando se acerca al target
                    if (timeAc > 0)
                    {
                        timeAc -= Time.deltaTime;
                        // timeAc counts down from 3 to 0, so the Lerp factor falls from 1 to 0 and
                        // the acceleration rises from min to max. For example, after 1.5 s with 1
                        // and 2.5 it is 1.75. Once timeAc reaches 0 the last value is kept.
                        aceleration = Mathf.Lerp(maxAceleration, minAceleration, timeAc / originalTime);
                    }

                    // The eat animation and sounds start inside 2 units, before the 1-unit catch;
                    // the sounds are only checked while the eat clip is not already playing.
                    if (currentDistanceToNB <= 2f && nanobotOnTarget != null)
                    {
                        //animacion de comer y sonidos
                        if (!gameObject.animation.IsPlaying("eat"))
                        {
                            gameObject.animation.CrossFade("eat", 0.2f);

                            if (!snd_lisosomaEat.audio.isPlaying)
                            {
                                snd_lisosomaEat.audio.Play();
                            }

                            if (!snd_nbUnderAttck.audio.isPlaying)
                            {
                                snd_nbUnderAttck.audio.Play();
                            }
                        }
                        
                    }
                }
                catch
                {
                }
                // One pursuit step per frame.
                yield return 0;
            }  // while (underAttack) {
            // The line is hidden once the pursuit loop exits.
            advertLine.SetVertexCount(0);

            //dar una chance para escapar
            if (inflictDamage && !nbProperties.onLisosoma)
            {
                // onLisosoma is set only if the nanobot is still within distanceToScape. If it was
                // already set, this whole escape block is skipped. distanceToTarget comes from
                // Update, so it can lag by up to one frame.
                if (nanobotOnTarget != null && distanceToTarget < distanceToScape)
                {
                    nbProperties.onLisosoma = true;
                }

                // The escape window, which lasts 8 seconds on the first level.
                yield return new WaitForSeconds(secsToScape);

                if (nanobotOnTarget != null && distanceToTarget < distanceToScape)
                {
                    // The nanobot is still in reach, so its NBOnMouse, NBSelection, NBUbication
                    // and NBSmoothMove are switched off. One more second then passes before the
                    // final check.
                    DeactivateNBFunctions();
                    yield return new WaitForSeconds(1);
                }

                if (nanobotOnTarget != null && distanceToTarget < distanceToScape)
                {
                    // Killed: the total goes up, and so does the per-family counter for family
                    // index 1, 2 or 3; any other index only counts toward the total.
                    nanobotsKilled.killedNanobots++;
                    NBProperties nbPropertiesLocal = nanobotOnTarget.GetComponent(typeof(NBProperties)) as NBProperties;

                    if (nbPropertiesLocal.nanofamilyIndex == 1)
                    {
                        nanobotsKilled.killedConstructors++;
                    }
                    else if (nbPropertiesLocal.nanofamilyIndex == 2)
                    {
                        nanobotsKilled.killedGatherer++;
                    }
                    else if (nbPropertiesLocal.nanofamilyIndex == 3)
                    {
                        nanobotsKilled.killedHunter++;
                    }

                    GameObject explosion = Instantiate(Resources.Load("particles/nb_explosion")) as GameObject;
                    explosion.transform.position = nanobotOnTarget.transform.position;

                    GameObject soundExplosion = Instantiate(sourceExplosionNB) as GameObject;
                    soundExplosion.transform.position = nanobotOnTarget.transform.localPosition;
                    yield return 0;

                    soundExplosion.audio.Play();

                    AutoDestructSoundGO autoDestructSoundGO = soundExplosion.GetComponent(typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
                    autoDestructSoundGO.enabled = true;

                    // After the Destroy, nanobotOnTarget compares equal to null, which sends the
                    // coroutine into the reset block below.
                    Destroy(nanobotOnTarget);
                    logicLevel.dLOGIC_GAME("lisosomakillnano");

                    if (!gameObject.animation.IsPlaying("idle"))
                    {
                         gameObject.animation.CrossFade("idle", 0.2f);
                    }

                    if (snd_lisosomaEat.audio.isPlaying)
                    {
                        snd_lisosomaEat.audio.Stop();
                    }

                    if (snd_nbUnderAttck.audio.isPlaying)
                    {
                        snd_nbUnderAttck.audio.Stop();
                    }

                    snd_nbDied.audio.Play();
                }

				// Whether or not the kill happened, a caught case ends attack mode.
				underAttack = false;
				modeAttack = false;
				inflictDamage = false;
			}
			
			//checkings de seguridad
			if (nanobotOnTarget == null || distanceToTarget > distanceToScape)
            {
                // Reset path, taken when the target is gone or out of escape reach. A survivor has
                // onLisosoma cleared so it can be caught again, the idle animation returns, the
                // eat and attack sounds stop, and the coroutine ends.
                underAttack = false;
				modeAttack = false;
				inflictDamage = false;
				
				if(nanobotOnTarget != null)
					nbProperties.onLisosoma = false;
				
				if (!gameObject.animation.IsPlaying("idle"))
                {
                    gameObject.animation.CrossFade("idle", 0.2f);
                }
                
                if (snd_lisosomaEat.audio.isPlaying)
                {
                    snd_lisosomaEat.audio.Stop();
                }

                if (snd_nbUnderAttck.audio.isPlaying)
                {
                    snd_nbUnderAttck.audio.Stop();
                }
                
                break;
			}
			
			// Reached when the target is still within distanceToScape but the escape block was
			// skipped because the target was already marked onLisosoma; another round then starts
			// on the next frame with the line hidden.
			yield return 0;
			advertLine.SetVertexCount(0);
		}		
	}
	
	
	/// <summary>
	/// Leaves the last value in place when there is no target.
	/// </summary>
	void CalculeDistanceToTarget () {
		if(nanobotOnTarget != null) {
			distanceToTarget = Vector3.Distance(transform.position, nanobotOnTarget.transform.position);
		}
	}
	
	/// <summary>
	/// Tiles the line texture once per 2 units of distance, so 10 units gives a scale of 5, and
	/// scrolls it by currentOffset.
	/// </summary>
	void FixLine() {
		if(nanobotOnTarget != null) {
			advertLine.material.SetTextureScale ("_MainTex", new Vector2(distanceToTarget/2,1)); 
			advertLine.material.SetTextureOffset ("_MainTex", new Vector2(currentOffset,1));
		}
	}
	
	/// <summary>
	/// Switches off four components on the target and expects all of them to be present.
	/// </summary>
	void DeactivateNBFunctions() {
		if(nanobotOnTarget != null) {
			NBOnMouse       nbOnMouse        = nanobotOnTarget.GetComponent(typeof(NBOnMouse)) as NBOnMouse;
			NBSelection	    nbSelection      = nanobotOnTarget.GetComponent(typeof(NBSelection)) as NBSelection;
			NBUbication     nbUbication      = nanobotOnTarget.GetComponent(typeof(NBUbication)) as NBUbication;
			NBSmoothMove    nbSmoothMove     = nanobotOnTarget.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
			nbOnMouse.enabled = false;
			nbSelection.enabled = false;
			nbUbication.enabled = false;
			nbSmoothMove.enabled = false;
		}
	}
	
	/// <summary>
	/// Sweeps currentOffset from 1 to 0 over 0.5 s, reaching 0.75 after 0.125 s, then starts over;
	/// it runs for as long as the object lives.
	/// </summary>
	IEnumerator FixOffsetLine() {
		while(true) {
			float time = 0.5F;
			float originalTime = time;
			currentOffset = 1;
			while(time > 0) {
				time -= Time.deltaTime;
				currentOffset = Mathf.Lerp(0, 1, time/originalTime);
				yield return 0;
			}
			yield return 0;
		}
	}
	
	/// <summary>
	/// Puts back the material captured in Start whenever the renderer's material differs from it.
	/// </summary>
	void MantainLineAspect() {
		if(advertLine.material != currentMaterialLine) {
			advertLine.material = currentMaterialLine;
		}
	}
}
