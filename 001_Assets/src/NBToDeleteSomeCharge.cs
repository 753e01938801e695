using UnityEngine;

public class NBToDeleteSomeCharge : MonoBehaviour
{
	public GameObject someCharge;
	public bool deleteCharge;
	
	private NBSomeCharge nbSomeCharge;
	
	// Use this for initialization
	void Start ()
	{
		nbSomeCharge = gameObject.GetComponent(typeof(NBSomeCharge)) as NBSomeCharge;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the charge is destroyed it compares equal to null, so the current charge from
		// NBSomeCharge is fetched again.
		if(someCharge == null){ someCharge = nbSomeCharge.someCharge; }
		
		if(deleteCharge){
			if(someCharge != null){ DestroyImmediate(someCharge); }
			deleteCharge = false;
		}
	}
}
