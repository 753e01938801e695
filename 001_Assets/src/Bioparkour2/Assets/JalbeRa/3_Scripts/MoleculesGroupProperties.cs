using UnityEngine;

public class MoleculesGroupProperties : MonoBehaviour
{
	
	public string tagRelated;
	public bool canCheckCapacitie = false;

	void Update()
	{
		if (!canCheckCapacitie) return;

		// A group with a matching tag that is down to one child is destroyed.
		if (gameObject.tag == tagRelated && gameObject.transform.childCount == 1)
		{
			Destroy(gameObject);
		}
	}
}
