using UnityEngine;

/// <summary>
/// Fighter controller: turns pad or AI button events into movement, punches, guard and dodges,
/// applies received hits and reports damage and specials to the referee.
/// </summary>
public class Control_Player : MonoBehaviour {

	public int indicePeleador;
	// ----- Código para personalización de personaje inicial.
	public enum player {Jugador1 = 0, Jugador2 = 1};

	public bool recibeInputs;
	public player posicionJugador;


	private int numeroJugador; // Es 1 ó 2. ¿Eres Jugador 1 ó Jugador 2?
	public GameObject contrincante;
	public GameObject[]	guantes;
	public GameObject[]	puntosImpacto;
	public float fuerzaGolpe;

	public GameObject controlReferi; // Con quién hablo
	public int modoDeJuego;

	private int multiplicadorDireccion;
	//  ----------  Limitadores de movimiento multifunción dentro del ring.
	public Transform p_Camera_Top_Right;
	public Transform p_Camera_Top_Left;
	public Transform p_Camera_Buttom_Right;
	public Transform p_Camera_Buttom_Left;
	public Transform t_YouLookAtMe;
	private float velocidadDampV, velocidadActual_Horizontal;
	private Transform	limInfDer;
	private Transform	limSupIzq;
	private float 		distancia;

	public ComboSystem 	comboControl; // Es el objeto de entrada, control y mapeo para navegar

	public bool 		pegando;
	private bool 		enSuperGolpe;
	private bool 		enEspecial;	// en golpe especial
	private bool 		dodge_Left;
	private bool 		dodge_Right;
	private bool 		dodging;
	private bool		defensa;
	private int 		direccion;	// en el sentido de las manecillas del reloj, empezando en cero al centro
	private Vector2 	inputAxis;
	private string		btn_LB, btn_RB, btn_START, btn_SELECT, btn_X, btn_Y, btn_A, btn_B, btn_LT, btn_RT;
	private int 		SPunch;

	// -----
	public 		bool puedeMoverse = true; 	// False si hay cinemática o golpea o es golpeado
	public float distanciaMinima = 0.5f; 	// Distancia en unidades, te pegas o no te mueves, un cuerpo en medio
	public float distanciaMaxima = 4f; 	 	// No puede avanzar al contrario si va a estar muy lejos
	public float velocidadCaminado = 3.0f;
	public float velocidadDamp = 0.5f;
	public float velocidadRotacion = 1f;
	private int		avanza = 1, retrocede = 1;

	public Animator 	controlAnimator;
	public float 		duracionDeEvasion;
	public bool 		puedePegar = true;
	public bool 		autoLookAt = true;
	public bool 		mecanimLookAt = true;
	public AnimationClip ani_Golpe_X;
	public AnimationClip ani_Golpe_Y;
	public AnimationClip ani_Golpe_A;
	public AnimationClip ani_Golpe_B;
	public AnimationClip ani_Golpe_XA;
	public AnimationClip ani_Golpe_YB;
	public AnimationClip ani_Combo1;
	public AnimationClip ani_Combo2;
	public AnimationClip ani_Combo3;
	private bool 		impacto;
	private float 		impactoDelay;
	private float 		tiempoDeEvasion;
	private float 		duracion_Golpe_X;
	private float 		duracion_Golpe_Y;
	private float 		duracion_Golpe_A;
	private float 		duracion_Golpe_B;
	private float 		duracion_Golpe_XA;
	private float 		duracion_Golpe_YB;
	private bool  		golpeDelay;
	private float 		duracion_Golpe_Combo1;
	private float 		duracion_Golpe_Combo2;
	private float 		duracion_Golpe_Combo3;
	public int 			layer_ParteSuperior = 1;
	public int 			layer_ParteInferior = 2;
	public int			layer_Impacto = 3;
	public float 		layer_ParteSuperior_Blend_Golpes = 1f;
	public float 		layer_ParteInferior_Blend_Golpes = 0.3f;
	public float 		layer_Impacto_Weight = 1f;
	public float		impactoTiempo = 0.3f;
	private float 		tiempoDeGolpe;
	
	private bool 		ganador;
	private bool 		derrotado;
	private bool 		cinematic;
	private int 		lastHitBodyPart;
	
	public GameObject hitPrefab;
	public GameObject blockPrefab;
		
	public AudioClip soundfx_GanchoDer;
	public AudioClip soundfx_GanchoIzq;
	public AudioClip soundfx_JabDer;
	public AudioClip soundfx_JabIzq;
	public AudioClip soundfx_impact_Cabeza;
	public AudioClip soundfx_impact_Cuerpo;
	public AudioClip soundfx_impact_Guard;
	
	// ----- Variables para manejar golpes lentos con special moves, aka: SlowMo
	bool SlowmoFlag = false;
	
	// ----- Variables de IK, para acomodar postura de cara a contrincante, contrincante donde parte cuerpo es golpeado?
	[SerializeField] float ik_peso_cabeza = 0.8f;
	[SerializeField] float ik_peso_torso = 0.6f;
	[SerializeField] float ik_peso_general = 0.5f;
	[SerializeField] float ik_peso_ojos;
	[SerializeField] float ik_peso_clamp = 1f;
	private Transform ik_contrincante_LookAt;
	private bool block_IK = false;

	void Start () {
		limSupIzq = GameObject.FindGameObjectWithTag("Escenario").GetComponent<ControlArenas> ().limiteSuperiorIzquierdo;
		limInfDer = GameObject.FindGameObjectWithTag("Escenario").GetComponent<ControlArenas> ().limiteInferiorDerecho;
		if (posicionJugador == player.Jugador1) {
			multiplicadorDireccion = 1;
			numeroJugador = 1;
		} else {
			multiplicadorDireccion = -1;
			numeroJugador = 2;
		}

		controlAnimator = gameObject.GetComponent<Animator>();
		controlAnimator.SetLayerWeight(layer_ParteSuperior, layer_ParteSuperior_Blend_Golpes);
		controlAnimator.SetLayerWeight(layer_ParteInferior, layer_ParteInferior_Blend_Golpes);
		controlAnimator.SetLayerWeight(layer_Impacto, layer_Impacto_Weight);
		controlAnimator.SetBool("puedePegar", puedePegar);
		controlAnimator.SetInteger("indicePeleador", indicePeleador);
		// "victoria" and "derrota" start false; SetGanador or SetDerrota raises one and clears the
		// other, and the animator uses them with "cinematic" and "jugable", which are set later.
		controlAnimator.SetBool("victoria", false);
		controlAnimator.SetBool("derrota", false);
		controlAnimator.SetBool("jugable", true);
		SPunch = Animator.StringToHash("SpecialPunch");
		ganador = false;
		derrotado = false;
		duracion_Golpe_Combo1 = ani_Combo1.length;
		duracion_Golpe_Combo2 = ani_Combo2.length;
		duracion_Golpe_Combo3 = ani_Combo3.length;
		// Basic punches only hold the fighter for part of their clip (X and Y half, A 60%, B 80%)
		// so the next action may start before the animation ends; combined and special punches use
		// the whole clip.
		duracion_Golpe_X = ani_Golpe_X.length * 0.5f;
		duracion_Golpe_Y = ani_Golpe_Y.length * 0.5f;
		duracion_Golpe_A = ani_Golpe_A.length * 0.6f;
		duracion_Golpe_B = ani_Golpe_B.length * 0.8f;
		duracion_Golpe_XA = ani_Golpe_XA.length * 1f;
		duracion_Golpe_YB = ani_Golpe_YB.length * 1f;
		SwitchCollidersGuantes (false);
		SwitchCollidersImpacto (true);
		// Needs the opponent to carry a Control_Player too; its look-at point is read only once
		// here.
		ik_contrincante_LookAt = contrincante.GetComponent<Control_Player>().t_YouLookAtMe;
	}
	
	/// <summary>
	/// Maps the ComboSystem button names in its fixed order: X, Y, B, A, LB, RB, SELECT, START, LT,
	/// RT. It must run before any button event or the comparisons find no match.
	/// </summary>
	public void pedirInputs() {
		btn_X = comboControl.botonesArr[0];
		btn_Y = comboControl.botonesArr[1];
		btn_B = comboControl.botonesArr[2];
		btn_A = comboControl.botonesArr[3];
		btn_LB = comboControl.botonesArr[4];
		btn_RB = comboControl.botonesArr[5];
		btn_SELECT = comboControl.botonesArr[6];
		btn_START = comboControl.botonesArr[7];
		btn_LT = comboControl.botonesArr[8];
		btn_RT = comboControl.botonesArr[9];
	}

	void Update () {
		// ----- Determinar si no está jugable, ejecución de cinemáticas o coreografías.
		// SpecialPunch indica si está ejecutándose el movimiento especial
		// ----------------------------------------------
		float spunch = controlAnimator.GetFloat( SPunch );
		// Mode 3 skips the slow motion, so a special never changes Time.timeScale there.
		if (modoDeJuego != 3) {
			// SlowmoFlag makes each change of timeScale happen once per crossing of the 0.2
			// threshold; a value of exactly 0.2 changes nothing.
			if ((spunch > 0.2f) && (!SlowmoFlag)){
				// Time.time also slows, so punch, dodge and impact timers stretch by ten while
				// this holds.
				Time.timeScale = 0.1f;
				SlowmoFlag = true;
			}
			if ((spunch < 0.2f) && (SlowmoFlag)){
				Time.timeScale = 1.0f;
				SlowmoFlag = false;
			}
		}
		// cinematic is raised in one frame and cleared in the next, so "jugable" goes false one
		// Update after the win or loss.
		if (cinematic){
			controlAnimator.SetBool("jugable", false);
			cinematic = false;
		}
		// Win or loss is consumed here once; the flags reset so this block runs a single time per
		// SetGanador or SetDerrota call.
		if (ganador || derrotado) {
			ganador = false;
			derrotado = false;
			cinematic = true;
			controlAnimator.SetBool("cinematic", true);
			controlAnimator.SetBool("jugable", true);
		}
		// ----------------------------------------------
		if (recibeInputs) {
			inputAxis.x = comboControl.GetAxisHorizontal ();
			inputAxis.y = comboControl.GetAxisVertical ();
			direccion = comboControl.GetJoystickDirection ();
			// Player 2 faces the other way, so joystick directions 1-4 and 5-8 swap halves (1
			// becomes 5, 5 becomes 1); 0 stays centre and anything above 8 passes through
			// unchanged.
			if (posicionJugador == player.Jugador2) {
				switch (direccion) {
				case 0:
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
			// ----------------------------------------------	VERIFICAR DODGING
			// ---------------------------------------------- ESTADO > DODGING
			if (dodging) {
			// ---------------------------------------------- ESTADO < DODGING
				if (dodge_Left || dodge_Right) {
					dodge_Left = false;
					dodge_Right = false;
					SwitchCollidersImpacto(false);
				}
				// The dodge ends only when its deadline has passed, giving back movement,
				// hurtboxes and the idle animator state.
				if (tiempoDeEvasion < Time.time) {	// Terminó el tiempo de evasión? No ¿Entonces? podemos movernos
					dodging = false;
					puedeMoverse = true;
					controlAnimator.SetBool("dodgeL", false);
					controlAnimator.SetBool("dodgeR", false);
					SwitchCollidersImpacto(true);
				}
			}
			// ---------------------------------------------- GESTIONAR INPUTS DE CONTROLES (BUTTONS)
			// ----------------------------------------------
			if (puedeMoverse && !dodging){
				distancia = Vector3.Distance(gameObject.transform.position, contrincante.transform.position);
				// Forward input is blocked once closer than distanciaMinima; with
				// multiplicadorDireccion -1, player 2's forward is negative stick X, so the
				// product keeps the rule symmetric.
				avanza = distancia < distanciaMinima && inputAxis.x * multiplicadorDireccion > 0f ? 0 : 1;
				// Backward input is blocked once farther than distanciaMaxima, keeping the boxers
				// within reach of each other.
				retrocede = distancia > distanciaMaxima && inputAxis.x * multiplicadorDireccion < 0f ? 0 : 1;
				// Local X takes the vertical stick and local Z the horizontal one, both scaled by
				// the side sign; avanza and retrocede zero only the Z term, so sidestepping stays
				// possible while pinned at either distance limit.
				transform.Translate(new Vector3(inputAxis.y * -1f * multiplicadorDireccion, 0f, inputAxis.x * multiplicadorDireccion * avanza * retrocede) * velocidadCaminado * Time.deltaTime, Space.Self);
				AjustaPosicionDentroLimites();
				controlAnimator.SetInteger("direccion", direccion);
				controlAnimator.SetFloat("vertical", inputAxis.y * multiplicadorDireccion);
				controlAnimator.SetFloat("horizontal", inputAxis.x * multiplicadorDireccion);
			}
			// ----------------------------------------------
			if (pegando){
				// golpeDelay lets the first Update after a press pass with "golpe" still set, so
				// the animator sees the trigger for at least one frame before it returns to 0.
				if (puedePegar) {
					if (golpeDelay){
						golpeDelay = false;
					} else {
						puedePegar = false;
						controlAnimator.SetInteger("golpe", 0);
					}
				}
				// With the stick centred the lower body follows the punch fully; while moving,
				// legs keep blending with the walk.
				if (direccion == 0) {
					controlAnimator.SetLayerWeight(layer_ParteInferior, 1f);
				} else {
					controlAnimator.SetLayerWeight(layer_ParteInferior, layer_ParteInferior_Blend_Golpes);
				}
				// When the punch time is over, the gloves go off and a new punch can start; a
				// running special is also reported finished to the referee.
				if (tiempoDeGolpe < Time.time) {
					if (enEspecial) {
						Debug.Log("<color=\"#FFFF44\"> Super </color> \n");
						controlReferi.GetComponent<Control_Referi>().SetEspecial(numeroJugador, false);
						enEspecial = false;
					}
					enSuperGolpe = false;
					pegando = false;
					puedePegar = true;
					SwitchCollidersGuantes(false);
					controlAnimator.SetInteger("golpeSpecial", 0);
				}
				controlAnimator.SetBool("puedePegar", puedePegar);
			} // Fin de pegando TRUE
			// ----------------------------------------------	VERIFICAR IMPACTOS
			if (impacto && (impactoDelay < Time.time)) {
				impacto = false;
				puedeMoverse = true;
				puedePegar	= true;
				controlAnimator.SetInteger("impacto", 0);
				SwitchCollidersImpacto(true);
			}
			// ----------------------------------------------
			if ((direccion != 0 || pegando || (autoLookAt && distancia <= 0.9f))) {
				// Turns only partly per frame toward the opponent, at velocidadRotacion times
				// deltaTime of the way.
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(contrincante.transform.position - transform.position, Vector3.up), velocidadRotacion * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Each button is compared by name; the first match returns, so one event starts at most one
	/// action. Punches are ignored while another punch is running.
	/// </summary>
	public void OnButtonDown(string buttonName) {
		if (recibeInputs) {
			if (btn_X == buttonName) { // ---------- GOLPE IZQ CON X
				if (puedePegar && !pegando) {
					pegando = true;
					golpeDelay = true;
					guantes[0].SetActive(true);
					tiempoDeGolpe = Time.time + duracion_Golpe_X;
					controlAnimator.SetInteger("golpe", 1);
					audio.PlayOneShot(soundfx_JabIzq);
				}
				return; // ---------- FIN
			}
			if (btn_Y == buttonName) { // ---------- GOLPE DERECHO CON Y
				if (puedePegar && !pegando) {
					pegando = true;
					golpeDelay = true;
					guantes[1].SetActive(true);
					tiempoDeGolpe = Time.time + duracion_Golpe_Y;
					controlAnimator.SetInteger("golpe", 2);
					audio.PlayOneShot(soundfx_JabDer);
				}
				return; // ---------- FIN
			}
			if (btn_B == buttonName) { // ---------- GENGIS KHAN (RIGHT) HOOK B
				if (puedePegar && !pegando) {
					pegando = true;
					golpeDelay = true;
					guantes[1].SetActive(true);
					tiempoDeGolpe = Time.time + duracion_Golpe_B;
					controlAnimator.SetInteger("golpe", 3);
					audio.PlayOneShot(soundfx_GanchoDer);
				}
				return; // ---------- FIN
			}
			if (btn_A == buttonName) { // ---------------- LEFT HOOK A
				if (puedePegar && !pegando) {
					pegando = true;
					golpeDelay = true;
					guantes[0].SetActive(true);
					tiempoDeGolpe = Time.time + duracion_Golpe_A;
					controlAnimator.SetInteger("golpe", 4);
					audio.PlayOneShot(soundfx_GanchoIzq);
				}
				return; // ---------- FIN
			}
			// --------------------------------------------------------------
			if (btn_LB == buttonName) { // --------------- DEFENSA LB
				if (puedeMoverse && !pegando && !dodging) {
					defensa = true;
					controlAnimator.SetBool("defensa", defensa);
				}
				return; // ---------- FIN
			}
			if (btn_START == buttonName) { // --------------- START
				controlReferi.GetComponent<Control_Referi>().BotonStart();
				return; // ---------- FIN
			}
			if (btn_RB == buttonName) { // --------------- GOLPE ESPECIAL RB
				if (puedePegar && !pegando) {
					// The referee decides which special, if any, is available; 0 means nothing
					// happens and the button press is lost.
					int tipoEspecial = controlReferi.GetComponent<Control_Referi>().UsarEspecial(numeroJugador);
					switch (tipoEspecial) {
						case 0:
							Debug.Log("No hay suficiente para especial");
							break;
						case 1:
							pegando = true;
							golpeDelay = true;
							guantes[0].SetActive(true);
							guantes[1].SetActive(true);
							tiempoDeGolpe = Time.time + duracion_Golpe_Combo1;
							controlAnimator.SetInteger("golpe", 7);
							controlAnimator.SetInteger("golpeSpecial", 1);
							controlReferi.GetComponent<Control_Referi>().SetEspecial(numeroJugador, true);
							enEspecial = true;
							Debug.Log("Especial No 1");
							break;
						case 2:
							pegando = true;
							golpeDelay = true;
							guantes[0].SetActive(true);
							guantes[1].SetActive(true);
							tiempoDeGolpe = Time.time + duracion_Golpe_Combo2;
							controlAnimator.SetInteger("golpe", 8);
							controlAnimator.SetInteger("golpeSpecial", 2);
							controlReferi.GetComponent<Control_Referi>().SetEspecial(numeroJugador, true);
							enEspecial = true;
							Debug.Log("Especial No 2");
							break;
						case 3:
							pegando = true;
							golpeDelay = true;
							guantes[0].SetActive(true);
							guantes[1].SetActive(true);
							tiempoDeGolpe = Time.time + duracion_Golpe_Combo3;
							controlAnimator.SetInteger("golpe", 9);
							controlAnimator.SetInteger("golpeSpecial", 3);
							controlReferi.GetComponent<Control_Referi>().SetEspecial(numeroJugador, true);
							enEspecial = true;
							Debug.Log("Especial No 3");
							break;

					}
	
				}
				return; // ---------- FIN
			}
			// --------------------------------------------------------------
			if (btn_LT == buttonName) { // --------------- EVASIÓN LT
				// Dodge needs free movement, so it cannot start during a punch recovery or stagger
				// if those lock movement.
				if (puedeMoverse && !dodging ) {
					dodging = true;
					puedeMoverse 		= false;
					tiempoDeEvasion 	= Time.time + duracionDeEvasion;
					dodge_Left	 		= true;
					controlAnimator.SetBool("dodgeL", dodge_Left);
				}
				return; // ---------- FIN
			}
			if (btn_RT == buttonName) { // --------------- EVASIÓN RT
				if (puedeMoverse && !dodging ) {
					dodging = true;
					puedeMoverse 		= false;
					tiempoDeEvasion 	= Time.time + duracionDeEvasion;
					dodge_Right 		= true;
					controlAnimator.SetBool("dodgeR", dodge_Right);
				}
				return; // ---------- FIN
			}
			// --------------------------------------------------------------
		} // Fin if recibeInputs
	}

	public void OnButtonUp(string buttonName) {
		if (recibeInputs) {
			if (btn_LB == buttonName) { // --------------- DEFENSA LB
				defensa = false;
				controlAnimator.SetBool("defensa", defensa);
				return; // ---------- FIN
			}
		} // Fin if recibeInputs
	}

	/// <summary>
	/// Combined names are the two single names joined, so they must be unique as concatenations.
	/// </summary>
	public void OnCombinedButtonsDown(string buttonName) {
		if (recibeInputs) {
			if (btn_X + btn_A == buttonName) { // ---------- JAB B0TH H4NDS X+A
				if (puedePegar && !pegando) {
					// enSuperGolpe marks the combined punch; the opponent can read it through
					// EnSuperGolpe until the punch time ends.
					enSuperGolpe = true;
					pegando = true;
					golpeDelay = true;
					guantes[0].SetActive(true);
					tiempoDeGolpe = Time.time + duracion_Golpe_XA;
					controlAnimator.SetInteger("golpe", 5);
					audio.PlayOneShot(soundfx_JabIzq);
				}
				return; // ---------- FIN
			}
			if (btn_Y + btn_B == buttonName) { // ---------- JAB B0TH H4NDS Y+B
				if (puedePegar && !pegando) {
					enSuperGolpe = true;
					pegando = true;
					golpeDelay = true;
					guantes[1].SetActive(true);
					tiempoDeGolpe = Time.time + duracion_Golpe_YB;
					controlAnimator.SetInteger("golpe", 6);
					audio.PlayOneShot(soundfx_JabDer);
				}
				return; // ---------- FIN
			}
		} // Fin if recibeInputs
	}

	/// <summary>
	/// Clamps X between the two arena corners and Z between the lower-right (minimum) and
	/// upper-left (maximum) limits.
	/// </summary>
	void AjustaPosicionDentroLimites(){
		if (gameObject.transform.position.x < limSupIzq.transform.position.x) {
			gameObject.transform.position = new Vector3(limSupIzq.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
		}
		if (gameObject.transform.position.x > limInfDer.transform.position.x) {
			gameObject.transform.position = new Vector3(limInfDer.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
		}
		if (gameObject.transform.position.z > limSupIzq.transform.position.z) {
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, limSupIzq.transform.position.z);
		}
		if (gameObject.transform.position.z < limInfDer.transform.position.z) {
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, limInfDer.transform.position.z);
		}
	}

	/// <summary>
	/// While staggered (impacto) further hits are ignored; with guard up there is no damage and no
	/// life loss, only a block stagger.
	/// </summary>
	public void OnGolpeEnter(int parteCuerpo, int brazo, Vector3 posicionImpacto, float fuerza) { // (0 Nada > 1 Cabeza > 2 Cuerpo), (0 Nada > 1 Derecho > 2 Izquierdo), (Posición del impacto, para poner efecto plastic), (Cuánta fuerza resistió el peleador con defensa, 0 Nada > 100 Todo
		if ((recibeInputs) && (!impacto)) {
			if (!defensa) {
				// Even chance to play a reaction animation; the stagger and damage apply either
				// way.
				float azar = Random.Range(0,100);
				// Remembered for SetDerrota, which picks the defeat animation by the last body
				// part hit.
				lastHitBodyPart = parteCuerpo;
				if (parteCuerpo == 1) { 	// CABEZA
					if (brazo == 1) {			 // Derecho IZQUIERDO
						puedeMoverse	= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						puedePegar		= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impacto 		= true;	 // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impactoDelay 	= Time.time + impactoTiempo; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						if (azar < 50f) {
							controlAnimator.SetInteger("impacto", 2); // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						}
					}
					if (brazo == 2) {			 // Izquierdo DERECHO
						puedeMoverse	= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						puedePegar		= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impacto 		= true;	 // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impactoDelay 	= Time.time + impactoTiempo; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						if (azar < 50f) {
							controlAnimator.SetInteger("impacto", 1); // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						}
					}
					audio.PlayOneShot(soundfx_impact_Cabeza);
				}
				if (parteCuerpo == 2) {		// CUERPO
					if (brazo == 1) {			// Derecho IZQUIERDO
						puedeMoverse 	= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						puedePegar		= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impacto 		= true;	 // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impactoDelay 	= Time.time + impactoTiempo; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						if (azar < 50f) {
							controlAnimator.SetInteger("impacto", 4); // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						}
					}
					if (brazo == 2) {			// Izquierdo DERECHO
						puedeMoverse 	= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						puedePegar		= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impacto 		= true;	 // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						impactoDelay 	= Time.time + impactoTiempo;
						if (azar < 50f) {
							controlAnimator.SetInteger("impacto", 3); // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
						}
					}
					audio.PlayOneShot(soundfx_impact_Cuerpo);
				}
				Instantiate(hitPrefab, posicionImpacto, Quaternion.identity);
				// Damage goes to the referee even if parteCuerpo or brazo is 0 and no stagger was
				// set.
				controlReferi.GetComponent<Control_Referi>().ReducirVida(numeroJugador, fuerza);
			}	else {	// --- FIN DE DEFENSA = FALSE
				puedeMoverse	= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
				puedePegar		= false; // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
				impacto 		= true;	 // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
				impactoDelay 	= Time.time + impactoTiempo;
				controlAnimator.SetInteger("impacto", 5); // ---------- IMPACTO RECIBIDO POR CONTRINCANTE REALIZA SU ACCION
				Instantiate(blockPrefab, posicionImpacto, Quaternion.identity);
				audio.PlayOneShot(soundfx_impact_Guard);
			}	// --- FIN DE DEFENSA = TRUE
			// Hurtboxes stay off until the stagger ends, so one punch cannot register twice.
			SwitchCollidersImpacto(false);
		}
	}
	public bool EnSuperGolpe() {
		return enSuperGolpe;
	}
	public void RompeDefensa() {
		defensa = false;
		controlAnimator.SetBool("defensa", defensa);
	}

	void SwitchCollidersGuantes(bool activado) {
		guantes[0].SetActive(activado);
		guantes[1].SetActive(activado);
	}

	void SwitchCollidersImpacto(bool activado) {
		puntosImpacto[0].SetActive(activado);
		puntosImpacto[1].SetActive(activado);
	}

	public void SetGanador() {
		ganador = true;
		cinematic = false;
		block_IK = true;
		controlAnimator.SetBool("victoria", true);
		controlAnimator.SetBool("derrota", false);
		// Random.Range with ints excludes the upper bound, so this always gives 1.
		controlAnimator.SetInteger("tipoVictoria", Random.Range(1,2));
		controlAnimator.SetBool("cinematic", false);
		controlAnimator.SetBool("jugable", true);
	}
	
	public void SetDerrota() {
		derrotado = true;
		cinematic = false;
		block_IK = true;
		controlAnimator.SetBool("derrota", true);
		controlAnimator.SetBool("victoria", false);
		controlAnimator.SetInteger("tipoDerrota", lastHitBodyPart);
		controlAnimator.SetBool("cinematic", false);
		controlAnimator.SetBool("jugable", true);
	}
	
	public void SetJugable() {
		ganador = false;
		derrotado = false;
		block_IK = false;
		controlAnimator.SetBool("jugable", true);
		controlAnimator.SetBool("cinematic", false);
	}

	public void OnAnimatorIK () {
		if (mecanimLookAt && !block_IK) {
			controlAnimator.SetLookAtPosition(ik_contrincante_LookAt.position);
			controlAnimator.SetLookAtWeight(ik_peso_general, ik_peso_torso, ik_peso_cabeza, ik_peso_ojos, ik_peso_clamp);
		}
	}
	
	/// <summary>
	/// Adds to the current value, so calling it twice stacks the level.
	/// </summary>
	public void SetIAForce (float enemigo_nivel){
		fuerzaGolpe += enemigo_nivel;
	}
}
