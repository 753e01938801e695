/*
 * Declares four aspect-ratio labels, numbered 0 to 3 in order.
 */
using UnityEngine;

public enum AspectRatio
{
	a4_3 = 0,
	a16_10,
	a16_9,
	a5_4
}
