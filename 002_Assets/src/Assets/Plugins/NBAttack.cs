/*
 * Runs a unit's automatic ranged combat: it picks a "badGuyTag" target within minDistance that it
 * can see, shoots it about once a second, turns toward it and moves the follow pivot to keep it in
 * range. Start caches the sibling components and starts FollowBadGuys. Update starts CheckEnemies
 * once the object carries "nanobotTag". Each frame, Update then sets canAttack from
 * NBSmoothMove.walk and steers the rotation. The shared state is myCurrentEnemie, canAttack and
 * onSkillAttack, which other scripts such as the antibiotic skill also set. Both coroutines loop
 * while nbProperties.isAlive.
 */
using UnityEngine;
using System.Collections;

public class NBAttack : MonoBehaviour {
		public GameObject myCurrentEnemie;
		
		private bool initializedCorutines = false;
		
		private LayerMask layerMask;
		
		public bool rotationControl=false;
		private int damagePoints=6;
		
		public bool canAttack = true;
		public float minDistance = 20f;
		
		private NBProperties nbProperties;
		private NBAnimationControl nbAnimationControl;
		private NBSmoothMove nbSmoothMove;
		
		private GameObject pivot;
		private NBAirMove nbAirMove;
		private GameObject model;
		public bool onSkillAttack=false;
		private float secsOnSkill=2f;
		
		private NBLightningFire nbLightningFire;
		private NBUbication nbUbication;
		private NBFireSoundControl nbFireSoundControl;
		
		void Start () {
				// A raycast that hits either the "Navigation" or "Membrana" layer counts as a
				// blocked line of sight.
				layerMask=(1 << LayerMask.NameToLayer ("Navigation") | 1 << LayerMask.NameToLayer ("Membrana"));
				
				nbProperties=gameObject.GetComponent(typeof(NBProperties)) as NBProperties;
				nbAnimationControl=gameObject.GetComponent(typeof(NBAnimationControl)) as NBAnimationControl;
				nbSmoothMove=gameObject.GetComponent(typeof(NBSmoothMove)) as NBSmoothMove;
				nbLightningFire=gameObject.GetComponent(typeof(NBLightningFire)) as NBLightningFire;
				
				model = gameObject.transform.FindChild("model").gameObject;
				
				// pivot is the object NBSmoothMove follows, so moving it in FollowBadGuys moves
				// the unit; its NBAirMove flags gate that movement.
				pivot = nbSmoothMove.goToFollow;
				nbAirMove=pivot.GetComponent (typeof(NBAirMove)) as NBAirMove;
				nbUbication=gameObject.GetComponent(typeof(NBUbication)) as NBUbication;
				nbFireSoundControl=gameObject.GetComponent(typeof(NBFireSoundControl)) as NBFireSoundControl;
				
				StartCoroutine(FollowBadGuys());
		}
		
		// Update is called once per frame
		void Update () {
				if(gameObject.tag != "nanobotTag"){
						return ;
				}
				
				// The flag makes sure CheckEnemies is started only once, however many frames pass.
				if(!initializedCorutines){
						StartCoroutine(CheckEnemies ());
						initializedCorutines = true;
				}
				
				
				// CheckMovement must run first, because FixRotation reads the canAttack value it
				// sets this frame.
				CheckMovement ();
				FixRotation();
		}
		
		private IEnumerator CheckEnemies()
		{
				float distanceHit=0f;

				while (nbProperties.isAlive) {

						if(!canAttack){
								
								if(myCurrentEnemie != null){
										if(model.animation.IsPlaying ("fire")){
												nbAnimationControl.isIdle=true;
										}
										
										nbUbication.underAttack=false;
								}
								
								yield return new WaitForSeconds (1f);
								
						}else{

								// Only an empty slot takes a new target: the first enemy within
								// minDistance with a clear ray. A held target beyond minDistance
								// is dropped, and the next in-range enemy can fill the slot in the
								// same pass. With minDistance 20, a target at 25 is cleared and a
								// later enemy at 15 is taken. The release runs inside the loop, so
								// it needs at least one tagged enemy.
								GameObject [] allEnemies=GameObject.FindGameObjectsWithTag ("badGuyTag");
								
								
								for (int i =0; i<allEnemies.Length; i++) {
										if (Vector3.Distance(allEnemies[i].transform.position, this.transform.position) <= minDistance && myCurrentEnemie==null){
												
												distanceHit=Vector3.Distance(allEnemies[i].transform.position, this.transform.position);
												
												if(!Physics.Raycast(transform.position,(allEnemies[i].transform.position-transform.position).normalized,distanceHit,layerMask)){ 
														myCurrentEnemie=allEnemies[i];
														break;
												}	
												
										}else if(myCurrentEnemie != null && Vector3.Distance(myCurrentEnemie.transform.position, this.transform.position) > minDistance){
												myCurrentEnemie=null;
										}
								}	
								
								
								
								
								
								if(myCurrentEnemie != null){
										// After a skill use, the normal shot waits secsOnSkill (2
										// s) before the flag is cleared.
										if(onSkillAttack){
												yield return new WaitForSeconds (secsOnSkill);
												onSkillAttack=false;
										}
									
										nbUbication.underAttack=true;
										
										// A random 0.01 to 0.5 s delay comes before each shot, so
										// a cycle with a target lasts about 1 to 1.5 s.
										yield return new WaitForSeconds(Random.Range(0.01f,0.5f));
										
										Attack(myCurrentEnemie);
								}else if(model.animation.IsPlaying ("fire")){
										nbFireSoundControl.playSoundAttack=false;
										nbUbication.underAttack=false;
										nbAnimationControl.isIdle=true;						
								}
			
								
			
								yield return new WaitForSeconds (1f);
								} // END else canAttack
						
				} //END WHILE
		}
		
		/// <summary>
		/// The parameter hides the field. Damage is applied at once by taking damagePoints (6) off
		/// the target's BGProperties.lifePoints, apart from the NBLightningFire visual coroutine.
		/// The target must carry BGProperties.
		/// </summary>
		private void Attack(GameObject myCurrentEnemie){
				
			
				if(myCurrentEnemie == null){
						return;
				}
				
				
				if(!model.animation.IsPlaying ("fire")){
						nbAnimationControl.isFire=true;
				}
				
				nbFireSoundControl.playSoundAttack=true;	
				StartCoroutine(nbLightningFire.normalFire(gameObject.transform.position,myCurrentEnemie.transform.position));
				
				BGProperties bgProperties=myCurrentEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
				
				
				bgProperties.lifePoints=bgProperties.lifePoints-damagePoints;
				
		}
		
		private void CheckMovement ()
		{
				// This runs every frame, so it overwrites any outside write to canAttack with the
				// opposite of walk.
				if (nbSmoothMove.walk == false) {
						canAttack = true;
				} else {
						canAttack = false;
						nbUbication.underAttack=false;
				}
		}
		
		
		
		private void FixRotation()
		{
				
				float slerpConst = 10.0f;
				Quaternion targetRotation;
				
				if(canAttack){
						if(myCurrentEnemie != null){
								float distanceOnRange=Vector3.Distance(this.transform.position,myCurrentEnemie.transform.position);
								
								if(distanceOnRange < minDistance){
										// The up vector runs from the world origin to the unit, so
										// the unit's up axis points away from the origin. A factor
										// of deltaTime*10 makes the turn converge over a few
										// frames.
										targetRotation = Quaternion.LookRotation (myCurrentEnemie.transform.position - transform.position, this.transform.position -Vector3.zero);
										this.transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * slerpConst);
										// otherRotationControl is raised only while this method
										// steers and is cleared in every other branch.
										nbSmoothMove.otherRotationControl=true;	
								}else{
										nbSmoothMove.otherRotationControl=false;
								}
						}else{
								nbSmoothMove.otherRotationControl = false;
						}
				}else{
						nbSmoothMove.otherRotationControl = false;
				}
				
		}
		
		private IEnumerator FollowBadGuys()
		{
				// maxLimitToFollow is copied once, so later changes to minDistance don't reach
				// this loop.
				float maxLimitToFollow=minDistance;
				float minLimitToFollow=7f;
				
				while(nbProperties.isAlive){
						
						if(canAttack
								&& myCurrentEnemie!=null
								&& !nbAirMove.follow
								&& !nbAirMove.canMove
								&& !nbSmoothMove.walk
								&& !onSkillAttack){
								
								float currentDistance=Vector3.Distance(this.transform.position,myCurrentEnemie.transform.position);
								BGProperties bgProperties=myCurrentEnemie.GetComponent(typeof(BGProperties)) as BGProperties;
								// Family 1 sets the inner limit to 11 and family 2 sets it to 15.
								// The value is never reset, so other families keep the initial 7
								// or the last value set.
								if(bgProperties.familyIndex==1){
										minLimitToFollow=11;
								}else if(bgProperties.familyIndex==2){
										minLimitToFollow=15;
								}
								
								bool stillCanSeeEnemy;
								
								if(!Physics.Raycast(transform.position,(myCurrentEnemie.transform.position-transform.position).normalized,currentDistance,layerMask)){ 
										stillCanSeeEnemy=true;
								}else{
										
										stillCanSeeEnemy=false;
								}
								
								if(currentDistance<maxLimitToFollow && currentDistance>minLimitToFollow && stillCanSeeEnemy){
										// The pivot goes on the line from target to unit,
										// minLimitToFollow/2 from the target. For example, with
										// family 2 (limit 15) and a distance of 18, the pivot
										// lands 7.5 units from the target.
										pivot.transform.position=myCurrentEnemie.transform.position-(myCurrentEnemie.transform.position-this.transform.position).normalized*(minLimitToFollow/2);
								}
	
						}
						
						yield return new WaitForSeconds(1f);
				}
		}
}
