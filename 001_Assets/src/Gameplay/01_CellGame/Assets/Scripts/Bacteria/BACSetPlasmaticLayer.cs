/*
 * Dissolves and then removes a bacterium's outer ball as it loses life points. The first Update
 * finds the child objects and sets a threshold 100 points below the current life. Each later frame
 * raises the ball's _Cutoff with the damage taken. At the threshold the ball is destroyed with a
 * sound and the model crossfades to "idle1".
 */
using UnityEngine;

public class BACSetPlasmaticLayer : MonoBehaviour {
	
	
	//parent
	private GameObject bacteriaBall;
	private GameObject bacteriaBallRenderer;
	private GameObject model;
	
	private BGProperties bgProperties;
	private int limitToDestroyLayer;
	private int pointsToDestroyLayer = 100; //25lps=4s
	
	private float percentDestroyed;
	
	private bool initScript;
	
	
	private GameObject sourceExplosionSound;
	
	// Use this for initialization
	void Start () {
	
		sourceExplosionSound = GameObject.Find( "BacBall_Explosion_snd" );
		
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
	
		if(!initScript){
			bacteriaBall = gameObject.transform.FindChild( "bacteria_ball" ).gameObject;
			bacteriaBallRenderer = bacteriaBall.transform.FindChild("Bacteria_ball").gameObject;
		
			model = gameObject.transform.FindChild( "model" ).gameObject;
			
			
			bgProperties = gameObject.GetComponent( typeof(BGProperties) ) as BGProperties;
			limitToDestroyLayer = bgProperties.lifePoints - pointsToDestroyLayer;
			
			
			initScript = true;
		}//end  if
		
		if( bacteriaBall != null && limitToDestroyLayer < bgProperties.lifePoints ){
			
			// This is the fraction of the 100 points still left: after 25 points are lost it is
			// 0.75, giving a cutoff of 0.25, and the cutoff reaches 1 at the threshold.
			percentDestroyed = (float)(bgProperties.lifePoints - limitToDestroyLayer)/pointsToDestroyLayer;
			
			bacteriaBallRenderer.renderer.material.SetFloat("_Cutoff",  1f-percentDestroyed );
		}//end  if.
		
		
		if( bacteriaBall != null && limitToDestroyLayer >= bgProperties.lifePoints ){
			model.animation.CrossFade("idle1", 1);
			
			BacteriaBallSoundDestroyed();
			
			// Once destroyed, bacteriaBall compares equal to null, so neither block runs again.
			DestroyImmediate(bacteriaBall);
		}//end  if.
		
	}//end void Update ().
	
	void BacteriaBallSoundDestroyed(){
		GameObject temp = Instantiate(sourceExplosionSound) as GameObject;
		temp.transform.position = gameObject.transform.position;
		
		temp.audio.Play();
		
		AutoDestructSoundGO temp1 = (AutoDestructSoundGO) temp.GetComponent(typeof(AutoDestructSoundGO));
		temp1.enabled = true;
	}//end  void BacteriaBallSoundDestroyed().
	
}//end public class BACSetPlasmaticLayer : MonoBehaviour.
