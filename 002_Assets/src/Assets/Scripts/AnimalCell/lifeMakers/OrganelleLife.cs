/*
 * Holds an organelle's life points, set to 1000 on start.
 */
using UnityEngine;

public class OrganelleLife : MonoBehaviour
{

	public int lifePoint;

	void Start ()
	{
		lifePoint = 1000;
	}

}
