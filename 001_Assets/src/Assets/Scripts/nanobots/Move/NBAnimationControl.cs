/*
 * Turns request flags set by other components into legacy Animation cross-fades on the "model"
 * child. Update serves one request per frame, in the order idle, walk, eat, construct, fire,
 * fireskill, broken, and clears only the flag it used. The have flags gate the clips the model
 * supports. A self-restarting coroutine plays an occasional taunt, which only happens if idle was
 * the most recent request.
 */
using UnityEngine;
using System.Collections;

public class NBAnimationControl : MonoBehaviour {

	private GameObject model;

	private float timeCrossFade = 0.2f;

	public bool haveTaunt;
	public bool haveEat;
	public bool haveConstruct;
	public bool haveFire;
	public bool haveFireSkill;
	public bool haveBroken;

	public bool isIdle;
	private bool canTaunt;
	public bool isWalk;
	public bool isTaunt;

	public bool isEat;

	public bool isConstruct;

	public bool isFire;

	public bool isFireSkill;

	public bool isBroken;

	// Use this for initialization
	void Start () {
		model = transform.FindChild("model").gameObject;
		model.animation.Play("idle");
		// canTaunt starts true so a taunt can play before any request arrives.
		isIdle = false;
		canTaunt = true;

		StartCoroutine(ApplyTaunt());
	}
	
	// Update is called once per frame
	void Update () {
		// Only the first matching branch runs; other raised flags stay set and are served on later
		// frames.
		if(isIdle){
			model.animation.CrossFade("idle",timeCrossFade);
			canTaunt = true;
			isIdle = false;
		}else if(isWalk){
			model.animation.CrossFade("walk",timeCrossFade);
			canTaunt = false;
			isWalk = false;
		}else if(haveEat && isEat){
			// Eat, construct and broken use CrossFade's default fade length instead of
			// timeCrossFade.
			model.animation.CrossFade("eat");
			canTaunt = false;
			isEat = false;
		}else if(haveConstruct && isConstruct){
			model.animation.CrossFade("construct");
			canTaunt = false;
			isConstruct = false;
		}else if(haveFire && isFire){
			model.animation.CrossFade("fire",timeCrossFade);
			canTaunt = false;
			isFire = false;
		}else if(haveFireSkill && isFireSkill){
			// At speed 0.4 the fireskill clip lasts 2.5 times its authored length.
			model.animation["fireskill"].speed = 0.4f;
			model.animation.CrossFade("fireskill",timeCrossFade);
			canTaunt = false;
			isFireSkill = false;
		}else if(haveBroken && isBroken){
			model.animation.CrossFade("broken");
			canTaunt = false;
			isBroken = false;
		}
	}

	IEnumerator ApplyTaunt(){
		// Integer Range excludes the maximum, so the wait is 50 to 89 seconds.
		int timeRandomTaunt = UnityEngine.Random.Range(50,90);
		yield return new WaitForSeconds(timeRandomTaunt);
		if(haveTaunt && canTaunt){
			model.animation.CrossFade("taunt",timeCrossFade);
			// The queued idle returns the model to idle once the taunt finishes.
			model.animation.CrossFadeQueued("idle",timeCrossFade);
		}
		StartCoroutine(ApplyTaunt());
	}
}
