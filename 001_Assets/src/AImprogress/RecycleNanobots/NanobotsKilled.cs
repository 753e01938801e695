/*
 * Public per-type counters of destroyed nanobots, kept on a component.
 */
using UnityEngine;

public class NanobotsKilled : MonoBehaviour
{
	public int killedNanobots;
	public int killedConstructors;
	public int killedGatherer;
	public int killedHunter;
}
