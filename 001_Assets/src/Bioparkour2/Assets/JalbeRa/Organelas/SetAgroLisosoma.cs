using UnityEngine;

/*sets to lisosoma game objects the AgroLisosoma COMPONENT and tag
 */ 

public class SetAgroLisosoma : MonoBehaviour
{
	private GameObject lisosomaParent;	
	public GameObject[] lisosomas;
	
	void Start ()
	{
		// Needs a direct child named "lisosomas". Only its direct children get AgroLisosoma and
		// the tag, and the tag must exist in the project.
		lisosomaParent = gameObject.transform.FindChild("lisosomas").gameObject;
		lisosomas = new GameObject[lisosomaParent.transform.childCount];//creates array

		for (int i = 0; i < lisosomas.Length; i++)
		{
			lisosomas[i] = lisosomaParent.transform.GetChild(i).gameObject;
			lisosomas[i].AddComponent("AgroLisosoma");//adds component
			lisosomas[i].tag = "agroLisosomaTag";
		}
	}
}
