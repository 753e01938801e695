using UnityEngine;

/// <summary>
/// Orbits the camera around target. Zoom is clamped to radioMin..radioMax, border rotation follows
/// the cursor, and the four turn flags swing the view toward fixCamera-based directions.
/// </summary>
public class SelbevelCamera : MonoBehaviour {

		// aqui es donde se pone la camara fix que
		// se elige como default en el overview
		public Transform fixCamera;
		// aqui es donde si pones como target la selbevel
		// va a ser el centro de rotacion de la camara
		public Transform target;
		// radioInit", es el radio donde quieres que aparezca.
		public float radioInit = 100f;
		// radioMin", es el radio mas cerca que puede estar el target
		public float radioMin = 55.5f; 
		// radioMax", es el radio mas lejano que puede estar el target
		private float radioMax = 190f;		
		// mouseWheelSpeed es la velocidad del mouse wheel
		public float mouseWheelSpeed = 20f;
		// radio es el radio actual
		public float radio = 1f;
		private float cameraVeloc = 25f;
		private float outOfScreenCorrection = 100f;
		public bool canMove = true;
		private float gradient = 3f;
		private Vector3 cameraUp;
		private Vector3 cameraRt;
		private Vector3 distance;
		private float borderWidthAction;
		//borderActionCons solo es la variable que se usa para modificar que tan larga es el area de accion del mouse
		public static float borderActionCons = 27f;
		/// <summary>
//		///ESTAS VARIABLES SE USAN PARA EL CONTROL DEL TACTIL GESTURES (TOUCH) ESTAS SON VARIABLES LOGICAS
//		/// </summary>
		public bool turnUpBtn;
		public bool turnDownBtn;
		public bool turnLeftBtn;
		public bool turnRightBtn;
		public bool turnUpBtnRepeat;
		public bool turnDownBtnRepeat;
		public bool turnLeftBtnRepeat;
		public bool turnRightBtnRepeat;
		/// <summary>
//		///ESTAS VARIABLES SE USAN PARA EL CONTROL DEL MOUSE POSITIONS (WEB) ESTAS SON VARIABLES DE VALORES NUMERICOS
//		/// </summary>
		private float widthScreen;
		private float heightScreen;
		private float limitUp;
		private float limitDown;
		private float limitLeft;
		private float limitRight;
		private Vector2 mousePosition;
		private float velocX;
		private float velocY;
		private float velocBorderUp;
		private float velocBorderDown;
		private float velocBorderLeft;
		private float velocBorderRight;
		private Quaternion turnUp;
		private Quaternion turnDown;
		private Quaternion turnLeft;
		private Quaternion turnRight;
		private Camera selbevelCamera;

		void Start()
		{
				radio = radioInit;
				cameraUp = transform.up;
				cameraRt = transform.right;
				distance = transform.forward;
				selbevelCamera = Camera.mainCamera;
		}
		
		void Update()
		{
				// Any failed guard skips the whole frame, including zoom and turn handling.
				if(!GUIProperties.FUNCTIONS_ACTIVE)
				{
						return;
				}
				if(!MasterGame.gameIsOkToPlay)
				{
						return;
				}
				if(!target)
				{
						return;
				}
				widthScreen = selbevelCamera.pixelWidth;
				heightScreen = selbevelCamera.pixelHeight;
				limitUp =  0+borderWidthAction ;
				limitDown = heightScreen-borderWidthAction;
				limitLeft = 0+borderWidthAction;
				limitRight = widthScreen-borderWidthAction;
				// Scrolling forward shrinks radio. radioMax is private, so 190 changes only here.
				radio = Mathf.Clamp(radio-Input.GetAxis("Mouse ScrollWheel")*mouseWheelSpeed, radioMin, radioMax);
				// The Vertical axis zooms the same way but without mouseWheelSpeed, so it moves at
				// most 1 unit per frame.
				radio = Mathf.Clamp(radio-Input.GetAxis("Vertical"), radioMin, radioMax);
				//se agrego para poder hacer que siempre rote hacia el target
				distance = (Vector3.zero-transform.position).normalized;
				transform.position = distance*-radio + target.transform.position;
				// The limits above use the border width from the previous frame; on the first
				// frame it is 0.
				AdjustBorder ();
				TurnToOtherDirection ();
				// Holding the left button stops only the border rotation. Zoom and turn flags were
				// already applied above.
				if(Input.GetMouseButtonDown(0))
				{
						canMove = false;
				}
				if(Input.GetMouseButtonUp(0))
				{
						canMove = true;
				}
				if(!canMove)
				{
						return;
				}
				mousePosition.x = Input.mousePosition.x;
			// Input.mousePosition has its origin at bottom-left. It is flipped so y grows downward
			// and limitUp is the top band.
			mousePosition.y = selbevelCamera.pixelHeight-Input.mousePosition.y;
				CheckLimitsAndMove ();
		}

		/// <summary>
		/// The border scales with screen height: 768 px gives 27 px, 1080 px gives about 38 px.
		/// </summary>
		void AdjustBorder() {
				//SE HACE PARA QUE EL BORDER SE AJUSTE A LA RESOLUCION DEL USUARIO.
				borderWidthAction = heightScreen * borderActionCons/768;
		}

		/// <summary>
		/// Each band is borderWidthAction wide inside the screen plus outOfScreenCorrection (100
		/// px) beyond it. Speed grows toward the edge.
		/// </summary>
		void CheckLimitsAndMove() {
				//SE COMPRUEBA SI LA POSICION DEL CURSOR ESTA EN ALGUN BORDE O FUERA DE LA PANTALLA
				//BORDE DE ARRIBA
				if(mousePosition.y <= limitUp && mousePosition.y >= (limitUp-outOfScreenCorrection))
				{
						cameraUp = transform.up.normalized;
						cameraRt = transform.right.normalized;
						//SE CONSIDERA QUE POR ARRIBA, AHORA SE DEFINEN TODAS LAS OPCIONES POSIBLES EN QUE PUEDE ESTAR EN ESE BORDE
						velocBorderUp = (1-(mousePosition.y)/borderWidthAction)/gradient;
						//SE REGULA QUE LA VELOCIDAD SEA 1 CUANDO ESTE AFUERA DE LA PANTALLA
						if(mousePosition.y <= 1)
						{
								velocBorderUp = 1;
						}
						// Sideways speed goes from 0 at mid-screen to cameraVeloc at the edge.
						// Width 1024 and x 768 give 12.5, which is then scaled by velocBorderUp.
						if(mousePosition.x >= (widthScreen/2) && mousePosition.x <= limitRight )
						{
								//SE MUEVE ARRIBA DERECHA, PORQUE SE CONSIDERA CUANDO EL mousePosition.x es mayor a la mitad.
								velocY = (mousePosition.x-(widthScreen/2))/(widthScreen/2);
								velocY = velocY*cameraVeloc;
								// Both axes were captured before the first rotation, so the second
								// call uses the pre-rotation up vector.
								transform.RotateAround(target.position, cameraRt, cameraVeloc*velocBorderUp * Time.deltaTime);
								transform.RotateAround(target.position, -cameraUp, velocY*velocBorderUp * Time.deltaTime);
								//SE MUEVE ARRIBA IZQUIERDA, PORQUE SE CONSIDERA CUANDO EL mousePosition.x es menor a la mitad.
						}
						else if(mousePosition.x <= (widthScreen/2) && mousePosition.x >= limitLeft )
						{
								velocY = (-(mousePosition.x-(widthScreen/2)))/(widthScreen/2);
								velocY = velocY*cameraVeloc;
								transform.RotateAround(target.position, cameraRt, cameraVeloc*velocBorderUp * Time.deltaTime);
								transform.RotateAround(target.position, cameraUp, velocY*velocBorderUp * Time.deltaTime);	
						}
				}
				//BORDE DE ABAJO
				if(mousePosition.y >= limitDown && mousePosition.y <= (limitDown+outOfScreenCorrection))
				{
						cameraUp = transform.up.normalized;
						cameraRt = transform.right.normalized;
						//SE CONSIDERA QUE POR ABAJO, AHORA SE DEFINEN TODAS LAS OPCIONES POSIBLES EN QUE PUEDE ESTAR EN ESE BORDE
						velocBorderDown = (1-((heightScreen-mousePosition.y))/borderWidthAction)/gradient;
						//SE REGULA QUE LA VELOCIDAD SEA 1 CUANDO ESTE AFUERA DE LA PANTALLA
						if(mousePosition.y >= heightScreen-1)
						{
								velocBorderDown = 1;
						}
						if(mousePosition.x >= (widthScreen/2) && mousePosition.x <= limitRight )
						{
								//SE MUEVE ABAJO DERECHA, PORQUE SE CONSIDERA CUANDO EL mousePosition.x es mayor a la mitad.
								velocY = (mousePosition.x-(widthScreen/2))/(widthScreen/2);
								velocY = velocY*cameraVeloc;
								transform.RotateAround(target.position, -cameraRt, cameraVeloc*velocBorderDown * Time.deltaTime);
								transform.RotateAround(target.position, -cameraUp, velocY*velocBorderDown * Time.deltaTime);
								//SE MUEVE ABAJO IZQUIERDA, PORQUE SE CONSIDERA CUANDO EL mousePosition.x es menor a la mitad.
						}
						else if(mousePosition.x <= (widthScreen/2) && mousePosition.x >= limitLeft )
						{
								velocY = (-(mousePosition.x-(widthScreen/2)))/(widthScreen/2);
								velocY = velocY*cameraVeloc;
								transform.RotateAround(target.position, -cameraRt, cameraVeloc*velocBorderDown * Time.deltaTime);
								transform.RotateAround(target.position, cameraUp, velocY*velocBorderDown * Time.deltaTime);	
						}
				}
				//BORDE DE LA IZQUIERDA
				if(mousePosition.x <= limitLeft && mousePosition.x >= (limitLeft-outOfScreenCorrection))
				{
						cameraUp = transform.up.normalized;
						cameraRt = transform.right.normalized;
						//SE CONSIDERA QUE POR LA IZQUIERDA, AHORA SE DEFINEN TODAS LAS OPCIONES POSIBLES EN QUE PUEDE ESTAR EN ESE BORDE
						velocBorderLeft = (1-(mousePosition.x)/borderWidthAction)/gradient;
						//SE REGULA QUE LA VELOCIDAD SEA 1 CUANDO ESTE AFUERA DE LA PANTALLA
						if(mousePosition.x <= 0)
						{
								velocBorderLeft = 1;
						}
						if(mousePosition.y <= (heightScreen/2) && mousePosition.y >= limitUp)
						{
								//SE MUEVE ARRIBA DERECHA, PORQUE SE CONSIDERA CUANDO EL mousePosition.y es menor a la mitad.
								velocX = (mousePosition.y-(heightScreen/2))/(heightScreen/2);
								velocX = velocX*cameraVeloc;
								transform.RotateAround(target.position, -cameraRt, velocX*velocBorderLeft * Time.deltaTime);
								transform.RotateAround(target.position, cameraUp, cameraVeloc*velocBorderLeft * Time.deltaTime);
								//SE MUEVE ARRIBA IZQUIERDA, PORQUE SE CONSIDERA CUANDO EL mousePosition.x es menor a la mitad.
						}
						else if(mousePosition.y >= (heightScreen/2) && mousePosition.y <= limitDown )
						{
								velocX = (-(mousePosition.y-(heightScreen/2)))/(heightScreen/2);
								velocX = velocX*cameraVeloc;
								transform.RotateAround(target.position, cameraRt, velocX*velocBorderLeft * Time.deltaTime);
								transform.RotateAround(target.position, cameraUp, cameraVeloc*velocBorderLeft * Time.deltaTime);	
						}
				}
				//BORDE DE LA DERECHA
				if(mousePosition.x >= limitRight && mousePosition.x <= (limitRight+outOfScreenCorrection))
				{
						cameraUp = transform.up.normalized;
						cameraRt = transform.right.normalized;
						//SE CONSIDERA QUE POR LA DERECHA, AHORA SE DEFINEN TODAS LAS OPCIONES POSIBLES EN QUE PUEDE ESTAR EN ESE BORDE
						velocBorderRight = (1-((widthScreen-mousePosition.x))/borderWidthAction)/gradient;
						//SE REGULA QUE LA VELOCIDAD SEA 1 CUANDO ESTE AFUERA DE LA PANTALLA
						if(mousePosition.x >= widthScreen-1)
						{
								velocBorderRight = 1;
						}
						if(mousePosition.y <= (heightScreen/2) && mousePosition.y >= limitUp)
						{
								//SE MUEVE ARRIBA DERECHA, PORQUE SE CONSIDERA CUANDO EL mousePosition.y es menor a la mitad.
								velocX = (mousePosition.y-(heightScreen/2))/(heightScreen/2);
								velocX = velocX*cameraVeloc;
								transform.RotateAround(target.position, -cameraRt, velocX*velocBorderRight * Time.deltaTime);
								transform.RotateAround(target.position, -cameraUp, cameraVeloc*velocBorderRight * Time.deltaTime);
								//SE MUEVE ARRIBA IZQUIERDA, PORQUE SE CONSIDERA CUANDO EL mousePosition.x es menor a la mitad.
						}
						else if(mousePosition.y >= (heightScreen/2) && mousePosition.y <= limitDown )
						{
								velocX = (-(mousePosition.y-(heightScreen/2)))/(heightScreen/2);
								velocX = velocX*cameraVeloc;
								transform.RotateAround(target.position, cameraRt, velocX*velocBorderRight * Time.deltaTime);
								transform.RotateAround(target.position, -cameraUp, cameraVeloc*velocBorderRight * Time.deltaTime);	
						}
				}
				//ROTACION EN CASO DE QUE SE SALGA DE LA PANTALLA, SOLO EN CASO DE QUE SE SALGA DE LA PANTALLA
				//CASO ARRIBA IZQUIERDA
				if(mousePosition.y <= limitUp && mousePosition.y >= limitUp-outOfScreenCorrection && mousePosition.x <= limitLeft && mousePosition.x >= limitLeft-outOfScreenCorrection)
				{
						transform.RotateAround(target.position, cameraRt, cameraVeloc*Time.deltaTime);	
						transform.RotateAround(target.position, cameraUp, cameraVeloc*Time.deltaTime);
				}
				//CASO ARRIBA DERECHA
				else if(mousePosition.y <= limitUp && mousePosition.y >= limitUp-outOfScreenCorrection && mousePosition.x > limitRight && mousePosition.x <= limitRight+outOfScreenCorrection)
				{
						transform.RotateAround(target.position, cameraRt, cameraVeloc*Time.deltaTime);	
						transform.RotateAround(target.position, -cameraUp, cameraVeloc*Time.deltaTime);
				}
				//CASO ABAJO IZQUIERDA
				else if(mousePosition.y >= limitDown && mousePosition.y <= limitDown+outOfScreenCorrection && mousePosition.x < limitLeft && mousePosition.x >= limitLeft-outOfScreenCorrection)
				{
						transform.RotateAround(target.position, -cameraRt, cameraVeloc*Time.deltaTime);	
						transform.RotateAround(target.position, cameraUp, cameraVeloc*Time.deltaTime);
				}
				//CASO ABAJO DERECHA
				else if(mousePosition.y >= limitDown && mousePosition.y <= limitDown+outOfScreenCorrection && mousePosition.x > limitRight && mousePosition.x <= limitRight+outOfScreenCorrection)
				{
						transform.RotateAround(target.position, -cameraRt, cameraVeloc*Time.deltaTime);	
						transform.RotateAround(target.position, -cameraUp, cameraVeloc*Time.deltaTime);
				}
		}

		/// <summary>
		/// The view turns only when exactly one repeat flag is set. Two or more set leaves the
		/// rotation untouched here. The matching turnXBtn latches the target rotation, which is
		/// reused while it stays true.
		/// </summary>
		void TurnToOtherDirection ()
		{
				if(turnUpBtnRepeat && !turnDownBtnRepeat && !turnLeftBtnRepeat && !turnRightBtnRepeat)
				{
						if(!turnUpBtn)
						{
								// This looks along fixCamera's up, pitching the view 90 degrees
								// from fixCamera.
								turnUp = Quaternion.LookRotation(fixCamera.transform.up, -fixCamera.transform.forward);
								turnUpBtn = true;
						}
						// t = deltaTime*10 is about 0.17 per frame at 60 fps, so the turn eases in
						// rather than snapping.
						transform.rotation = Quaternion.Slerp (transform.rotation, turnUp, Time.deltaTime * 10);
				}
				else if(!turnUpBtnRepeat && turnDownBtnRepeat && !turnLeftBtnRepeat && !turnRightBtnRepeat)
				{
						if(!turnDownBtn)
						{
								turnDown = Quaternion.LookRotation(-fixCamera.transform.up, fixCamera.transform.forward);
								turnDownBtn = true;
						}
						transform.rotation = Quaternion.Slerp (transform.rotation, turnDown, Time.deltaTime * 10);
				}
				else if(!turnUpBtnRepeat && !turnDownBtnRepeat && turnLeftBtnRepeat && !turnRightBtnRepeat)
				{
						if(!turnLeftBtn)
						{
								turnLeft = Quaternion.LookRotation(-fixCamera.transform.right, fixCamera.transform.up);
								turnLeftBtn = true;
						}
						transform.rotation = Quaternion.Slerp (transform.rotation, turnLeft, Time.deltaTime * 10);
				}
				else if(!turnUpBtnRepeat && !turnDownBtnRepeat && !turnLeftBtnRepeat && turnRightBtnRepeat)
				{
						if(!turnRightBtn)
						{
								turnRight = Quaternion.LookRotation(fixCamera.transform.right, fixCamera.transform.up);
								turnRightBtn = true;
						}
						transform.rotation = Quaternion.Slerp (transform.rotation, turnRight, Time.deltaTime * 10);
				}
				if(!turnUpBtnRepeat && !turnDownBtnRepeat && !turnLeftBtnRepeat && !turnRightBtnRepeat)
				{
						// With no flag set, the view is pulled toward fixCamera every frame,
						// before the border rotation runs.
						transform.rotation = Quaternion.Slerp (transform.rotation, fixCamera.transform.rotation, Time.deltaTime * 10);
				}
		}
}
