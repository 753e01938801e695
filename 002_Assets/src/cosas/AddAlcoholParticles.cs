/*
 * At start, gives every direct child of this object its own instance of the
 * particles/alcohol_particles resource, parented to that child and placed at its local origin.
 */
using UnityEngine;

public class AddAlcoholParticles : MonoBehaviour
{
		public GameObject[] childs;
		private int childNum;

		void Start ()
		{
				childNum = gameObject.transform.GetChildCount ();
				childs = new GameObject[childNum];
				for (int i=0; i < childs.Length; i++) {
						childs [i] = transform.GetChild (i).gameObject;
						GameObject tempAlcParticles = Instantiate (Resources.Load ("particles/alcohol_particles")) as GameObject;
						tempAlcParticles.transform.parent = childs[i].transform;
						tempAlcParticles.transform.localPosition = Vector3.zero;
				}
		
		}
	
		void Update ()
		{
	
		}

}
