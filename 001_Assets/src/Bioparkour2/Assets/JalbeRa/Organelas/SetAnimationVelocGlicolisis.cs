/*
 * Makes this object's in_out_mitocondria animation run four times faster.
 */
using UnityEngine;

public class SetAnimationVelocGlicolisis :MonoBehaviour
{
	void Start ()
	{
		gameObject.animation["in_out_mitocondria"].speed = 4;
	}
}
