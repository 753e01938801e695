// Stand-in for the spline path-following scripts from outside the project: moves its object along a Catmull-Rom
// curve through the points its SplineController gives, each stretch taking the same share of the duration. A path
// that runs once calls back at its end; a looping one closes on its first point and goes round again.
using System.Collections.Generic;
using UnityEngine;

public class SplineInterpolator : MonoBehaviour
{
	private List<Vector3> points = new List<Vector3>();
	private float duration;
	private float elapsed;
	private bool loop;
	private OnEndCallback onEnd;

	internal void StartPath(List<Vector3> newPoints, float newDuration, eWrapMode wrap, OnEndCallback end)
	{
		points = newPoints;
		duration = newDuration;
		elapsed = 0f;
		loop = wrap == eWrapMode.LOOP && points.Count > 1;
		if (loop) points.Add(points[0]);
		onEnd = end;
		if (points.Count > 0) transform.position = points[0];
	}

	void Update()
	{
		if (points.Count < 2 || (!loop && elapsed >= duration)) return;
		elapsed += Time.deltaTime;
		if (loop && duration > 0f) elapsed %= duration;
		else elapsed = Mathf.Min(elapsed, duration);
		float along = (duration > 0f ? elapsed / duration : 1f) * (points.Count - 1);
		int i = Mathf.Min((int)along, points.Count - 2);
		transform.position = CatmullRom(Point(i - 1), Point(i), Point(i + 1), Point(i + 2), along - i);
		if (!loop && elapsed >= duration && onEnd != null) onEnd();
	}

	private Vector3 Point(int i)
	{
		if (loop) return points[((i % (points.Count - 1)) + points.Count - 1) % (points.Count - 1)];
		return points[Mathf.Clamp(i, 0, points.Count - 1)];
	}

	private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float t2 = t * t, t3 = t2 * t;
		return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}
}
