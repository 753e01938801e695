using UnityEngine;

//linea que comprueba si la entidad esta tacando, si se da el caso se activa true!! luego en BG se activa el ataque!!

public class BACAttackCell : MonoBehaviour {

	public bool imAttackNow = false;
	
	LayerMask layerMask;
	
	// Use this for initialization
	void Start () {
		
		// Bit mask holding only the Membrana_ext layer.
		layerMask = 1 << LayerMask.NameToLayer("Membrana_ext");
;	}
	
	// Update is called once per frame
	void Update () {
		
		if(imAttackNow == false) {
		// Casts from the entity towards the origin. With no membrane in between, the entity is
		// inside, and the flag then stays true.
		if (!Physics.Raycast (transform.position, (Vector3.zero - transform.position).normalized, Vector3.Distance(transform.position,Vector3.zero) ,layerMask))
			
				imAttackNow = true;
		}
	}
}
