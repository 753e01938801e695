/*
 * Keeps NBUbication.withSomeCharge in step with whether someCharge holds an object. Once the
 * carried object is gone, it clears the ATP, glucose or molecule collector's carrying flag.
 */
using UnityEngine;

public class NBSomeCharge : MonoBehaviour {
	
	public GameObject someCharge;

	private NBToCollectATP nbToCollectATP;

	private NBToCollectGlucosa nbToCollectGlucosa;

	private NBtoCollectMolecules nbtoCollectMolecules;

	private NBUbication nbUbication;

	void Start ()
	{
		nbToCollectATP = gameObject.GetComponent(typeof(NBToCollectATP)) as NBToCollectATP;

		nbToCollectGlucosa = gameObject.GetComponent(typeof(NBToCollectGlucosa)) as NBToCollectGlucosa;

		nbtoCollectMolecules = gameObject.GetComponent(typeof(NBtoCollectMolecules)) as NBtoCollectMolecules;

		nbUbication = gameObject.GetComponent(typeof(NBUbication)) as NBUbication;
	}

	void Update ()
	{
		// Unity's null check is also true for a destroyed charge. Only the first set flag, in the
		// order ATP, glucose, molecules, is cleared per frame; any other is cleared on later
		// frames.
		if (someCharge == null)
		{
			nbUbication.withSomeCharge = false;
			
			if (nbToCollectATP.withATP) 
			{
				nbToCollectATP.withATP = false;
			}
			else 
			if (nbToCollectGlucosa.withGlucosa) 
			{
				nbToCollectGlucosa.withGlucosa = false;
			}
			else 
			if (nbtoCollectMolecules.withMolecules) 
			{
				nbtoCollectMolecules.withMolecules = false;
			}
		}
		else
		{
			nbUbication.withSomeCharge = true;
		}
	}
}
