using UnityEngine;

public class PruebasMovimiento : MonoBehaviour {

	public enum player{
		Jugador1,
		Jugador2
	}

	//Posicion de los jugadores
	public player posicionJugador;
	public GameObject contrincante;
	/// <summary>
	/// 1 for Jugador1, -1 for Jugador2, so the same stick input moves both fighters the same way on
	/// screen despite facing opposite sides.
	/// </summary>
	private int multiplicadorDireccion; //Para voltear el sentido de las direcciones

	//movimiento
	public float velocidadCaminado = 3f;
	public float velocidadDamp = 0.5f;
	public float velocidadRotacion = 1f;
	private float velocidadDampV;
	private float velocidadActual_Horizontal;
	private int direccion;

	//pameters anim
	public int layer_ParteSuperior;
	public int layer_ParteInferior;
	public float layer_ParteSuperior_Blend_Golpes = 1f;
	public float layer_ParteInferior_Blend_Golpes = 0.3f;
	public bool puedeMoverse = true;
	public bool puedePegar = true;
	public Animator controlAnimator;
	public ComboSystem comboControl;


	//Dodging parameters;
	public float duracionDeEvasion;
	private float tiempoDeEvasion;
	private bool dodge_Left;
	private bool dodge_Right;
	private bool dodging;

	//pameters punch
	public bool pegando = false;

	//Duracion animaciones golpes simples
	public AnimationClip ani_Golpe_X;
	public AnimationClip ani_Golpe_Y;
	public AnimationClip ani_Golpe_A;
	public AnimationClip ani_Golpe_B;
	private float duracion_Golpe_X;
	private float duracion_Golpe_Y;
	private float duracion_Golpe_A;
	private float duracion_Golpe_B;
	private bool golpeDelay;

	//Duracion animaciones combos
	public AnimationClip ani_Combo1;
	public AnimationClip ani_Combo2;
	public AnimationClip ani_Combo3;
	private float duracion_Golpe_Combo1;
	private float duracion_Golpe_Combo2;
	private float duracion_Golpe_Combo3;

	private float tiempoDeGolpe;

	/// <summary>
	/// Clip lengths are read once here; swapping clips at runtime will not change the punch
	/// timings.
	/// </summary>
	void Start ()
	{
		/**SETEAMOS POSICIÓN INICIAL DE LOS PLAYERS**/
		//Jugador 1 comienza mirando hacia adelante
		if(posicionJugador==player.Jugador1)
		{
			multiplicadorDireccion = 1;
		}
		//Jugador 2 comienza mirando hacia atrás
		else
		{
			multiplicadorDireccion = -1;
		}//Fin de if(posicionJugador==player.Jugador1)
		//Inicialización del animator de cada player
		controlAnimator = gameObject.GetComponent<Animator>();
		controlAnimator.SetLayerWeight(layer_ParteSuperior,layer_ParteSuperior_Blend_Golpes );
		controlAnimator.SetLayerWeight(layer_ParteInferior,layer_ParteInferior_Blend_Golpes );
		controlAnimator.SetBool ("puedePegar", puedePegar); //Setea la variable puedePegar del animator en estado true
		/**DURACIÓN DE LOS GOLPES SIMPLES Y COMBOS**/
		//Duracion animaciones combos
		duracion_Golpe_Combo1 = ani_Combo1.length;
		duracion_Golpe_Combo2 = ani_Combo2.length;
		duracion_Golpe_Combo3 = ani_Combo3.length;
		//Duracion animaciones golpes simples
		duracion_Golpe_X = ani_Golpe_X.length * .5f;
		duracion_Golpe_Y = ani_Golpe_Y.length * .5f;
		duracion_Golpe_A = ani_Golpe_A.length * .6f;
		duracion_Golpe_B = ani_Golpe_B.length * .8f;
		
	}//Fin de void Start ()
	
	void Update ()
	{
		
		direccion = comboControl.GetJoystickDirection (); //Obtiene la dirección del Joystick mediante el ComboControl
		//Checando si el player es el jugador2, lo invito a los movimiento ya que ve para el lado contrario
		if(posicionJugador == player.Jugador2)
		{
			// Jugador2 faces the other way, so stick directions 1-4 and 5-8 swap (1 becomes 5, 6
			// becomes 2); 0 stays idle.
			switch (direccion)
			{
				case 0://En el caso de que no se mueva el joy direccion es igual a cero
					direccion = 0;
					break;
				case 1:
					direccion = 5;
					break;
				case 2:
					direccion = 6;
					break;
				case 3:
					direccion = 7;
					break;
				case 4:
					direccion = 8;
					break;
				case 5:
					direccion = 1;
					break;
				case 6:
					direccion = 2;
					break;
				case 7:
					direccion = 3;
					break;
				case 8:
					direccion = 4;
					break;
			}
		}
		//Checando si el player tiene un dodge en progreso
		if (dodging)
		{
			//Limpiando el input 
			if(dodge_Left || dodge_Right)
			{
				dodge_Left = false;
				dodge_Right = false;
			}//
			//Checando la duración del dodge
			if(tiempoDeEvasion < Time.time )
			{
				dodging = false;
				puedeMoverse = true;
				controlAnimator.SetBool ("dodgeL", false);
				controlAnimator.SetBool ("dodgeR", false);
			}//Checando si el dodge llego a su termino en el tiempo dado
		}//
		if(puedeMoverse)
		{
			//Seteando los parámetros del Animator para que reproduzca las animaciones
			controlAnimator.SetInteger ("direccion", direccion);
			controlAnimator.SetFloat ("vertical", comboControl.GetAxis ("Vertical")*multiplicadorDireccion);
			controlAnimator.SetFloat ("horizontal", comboControl.GetAxis ("Horizontal")*multiplicadorDireccion);

			//Moviendo el player en direción al input del usuario, durante el estado idle y run
			transform.Translate (new Vector3(comboControl.GetAxis ("Vertical")*-1*multiplicadorDireccion, 0, comboControl.GetAxis ("Horizontal")*multiplicadorDireccion)*velocidadCaminado*Time.deltaTime, Space.Self);
		}//
		
		//Checando si el player se encuentra realizando un golpe
		if(pegando)
		{
			//Checando golpe inicial para buscar diferencia entre combos y cadenas
			if(puedePegar)
			{
				// golpeDelay lets a punch survive one Update before the "golpe" parameter is
				// cleared, so the animator sees the new value for at least a frame.
				if(golpeDelay)
				{
					golpeDelay = false;
				}else
				{
					puedePegar = false;
					controlAnimator.SetInteger ("golpe", 0); //Forzando brazo a la parte inferior para transicionar a los combos
				}//No se seteo la variable false, no se detección cadena / combo
			}//Se seteo a verdadero, entonces está evaluando la cadena / combo
			
			//Checando la direccion para blender solo el brazo o el brazbo y cuerpo
			if(direccion == 0)// 0 = idle
			{
				// Standing still, the lower-body layer gets full weight so the punch moves the
				// whole body; while moving, only the blend amount is used.
				controlAnimator.SetLayerWeight(layer_ParteInferior,1 );
			}
			else
			{
				controlAnimator.SetLayerWeight ( layer_ParteInferior, layer_ParteInferior_Blend_Golpes);
			}//Blend a partes dependiendo del estado
			//Verifica el tiempo de golpe para saber cuando termina la acción
			if(tiempoDeGolpe < Time.time )
			{
				pegando = false;
				puedePegar = true;
			}//Cierre de checando tiempo de golpe
			//Pasa el puedePegar al animator
			controlAnimator.SetBool ("puedePegar", puedePegar);
		}
		// Turns toward the opponent only while free to move or punching, so a dodge keeps its
		// facing.
		if(puedeMoverse || pegando){
			// Rotando al player hacia el oponente
			gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(contrincante.transform.position - transform.position, Vector3.up), velocidadRotacion*Time.deltaTime);
		}
	}//Cierre de Update

	public void ApagarMovimiento(){

	}

	public void OnButtonDown(string buttonName)
	{
		switch (buttonName)
		{
			case "LB":
				// A dodge only starts from free movement and never overlaps another dodge; it
				// locks movement until duracionDeEvasion elapses.
				if (puedeMoverse && !dodging)
				{
					dodging = true;
					puedeMoverse = false;
					tiempoDeEvasion = Time.time + duracionDeEvasion;
					dodge_Left = true;
					controlAnimator.SetBool ("dodgeL", dodge_Left);
				}
				break;
			case "RB":
				if (puedeMoverse && !dodging)
				{
					dodging = true;
					puedeMoverse = false;
					tiempoDeEvasion = Time.time + duracionDeEvasion;
					dodge_Right = true;
					controlAnimator.SetBool ("dodgeR", dodge_Right);
				}
				break;
			case "X":
				// A new punch only starts when the previous one has finished; 1-4 are the animator
				// values for X, Y, B, A in that order.
				if(puedePegar && !pegando)
				{
					pegando = true;
					golpeDelay = true;
					tiempoDeGolpe = Time.time + duracion_Golpe_X;
					controlAnimator.SetInteger ("golpe", 1);
				}
				break;
			case "Y":
				if(puedePegar && !pegando)
				{
					pegando = true;
					golpeDelay = true;
					tiempoDeGolpe = Time.time + duracion_Golpe_Y;
					controlAnimator.SetInteger ("golpe", 2);
				}
				break;
			case "B":
				if(puedePegar && !pegando)
				{
					pegando = true;
					golpeDelay = true;
					tiempoDeGolpe = Time.time + duracion_Golpe_B;
					controlAnimator.SetInteger ("golpe", 3);
				}
				break;
			case "A":
				if(puedePegar && !pegando)
				{
					pegando = true;
					golpeDelay = true;
					tiempoDeGolpe = Time.time + duracion_Golpe_A;
					controlAnimator.SetInteger ("golpe", 4);
				}
				break;
		}//Fin del switch (buttonName)
	}//Fin de OnButtonDown(string buttonName)
}//Fin de PruebasMovimiento : MonoBehaviour
