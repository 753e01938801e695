// Stand-in for the spline path-following scripts from outside the project (SplineController and SplineInterpolator):
// a small working replacement with only the members the game calls. The controller takes the points under SplineRoot,
// in name order (Sphere00, Sphere01, ...), and its interpolator moves the object through them in Duration seconds,
// once or round and round (WrapMode, set in the inspector as in the original scripts).
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour
{
	public GameObject SplineRoot;
	public float Duration = 10f;
	public eWrapMode WrapMode = eWrapMode.ONCE;
	// Set by the callers after they hand over a new SplineRoot: the path starts again from its first point.
	public bool multiStart;

	void OnEnable()
	{
		FollowRoot();
	}

	void Update()
	{
		if (multiStart)
		{
			multiStart = false;
			FollowRoot();
		}
	}

	private void FollowRoot()
	{
		if (SplineRoot == null) return;
		List<Transform> points = new List<Transform>();
		foreach (Transform t in SplineRoot.transform) points.Add(t);
		points.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		SplineInterpolator interpolator = GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		if (interpolator == null) interpolator = gameObject.AddComponent(typeof(SplineInterpolator)) as SplineInterpolator;
		interpolator.StartPath(points.ConvertAll(p => p.position), Duration, WrapMode, PathEnded);
	}

	// The project's copy of these scripts told a virus at the end of its way in that it had reached the cell's core, where
	// it multiplies (VIRMultiply.canMultiply); at the end of its way out it stays where it is.
	private void PathEnded()
	{
		VIRMultiply virMultiply = GetComponent(typeof(VIRMultiply)) as VIRMultiply;
		if (virMultiply != null && !virMultiply.onOutsideWay) virMultiply.canMultiply = true;
	}
}
