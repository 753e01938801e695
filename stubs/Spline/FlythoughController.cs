// Stand-in for the fly-through camera script from outside the project (FlythoughController): a small working replacement
// with only the members the game calls. While enabled it moves its object round the scene's Waypoint1, Waypoint2, ...
// objects, one full loop in SecondsForFullLoop seconds, looking ahead along the way.
using System.Collections.Generic;
using UnityEngine;

public class FlythoughController : MonoBehaviour
{
	public float SecondsForFullLoop = 10f;
	private readonly List<Transform> waypoints = new List<Transform>();
	private float elapsed;

	void OnEnable()
	{
		waypoints.Clear();
		elapsed = 0f;
		for (int i = 1; ; i++)
		{
			GameObject point = GameObject.Find("Waypoint" + i);
			if (point == null) break;
			waypoints.Add(point.transform);
		}
	}

	void Update()
	{
		if (waypoints.Count == 0 || SecondsForFullLoop <= 0f) return;
		elapsed += Time.deltaTime;
		float along = (elapsed % SecondsForFullLoop) / SecondsForFullLoop * waypoints.Count;
		int i = (int)along % waypoints.Count;
		Vector3 from = waypoints[i].position, to = waypoints[(i + 1) % waypoints.Count].position;
		transform.position = Vector3.Lerp(from, to, along - (int)along);
		if (to != from) transform.LookAt(to);
	}
}
