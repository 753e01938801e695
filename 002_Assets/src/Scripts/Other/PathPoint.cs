/*
 * Plain data holder pairing a point, its normal and a name.
 */
using UnityEngine;


public class PathPoint
{
	public Vector3 point;
	public Vector3 normal;
	public string name;
}
