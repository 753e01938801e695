/*
 * Makes a lysosome chase and consume tagged nanobots that come near its home position. Start
 * creates a warning line and a sound container under the object, then runs two endless coroutines:
 * one scrolls the line texture, and the other polls for targets once a second and hands each
 * target to AttackBehavior. The modeAttack flag is the shared switch: while it is set, polling
 * waits and Update stops pulling the object home. Update refreshes the target distance, the line
 * texture and the line material every frame, and AttackBehavior reads that distance when it
 * decides whether to kill or give up.
 */
using System.Collections;
using System.Collections.Generic;
using Bidimensional;
using UnityEngine;
using Stealth;
using System;



public class AgroLisosoma : MonoBehaviour
{
		GameObject[] nanobots;
		GameObject nanobotOnTarget;
		bool modeAttack;
		/// <summary>
		/// The radius is measured around originalPos, not the current position. Nanobots inside it
		/// are chased, and leaving it ends the chase.
		/// </summary>
		float minDistanceToAttack = 50.0f;
		/// <summary>
		/// Once the lysosome is this close, the chase stops and the kill sequence starts.
		/// </summary>
		float distanceToDamage = 1.0f;
		/// <summary>
		/// Seconds a caught nanobot has to get more than distanceToScape away before it is
		/// destroyed.
		/// </summary>
		float secsToScape = 3.0f;
		float distanceToScape = 2.0f;
		/// <summary>
		/// The home position recorded in Start, which Update drifts back to whenever no attack is
		/// running.
		/// </summary>
		Vector3 originalPos;
		GameObject advertLineGO;
		LineRenderer advertLine;

		float distanceToTarget;
		float currentOffset;
		Material currentMaterialLine;
		NanobotsKilled nanobotsKilled;

		LogicLevel logicLevel;
		GameObject sourceExplosionNB;

		GameObject snd_nbDied;
		GameObject snd_nbUnderAttck;
		GameObject snd_lisosomaEat;

		void Start ()
		{
				logicLevel = GameObject.Find ("LogicLevelGO").GetComponent (typeof(LogicLevel)) as LogicLevel;
				advertLineGO = UnityEngine.Object.Instantiate (Resources.Load ("lines/lisosoma_line"), transform.position, transform.rotation) as GameObject;
				advertLineGO.transform.parent = gameObject.transform;
				advertLine = advertLineGO.GetComponent (typeof(LineRenderer)) as LineRenderer;
				currentMaterialLine = advertLine.material;
		
				StartCoroutine (FixOffsetLine ());
		
				originalPos = transform.position;
		
				StartCoroutine (AgroLisosomaChecks ());
		
				nanobotsKilled = GameObject.Find ("Nanobots").GetComponent (typeof(NanobotsKilled)) as NanobotsKilled;

				GameObject soundContainer3dSounds = UnityEngine.Object.Instantiate (Resources.Load ("cell/3dsoundsLisosoma")) as GameObject;
				soundContainer3dSounds.transform.parent = gameObject.transform;
				soundContainer3dSounds.transform.localPosition = Vector3.zero;

				snd_nbDied = soundContainer3dSounds.transform.FindChild ("NB_died_snd").gameObject;
				snd_nbUnderAttck = soundContainer3dSounds.transform.FindChild ("NB_underattack_snd").gameObject;
				snd_lisosomaEat = soundContainer3dSounds.transform.FindChild ("Lisosoma_eat_snd").gameObject;
		
				sourceExplosionNB = GameObject.Find ("ExplosionNB_snd");
		}
	
		void Update ()
		{
				if (!modeAttack) {
						// Each frame this moves a fraction of the remaining gap, so the return
						// slows as the object nears home.
						transform.position = Vector3.Lerp (transform.position, originalPos, Time.deltaTime * 0.5f);
				}

				FixLine ();
				CalculeDistanceToTarget ();
				MantainLineAspect ();
		}

		IEnumerator AgroLisosomaChecks ()
		{
				while (true) {
						yield return new WaitForSeconds (1.0f);
			
						nanobots = GameObject.FindGameObjectsWithTag ("nanobotTag");
			
						for (int i=0; i<nanobots.Length; i++) {
								// Each poll picks only the first tagged nanobot within range, in
								// the order the search returns them.
								if (Vector3.Distance (originalPos, nanobots [i].transform.position) <= minDistanceToAttack) {
										advertLine.SetVertexCount (2);
										nanobotOnTarget = nanobots [i];
										modeAttack = true;
										StartCoroutine (AttackBehavior ());
										break;
								}
						}

						// New polls are blocked until modeAttack is cleared, so at most one
						// AttackBehavior runs at a time.
						while (modeAttack) {
								yield return 0;
						}
				}
		}

		IEnumerator AttackBehavior ()
		{
				bool killNB = false;
				bool escape = true;

				// Chase speed ramps from secsSpeedAccel to maxSpeedTarget over 3 seconds. For
				// example, 1.5 seconds in gives Lerp(2.5, 1, 0.5) = 1.75. Once the timer passes
				// zero, Lerp clamps t and the speed stays at 2.5.
				float secsSpeedAccel = 1.0f;

				float maxSpeedTarget = 2.5f;
				float speedTarget = secsSpeedAccel;

				NBProperties nbProperties = nanobotOnTarget.GetComponent (typeof(NBProperties)) as NBProperties;

				advertLine.SetVertexCount (2);

				// Each pass of this loop is one chase with a fresh speed ramp, and passes repeat
				// while modeAttack stays set.
				while (modeAttack) {
						escape = true;
						speedTarget = secsSpeedAccel;

						float secsResetSpeedAccel = 3.0f;
						float secsResetSpeedAccelFix = secsResetSpeedAccel;
			
						while (nanobotOnTarget != null) {

								// An exception in any frame is swallowed, and the chase resumes on
								// the next frame.
								try {
										// The line is drawn only beyond 5 units. It starts 3 units
										// out from the lysosome and ends 2 units short of the
										// nanobot.
										if (distanceToTarget >= 5.0f && nanobotOnTarget != null) {
												advertLine.SetVertexCount (2);
												advertLine.SetPosition (0, transform.position + (nanobotOnTarget.transform.position - transform.position).normalized * 3.0f);
												advertLine.SetPosition (1, nanobotOnTarget.transform.position + (transform.position - nanobotOnTarget.transform.position).normalized * 2.0f);
										} else {
												advertLine.SetVertexCount (0);
										}
				
										transform.Translate ((nanobotOnTarget.transform.position - transform.position).normalized * Time.deltaTime * speedTarget, Space.World);
				
										if (secsResetSpeedAccel > 0) {
												secsResetSpeedAccel -= Time.deltaTime;
												speedTarget = Mathf.Lerp (maxSpeedTarget, secsSpeedAccel, secsResetSpeedAccel / secsResetSpeedAccelFix);
										}
				
										// Range is checked from the home position, so a chase ends
										// once the nanobot leaves that circle, however close the
										// lysosome is.
										if (Vector3.Distance (originalPos, nanobotOnTarget.transform.position) > minDistanceToAttack) {
												modeAttack = false;
												escape = false;
												break;
										}
				
										float distanceToNano = Vector3.Distance (transform.position, nanobotOnTarget.transform.position);
					
										if (distanceToNano <= distanceToDamage) {
												killNB = true;
												escape = false;
												break;
										}
					
										// Between distanceToDamage and 2 units, the eat animation
										// and both sounds start, each only if it is not already
										// playing.
										if (distanceToNano <= 2.0f && nanobotOnTarget != null) {
												if (!gameObject.animation.IsPlaying ("eat")) {
														gameObject.animation.CrossFade ("eat", 0.2f);

														if (!snd_lisosomaEat.audio.isPlaying)
																snd_lisosomaEat.audio.Play ();

														if (!snd_nbUnderAttck.audio.isPlaying)
																snd_nbUnderAttck.audio.Play ();
												}
										}
								} catch {
						
								} finally {
								}
				
								yield return 0;
						}
			
						advertLine.SetVertexCount (0);

						// The kill block is skipped when the nanobot is already flagged
						// onLisosoma.
						if (killNB && !nbProperties.onLisosoma) {
								if (nanobotOnTarget != null && distanceToTarget < distanceToScape)
										nbProperties.onLisosoma = true;

								// The 2-unit check is repeated after each wait, so the nanobot is
								// spared if it gets away during the 3 seconds or during the
								// following second.
								yield return new WaitForSeconds (secsToScape);

								if (nanobotOnTarget != null && distanceToTarget < distanceToScape) {
										DeactivateNBFunctions ();
					
										yield return new WaitForSeconds (1.0f);
								}

								if (nanobotOnTarget != null && distanceToTarget < distanceToScape) {
										// Counts the kill in the total and by family index 1, 2 or
										// 3; any other index is counted only in the total.
										nanobotsKilled.killedNanobots++;

										NBProperties nbProps = nanobotOnTarget.GetComponent (typeof(NBProperties)) as NBProperties;

										if (nbProps.nanofamilyIndex == 1)
												nanobotsKilled.killedConstructors++;
										else if (nbProps.nanofamilyIndex == 2)
												nanobotsKilled.killedGatherer++;
										else if (nbProps.nanofamilyIndex == 3)
												nanobotsKilled.killedHunter++;

										GameObject nbExplosionGO = UnityEngine.Object.Instantiate (Resources.Load ("particles/nb_explosion")) as GameObject;
										nbExplosionGO.transform.position = nanobotOnTarget.transform.position;
										
										GameObject sourceExplosionNBClone = UnityEngine.Object.Instantiate (sourceExplosionNB) as GameObject;
										sourceExplosionNBClone.transform.position = nanobotOnTarget.transform.localPosition;
										
										yield return 0;
										
										sourceExplosionNBClone.audio.rolloffFactor = 0.01f;
										sourceExplosionNBClone.audio.Play ();
										
										AutoDestructSoundGO autoDestroySoundNBSound = sourceExplosionNBClone.GetComponent (typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
										autoDestroySoundNBSound.enabled = true;

										UnityEngine.Object.Destroy (nanobotOnTarget);

										logicLevel.dLOGIC_GAME ("lisosomakillnano");

										if (!gameObject.animation.IsPlaying ("idle")) {
												gameObject.animation.CrossFade ("idle", 0.2f);
										}
										
										if (snd_lisosomaEat.audio.isPlaying)
												snd_lisosomaEat.audio.Stop ();

										if (snd_nbUnderAttck.audio.isPlaying)
												snd_nbUnderAttck.audio.Stop ();

										snd_nbDied.audio.Play ();
								}

								// Clearing modeAttack lets polling resume and lets Update pull the
								// lysosome home.
								modeAttack = false;

								escape = false;

								killNB = false;
						}

						// Gives up when the target is gone or more than distanceToScape away. It
						// releases the nanobot's onLisosoma flag, resets the animation and sounds,
						// and ends the coroutine.
						if (nanobotOnTarget == null || distanceToTarget > distanceToScape) {

								escape = false;
								modeAttack = false;
								killNB = false;

								if (nanobotOnTarget != null)
										nbProperties.onLisosoma = false;

								if (!gameObject.animation.IsPlaying ("idle")) {
										gameObject.animation.CrossFade ("idle", 0.2f);
								}

								if (snd_lisosomaEat.audio.isPlaying)
										snd_lisosomaEat.audio.Stop ();
								
								if (snd_nbUnderAttck.audio.isPlaying)
										snd_nbUnderAttck.audio.Stop ();

								yield break;
						}

						// Otherwise it waits a frame and, if modeAttack is still set, starts
						// another chase.
						yield return 0;
						advertLine.SetVertexCount (0);
				}
		}
	
		void CalculeDistanceToTarget ()
		{
				if (nanobotOnTarget != null)
						distanceToTarget = Vector3.Distance (transform.position, nanobotOnTarget.transform.position);
		}

		void FixLine ()
		{
				if (nanobotOnTarget != null) {
						// Tiling follows the line length at one repeat per 2 units, so a 10-unit
						// gap gives scale 5.
						advertLine.material.SetTextureScale ("_MainTex", new Vector2 (distanceToTarget / 2, 1.0f));
						advertLine.material.SetTextureOffset ("_MainTex", new Vector2 (currentOffset, 1.0f));
				}
		}

		void DeactivateNBFunctions ()
		{
				if (nanobotOnTarget != null) {
						NBOnMouse nbOnMouse = nanobotOnTarget.GetComponent (typeof(NBOnMouse)) as NBOnMouse;
						NBSelection nbSelection = nanobotOnTarget.GetComponent (typeof(NBSelection)) as NBSelection;
						NBUbication nbUbication = nanobotOnTarget.GetComponent (typeof(NBUbication)) as NBUbication;
						NBSmoothMove nbSmoothMove = nanobotOnTarget.GetComponent (typeof(NBSmoothMove)) as NBSmoothMove;
						
						// The nanobot must carry all four of these components.
						nbOnMouse.enabled = false;
						nbSelection.enabled = false;
						nbUbication.enabled = false;
						nbSmoothMove.enabled = false;
				}
		}
	
		IEnumerator FixOffsetLine ()
		{
				while (true) {
						// Each cycle moves the offset linearly from 1 to 0 in 0.5 seconds (0.25
						// seconds in gives 0.5), then pauses a frame and starts again at 1.
						float secs = 0.5f;
						float secsFix = secs;

						currentOffset = 1.0f;
			
						while (secs > 0) {
								secs -= Time.deltaTime;
								currentOffset = Mathf.Lerp (0.0f, 1.0f, secs / secsFix);
								yield return 0;
						}
			
						yield return 0;
				}
		}

		void MantainLineAspect ()
		{
				// Puts the cached material back if the line's material was replaced, so FixLine
				// keeps animating the material captured in Start.
				if (advertLine.material != currentMaterialLine) {
						advertLine.material = currentMaterialLine;
				}
		}
}
