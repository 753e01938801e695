/*
 * Fades the bacteria_ball shell as the object loses its first 100 life points, then crossfades the
 * model to idle1, plays an explosion sound and removes the shell. The child objects and
 * BGProperties are fetched in the first Update, and the threshold is computed from the lifePoints
 * value at that moment.
 */
using UnityEngine;

public class BACSetPlasmaticLayer : MonoBehaviour {

	private GameObject bacteriaBall;
	private GameObject bacteriaBallRenderer;
	private GameObject model;
	private BGProperties bgProperties;
	private int pointsToDestroyLayer = 100;
	private int limitToDestroyLayer;
	private float percentDestroyed;
	private bool initScript;
	private GameObject sourceExplosionSound;

	// Use this for initialization
	void Start () {
		sourceExplosionSound = GameObject.Find("BacBall_Explosion_snd");
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!initScript) {
			bacteriaBall = (GameObject)this.gameObject.transform.FindChild("bacteria_ball").gameObject;
			bacteriaBallRenderer = (GameObject)bacteriaBall.transform.FindChild("Bacteria_ball").gameObject;
			model = (GameObject)this.gameObject.transform.FindChild("model").gameObject;
			bgProperties = this.gameObject.GetComponent(typeof(BGProperties)) as BGProperties;
            // The threshold is 100 below the life at first Update; e.g. 250 life gives 150.
            limitToDestroyLayer = bgProperties.lifePoints - pointsToDestroyLayer;
			initScript = true;
		}
		
		if(bacteriaBall != null && limitToDestroyLayer < bgProperties.lifePoints) {
            // With a threshold of 150, full life 250 gives 1.0 and a _Cutoff of 0, while 200 life
            // gives 0.5 and a _Cutoff of 0.5, so the cutoff rises as damage accumulates.
            percentDestroyed = ((float)bgProperties.lifePoints - (float)limitToDestroyLayer) / pointsToDestroyLayer;
			bacteriaBallRenderer.renderer.material.SetFloat("_Cutoff" ,1.0f - percentDestroyed); 
		}
		
		// Once life reaches the threshold the shell is destroyed, after which bacteriaBall
		// compares equal to null and neither branch runs again.
		if(bacteriaBall != null && limitToDestroyLayer >= bgProperties.lifePoints) {
			model.animation.CrossFade("idle1", 1.0f);
			BacteriaBallSoundDestroyed();
			GameObject.DestroyImmediate(bacteriaBall);
		}
	}
	
	private void BacteriaBallSoundDestroyed() {
	
		// The sound plays from a copy of a scene object placed at this object's position, and
		// AutoDestructSoundGO is enabled on that copy.
		GameObject tempSound = GameObject.Instantiate(sourceExplosionSound) as GameObject;
		tempSound.transform.position = this.gameObject.transform.position;
		tempSound.audio.Play();
		AutoDestructSoundGO autoDestructSoundGO = tempSound.GetComponent(typeof(AutoDestructSoundGO)) as AutoDestructSoundGO;
		autoDestructSoundGO.enabled = true;
	}
}
