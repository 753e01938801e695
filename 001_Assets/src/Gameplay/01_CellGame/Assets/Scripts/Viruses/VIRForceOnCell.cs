using UnityEngine;
using System.Collections;

public class VIRForceOnCell : MonoBehaviour {
	
	private bool inTheCell;
	
	
	//Validation if a virus is inside the cell.
	private LayerMask layerMask;
	
	
	//PRIVATE
	private bool forceMoveInTheCell;
	
	// Use this for initialization
	void Start () {
		
		
		// Bit mask selecting only the outer membrane layer.
		layerMask = 1 << LayerMask.NameToLayer( "Membrana_ext" );//end layerMask
		
		StartCoroutine( CheckOnCell() );
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
		
		if( forceMoveInTheCell ){
			// Moves toward the world origin at one unit per second, independent of frame rate.
			transform.Translate( ( Vector3.zero-transform.position ).normalized*Time.deltaTime, Space.World );	
		}
	}//end void Update ().
	
	
	IEnumerator CheckOnCell(){
		while( true ){
			
			// A membrane hit between the virus and the origin means it is still outside, so it
			// gets pushed inward. This is rechecked once a second.
			if( !Physics.Raycast( transform.position, ( Vector3.zero-transform.position ).normalized, Vector3.Distance( transform.position, Vector3.zero ), layerMask ) ){
				forceMoveInTheCell = false;
			}else{
				forceMoveInTheCell = true;
			}//end if.
			
			
			yield return new WaitForSeconds ( 1 );
		}//end while( true ).
	
	}//end IEnumerator CheckOnCell ().
}//end public class VIRForceOnCell : MonoBehaviour.
