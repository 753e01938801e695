// Stand-in for the spline path-following scripts from outside the project (SplineController and SplineInterpolator):
// a small working replacement with only the members the game calls. The controller takes the points under SplineRoot,
// in name order (Sphere00, Sphere01, ...), and its interpolator moves the object through them in Duration seconds.
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour
{
	public GameObject SplineRoot;
	public float Duration = 10f;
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
		interpolator.StartPath(points.ConvertAll(p => p.position), Duration);
	}
}
