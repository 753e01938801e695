using UnityEngine;

public class OrganelleLife : MonoBehaviour
{
	
	public int lifePoint;//define base life
	
	/// <summary>
	/// Overwrites any value set in the inspector with 1000.
	/// </summary>
	void Start ()
	{
		lifePoint = 1000;
	}
}
