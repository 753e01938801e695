using UnityEngine;

public class TestHalo : MonoBehaviour 
{	
	Behaviour c;
	
	
	Color color;

	// Use this for initialization
	void Start ()
	{
		// Halo is looked up by its string name and cast to Behaviour so that its enabled flag can
		// be read.
		c = gameObject.GetComponent("Halo") as Behaviour;
		if (c) {
			print (c.enabled);
		
		} else {
			
			print ("no hay halo");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
