using UnityEngine;

		//Este es un componente para poderle acoplar a una camara, esta versión
		//trae la caracteristica del sincronizador de camaras, el cual funciona checando que
		//cuando el bezzier toma rotacion en "y" o tambien el plano standar el movimiento de
		//la camara se anula para no marearlo, por eso es muy importante que los bezziers tengan
		//o partan de la misma altura que sus contrapartes, estol lo cheque atraves de un rotation angle
		//el cual obtiene el valor de la rotacion en z y en x.
public class SelbevelCameraSmooth : MonoBehaviour
{
		//se crea el bezzier
		public GameObject bezzierSystemFly;
		//esto es el goToFollow
		public GameObject lookAt;
		//se establece una distancia desde la cual se quiere que se le mire
		public float distance = 10.0f;
		//se crea la altura manual que quiere el usuario
		public float height;
		//se establece el damping de la altura
		public float heightDamping = 2.0f;
		//se establece el damping de la rotacion
		public float rotationDamping = 3.0f;
		//lo siguiente son las variables usadas para utilizar el smooth
		private float wantedRotationAngle;
		private float wantedHeight;
		private float currentRotationAngle;
		private float currentHeight;
		private Quaternion currentRotation;
		
		/// <summary>
		/// LateUpdate runs after Update, so the camera reads the bezzier's pose for this frame.
		/// </summary>
		void LateUpdate()
		{
				//verifica que el bezzier y el look at no es nulo
				if ((!bezzierSystemFly) || (!lookAt)) return;
				//se guarda la rotacion en y del bezzier
				wantedRotationAngle = bezzierSystemFly.transform.eulerAngles.y;
				//se guarda la altura de la posicion del bezzier mas la altura especificada
				wantedHeight = bezzierSystemFly.transform.position.y + height;
				
				//se utiliza la funcion LerpAngle la cual alimenta de 3 valores,
				// el primero se le consigna la rotacion actual, el segundo la rotcaion wanted
				// y el ultimo, rotationDamping" que hace mas lento la rotación.
				//"Mathf.LerpAngle" Interpola entre los angulos "a" y "b" de acuerdo con "t". 
				//se utiliza Time.deltaTime*rotationDamping porque compensa el tiempo que tarda en girar la camara
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
				//"Mathf.Lerp" busca un valor intermedio entre el primer parametro y el segundo de acuerdo con el 3 parametro
				//Este utilizo damping porque compensa el tiempo en que le toma hacer crecer o decrecer la altura de la camara
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				
				//se genera la rotacion, este parametro generado le dice a la camara con que pitch, angulo y roll
				//tiene que lucir al mirar el player
				currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
				//se le asigna a la posicion de la camara que mire el objeto que le indiquemos teniendo en cuenta
				//el distance que creamos y happy ending
				//se mueve la camara hasta la posicion del bezzier
				transform.position = bezzierSystemFly.transform.position;
				//se le resta a la rotacion actualla cual se genero en el player
				transform.position -= currentRotation * Vector3.forward * distance;
				//se le da a la camara la altura que se quiere ver el nivel
				transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
				//se establece en donde quiere que mire la camara
				transform.LookAt(lookAt.transform);
		}
}
