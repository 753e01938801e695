using UnityEngine;

public class RecycleNanobots : MonoBehaviour
{
	public bool recycleNanobots = false;

	void Start ()
	{
	}

	void Update ()
	{
		// One-shot request: the flag is cleared right after, so setting it once recycles once.
		if(recycleNanobots == true){
			Recycle_Nanobots();
			recycleNanobots = false;
		}
	}

	//FUNCION RECYCLE NANOBOTS
	void Recycle_Nanobots(){
		//Busca el centro de mando
		RaycastHit hit;
		GameObject commandCenter = GameObject.Find("CommandCenter");
		LayerMask commandLayer = 1 << LayerMask.NameToLayer("CommandCenter");
		// Start 10 units past the command center, on the line from the world origin, and cast back
		// toward the origin for exactly 10 units; e.g. center (0,0,20) gives src (0,0,30).
		Vector3 src = commandCenter.transform.position + (commandCenter.transform.position - Vector3.zero).normalized * 10f;
		float distance = Vector3.Distance(commandCenter.transform.position, src);
		Ray ray = new Ray(src, (Vector3.zero - src).normalized);
		
		//Si ha encontrado el centro de mando
		if (Physics.Raycast(ray, out hit, distance, commandLayer)){
			MoveNanobots moveToGather = gameObject.GetComponent(typeof(MoveNanobots)) as MoveNanobots;
			moveToGather.SearchAndAirMoveNanobots(hit,ray,true);
			// Only nanobots whose NBSelection marks them selected are flagged, after the move
			// order.
			ActiveRecyclePropertie();
		}
	}

	//FUNCION ENCARGADA DE ACTIVAR EN EL RECYCLE A LOS SELECCIONADOS PARA SER GESTIONADOS.
	void ActiveRecyclePropertie(){
		GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
		for(var i = 0; i < nanobots.Length; i ++){
			NBSelection nanoBotSelection = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
			
			if(nanoBotSelection.nanoBotSelected == true){
				NBRecycle nanoBotRecycle = nanobots[i].GetComponent(typeof(NBRecycle)) as NBRecycle;
				nanoBotRecycle.recycleNanobot = true;
			}
		}		
	}
}
