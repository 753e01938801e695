using UnityEngine;

public class ATPGroupProperties : MonoBehaviour {
	
	//Clase para acceder a la propiedades del ATPGroup
	
	
	public Vector3 myPosition;
	public Vector3 myNormal;
	
	public bool canCheckCapacitie = false;
	
	void Update () 
	{
		if(!canCheckCapacitie) return;
		
		// Once checking is enabled, an atpGroupTag object left with a single child destroys
		// itself.
		if(gameObject.tag == "atpGroupTag" && gameObject.transform.childCount == 1)
		{
			Destroy(gameObject);
		}
	}
}
