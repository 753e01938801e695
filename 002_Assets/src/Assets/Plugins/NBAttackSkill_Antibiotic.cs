/*
 * Handles a cooldown-limited special attack. When useSkill is set and
 * NBQueueSkillController.canExecSkill allows it, Update starts UseSkill_Antibiotic and uses up
 * both flags. The coroutine pauses NBAttack's normal fire, launches a copy of the "pildora_verde"
 * child at the current target and damages it on impact. MoveSkillModel signals the impact through
 * skillModelImpact. CheckSkillDelay sets skillAvailable back 10 s after it goes false, and
 * outOfRange is recomputed every frame against skillRange (40).
 */
using UnityEngine;
using System.Collections;

public class NBAttackSkill_Antibiotic : MonoBehaviour {
		
		public bool skillAvailable=true;
		private float skillDelay=10f;
		
		public bool useSkill=false;
		private int damageSkill=75;
		private float skillRange=40f;
		private float delayDamage=2f;
		private NBAttack nbAttack;
		private float currentRange=0;
		
		public bool outOfRange=false;
		
		private NBQueueSkillController nbQueueSkillController;
		private GameObject skillSound;
		private NBAnimationControl nbAnimationControl;
		
		private GameObject skillModel;
		private bool skillModelImpact=false;
		
		private GameObject impactSound;
		
		// Use this for initialization
		void Start () {
				nbAttack=gameObject.GetComponent(typeof(NBAttack)) as NBAttack;
				nbQueueSkillController=gameObject.GetComponent(typeof(NBQueueSkillController)) as NBQueueSkillController;
				skillSound=gameObject.transform.FindChild("3dsounds").FindChild("NB_Skill1_snd").gameObject;
				nbAnimationControl=gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
				
				skillModel=gameObject.transform.FindChild("pildora_verde").gameObject;
				impactSound=skillModel.transform.FindChild("SkillImpact_snd").gameObject;
				
				StartCoroutine(CheckSkillDelay());
		}
		
		// Update is called once per frame
		void Update () {
				// Update does not test skillAvailable itself; clearing it here only starts the
				// cooldown.
				if(useSkill && nbQueueSkillController.canExecSkill){
						StartCoroutine(UseSkill_Antibiotic());
						skillAvailable=false;
						nbQueueSkillController.canExecSkill=false;
						useSkill=false;
				}
				
				CheckOutOfRange();
		}
		
		/// <summary>
		/// outOfRange is true when there is no target or the target is 40 units away or more.
		/// </summary>
		private void CheckOutOfRange(){
				if(nbAttack.myCurrentEnemie != null){
						currentRange=Vector3.Distance(transform.position,nbAttack.myCurrentEnemie.transform.position);
						if(currentRange<skillRange){
								outOfRange=false;
						}else if(currentRange>=skillRange){
								outOfRange=true;
						}
				}else if(nbAttack.myCurrentEnemie == null){
						outOfRange=true;
				}
		}
		
		private IEnumerator CheckSkillDelay()
		{
				while(true){
						if(!skillAvailable){
								yield return new WaitForSeconds(skillDelay);
								skillAvailable=true;
						}
						yield return 0;
				}
		}
		
		/// <summary>
		/// The sound plays after randomWait, and the projectile launches at delayDamage (2 s) in
		/// total. For example, with randomWait 0.3 the sound plays at 0.3 s and the launch comes
		/// 1.7 s later.
		/// </summary>
		private IEnumerator UseSkill_Antibiotic()
		{
				// The flag is set even when the range test below fails.
				nbAttack.onSkillAttack=true;
				float randomWait=Random.Range(0.01f,0.5f);
				GameObject lastEnemie=nbAttack.myCurrentEnemie;
				if(lastEnemie != null && Vector3.Distance(transform.position,lastEnemie.transform.position) < skillRange){
						nbAnimationControl.isFireSkill=true;
						BGProperties bgPropertiestmp=lastEnemie.GetComponent(typeof(BGProperties)) as BGProperties;	
						
						yield return new WaitForSeconds(randomWait);
						if(nbAttack.myCurrentEnemie != null){
								skillSound.audio.Play();
						}
						yield return new WaitForSeconds(delayDamage-randomWait);
						
						//DELETE SOUND BELL where none enemie
						if(nbAttack.myCurrentEnemie != null){
								// The target is read again, so the projectile goes to whatever
								// enemy NBAttack holds at the 2 s mark.
								lastEnemie=nbAttack.myCurrentEnemie;
								bgPropertiestmp=lastEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
								StartCoroutine(MoveSkillModel(lastEnemie));		
						}else if(nbAttack.myCurrentEnemie == null){
								skillSound.audio.Stop();
								yield break;
						}
						
						// This waits one frame at a time until MoveSkillModel reports impact. The
						// flag is cleared at the end so the next use waits again.
						while(!skillModelImpact){
								yield return 0;
						}
						
				
											
						if(lastEnemie != null){
								ParticlesAppear(lastEnemie.transform.position);
						}
						// Family 2 targets lose damageSkill (75) points; any other family loses 5.
						if(lastEnemie !=null && bgPropertiestmp.familyIndex==2){
								bgPropertiestmp.lifePoints=bgPropertiestmp.lifePoints-damageSkill;
						}else if(lastEnemie !=null && bgPropertiestmp.familyIndex!=2){
								bgPropertiestmp.lifePoints=bgPropertiestmp.lifePoints-5;
						}
						
						skillModelImpact=false;
				}
		}
		
		
		private IEnumerator MoveSkillModel(GameObject target)
		{
				float distanceTolerance=1f;
				float currentDistance=0f;
				float velocSkill=0.1f;
				
				// The copy is visible only through its "Bone01" renderer.
				GameObject skillModelClone=Instantiate(skillModel, transform.position, transform.rotation) as GameObject;
				GameObject rendererGO=skillModelClone.transform.FindChild("Bone01").gameObject;
				rendererGO.renderer.enabled=true;
				// It starts at the zero vector and takes the target's position on the first frame
				// while the target exists.
				Vector3 lastPositionTarget = new Vector3();
				
				while(true){
		
						if(target!=null){
								currentDistance=Vector3.Distance(skillModelClone.transform.position,target.transform.position);
								lastPositionTarget=target.transform.position;			
						}else if(target == null){
								// Once the target is destroyed, the projectile keeps flying to the
								// last recorded position.
								currentDistance=Vector3.Distance(skillModelClone.transform.position,lastPositionTarget);
						}	
				
						if(currentDistance >= distanceTolerance){
								// deltaTime/velocSkill gives a speed of 10 units per second.
								skillModelClone.transform.Translate((lastPositionTarget - skillModelClone.transform.position).normalized*(Time.deltaTime/velocSkill),Space.World);	
						}else if(currentDistance < distanceTolerance){
								// At impact, a clone of the impact sound plays and its
								// AutoDestructSoundGO is enabled, then the projectile is destroyed
								// and the impact is reported.
								GameObject cloneSound=Instantiate(impactSound, impactSound.transform.position, impactSound.transform.rotation) as GameObject;
								cloneSound.audio.Play();
								AutoDestructSoundGO auctuDestructSoundGO=cloneSound.GetComponent(typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
								auctuDestructSoundGO.enabled=true;
								Destroy(skillModelClone);
				
								skillModelImpact=true;
								break;
						}
						yield return 0;
				}		

		
		}
		
		private void ParticlesAppear(Vector3 target)
		{
				// The "particles/exp_verde" prefab is loaded from Resources on every impact.
				GameObject particleModel=Instantiate(Resources.Load("particles/exp_verde")) as GameObject; 
				particleModel.transform.position=target;
		}		
}
