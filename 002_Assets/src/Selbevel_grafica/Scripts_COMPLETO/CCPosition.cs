/*
 * Plain data holder for a center node index and four more node indices.
 */
using UnityEngine;

public class CCPosition {
	
	public int nodeCenter;
	
	public int node00;
	public int node03;
	public int node06;
	public int node09;
}
