using UnityEngine;

/// <summary>
/// Trails goToFollow at a local offset and turns to face currentTarget.
/// </summary>
public class SelbevelCameraLvl3 : MonoBehaviour {

		// Reference to the "player"
		// goToFollow es el game object que se va a seguir con la camara
		public GameObject goToFollow;
		// la altura con respecto al player de la camara
		private float height;
		//x y z es la distanca entre el target y la camara
		public float xDistance;
		public float zDistance;
		//currentTarget es el target al que se le mira una vez que la camara esta en posicion
		public GameObject currentTarget;
		//estas variables se crean con el fin de ubicar a la camara
		private Vector3 wantedPosition;
		private Quaternion wantedRotation;
		//damping es la suavidad con la cara se traslada de un punto al otro
		// ajustar entre 0.5 y 1, lo mismo que el smooth rotations y el rotationDamping
		private float damping = 0.5f;
		//smooth rotations activa y desactiva la rotacion
		private bool smoothRotation = true;
		//rotationDamping es la suavidad de la rotacion
		private float rotationDamping = 5.0f;

		void Start () {
		
		}

		void LateUpdate () {
				// Early out if we don't have a player
				if (!goToFollow)
						return;
						//primero que nada lo que hacemos es obtener la posicion en la cual se debe ubicar la camara
						wantedPosition = goToFollow.transform.TransformPoint(xDistance, height, zDistance);
						//lo siguiente, es mover la camara de su posicion actual a la posicion objetivo, lo cual lo hacemos con slerp y
						// deltaTime (tiempo que pasa entre cada frame que se mueve la camara)
						transform.position = Vector3.Slerp (transform.position, wantedPosition, Time.deltaTime * damping);
						//aqui es donde empezamos checando que la smoothRotation este activa y que la posicion de la camara y la posicion del target
						//no sean las mismas.
						if (smoothRotation && transform.position != currentTarget.transform.position) 
						{
								//aqui es donde generamos una rotacion con base al target al que se le era a la camara, la cual es la diferencia
								// entre el target y la posicion de la camara, generado con el LookRotation.
								wantedRotation = Quaternion.LookRotation(currentTarget.transform.position - transform.position, transform.position-Vector3.zero);								
								//utilizamos Slerp para mover la rotacion de la camara, y el resultado generado es el uso de deltaTime,
								//el damping y la rotacion de la camara.
								transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
						}
		}	
}
