using UnityEngine;

public class SetAnimationVelocGlicolisis : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// The Animation component must hold a clip with this name; it plays at four times speed.
		gameObject.animation ["in_out_mitocondria"].speed = 4f;
	}

}
