using UnityEngine;

/// <summary>
/// Runs the match as a state machine; entrada marks the first frame after entering a state so setup
/// runs once per state.
/// </summary>
public class JuegoPrincipalController : MonoBehaviour {
	
	// VARIABLES PUBLICAS
	//Recibidas desde el exterior (escenario_prueba)
	public GameObject mainAppController;

	//Conectadas con otros componentes de esta escena (escenario_prueba)
	public GameObject referiController;
	public GameObject referiHUD;

	public int round;
	public AudioClip comentarioPresentacion;

	//Conectadas con contenido de prefabs
	public GameObject jugador1;
	public GameObject jugador2;

	//Variables de cambio directo en editor (escenario_prueba)
	//Campos que debe tener la escena [Pelea 1 VS 1]
	public GameObject escenario;
	public Transform spawnPoint_P1;
	public Transform spawnPoint_P2;
	public GameObject spawnPoint_Escenario;

	//Variables de red
	public NetworkViewID networkViewID;

	// VARIABLES PRIVADAS
	private float tiempoComentario;
	private bool terminoConteo;

	//Conectadas con contenido prefabs
	private int victorias_P1;
	private int victorias_P2;

	//Mostar en inspector
	public estadosPelea estadoPelea;

	private bool entrada;
	private bool juegoActivo;
	private int ID_UltimoJugadorGanador;

	public float duracionAcercamiento;
	private float tiempoAcercamiento;

	private float duracionVictoria = 4;
	private float tiempoVictoria;
	
	private bool terminoRound;

	//IA Controller
	private Control_Player ControladorIA;
	private bool vs_IA;

	public float enemLevel;

	//En pausa
	private bool enPausa;

	//Funciones usuales
	void Start () {
		//_______________________________________________________________________________________
		//El AppController debe estar activo incluso cuando este corriendo un nivel jugable
		//Busca el controlador de la aplicacion si es que no se inicio desde la escena
		mainAppController = GameObject.FindGameObjectWithTag("AppController");

		//Debug para advertir que no hay controlador de la aplicacion (se espera si la escena se corre desde el editor)
		if (!mainAppController){
			// Start goes on to call mainAppController, so without it this throws right after the
			// log.
			Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
			}
		//_______________________________________________________________________________________
			
		//Red
		referiController.AddComponent("NetworkView");
		// The view is used only for its viewID; no component is observed and state sync is off.
		referiController.networkView.observed = null;
		referiController.networkView.stateSynchronization = NetworkStateSynchronization.Off;

		referiController.networkView.viewID = networkViewID;

		// Checa si el modo de juego es contra la computadora para asignarle su IA
		vs_IA = mainAppController.GetComponent<MainApp>().GetModoJuego() == 1 || mainAppController.GetComponent<MainApp>().GetModoJuego() == 2; 
		
		// Obtiene las caidas de la anterior round
		victorias_P2 = mainAppController.GetComponent<MainApp>().GetCaidas(victorias_P2);

		estadoPelea = estadosPelea._00_Inicializa;

		juegoActivo = false;
		entrada = true;

	}
	
	/// <summary>
	/// Nothing advances until IniciaJuego sets juegoActivo.
	/// </summary>
	void Update () {
		if (juegoActivo){
		MaquinaEstados();
		}
	}
	//DESDE AQUI INDEPENDIENDOS si funciona como subescena los METODOS SON DE CONTROLADOR PRINCIPAL
	void MaquinaEstados(){
		switch(estadoPelea){
				case estadosPelea._00_Inicializa:
					if (entrada){
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 00 - Inicializa </color> \n");

						PermitirControl(false,1);
						PermitirControl(false,2);
						
						RecibirInputs(false,1);
						RecibirInputs(false,2);
						
						referiHUD.SetActive(false);
						
						referiController.GetComponent<Control_Referi>().SwitchControlesMovil(false);
						// Inputs and control are both switched off before the intro so neither
						// humans nor AI act during it.
						referiController.GetComponent<Control_Referi>().Inicializar();

						entrada = false;
						
						if (vs_IA == true)
						{
							//Busca el control_player de jugador 2 para obtener su componente del IA y cambiar la dificultad de la inteligencia
							ControladorIA = jugador2.GetComponent< Control_Player>();
							// AI difficulty is applied once per match, using enemLevel as set
							// before this state runs.
							ControladorIA.SetIAForce(enemLevel);
						}
						
					}
					//Transiciones a estados posteriores
					estadoPelea = estadosPelea._01_presentacion;
					if (estadoPelea != estadosPelea._00_Inicializa){
						entrada = true;
					}
				break;				
				case estadosPelea._01_presentacion:
					if (entrada){
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 01 - Presentacion </color> \n");
						entrada = false;
						
						PermitirControl(false,1);
						PermitirControl(false,2);
						
						RecibirInputs(true,1);
						RecibirInputs(true,2);
						
						referiHUD.SetActive(false);
						referiController.GetComponent<Control_Referi>().SwitchControlesMovil(false);

						referiController.GetComponent<Control_Referi>().PresentarJugadores();
						if (Network.isClient || Network.isServer) {
							// In a networked match the intro waits a fixed 7 seconds rather than
							// the clip length.
							tiempoComentario = Time.time + 7.0f;
						}
						else {
							tiempoComentario = Time.time + comentarioPresentacion.length;
						}
						referiController.audio.PlayOneShot(comentarioPresentacion);

						// Fighters walk forward until duracionAcercamiento passes, then stand
						// still until the comment ends.
						tiempoAcercamiento = Time.time + duracionAcercamiento;						
						
						Debug.Log("Presentacion");

					}
					
					//La intencion de este if es detener a los jugadores en la transicion de camara
					if (Time.time < tiempoAcercamiento){
					jugador1.GetComponent<Control_Player>().comboControl.GetComponent<Control_Player_IA>().Avanzar();
					jugador2.GetComponent<Control_Player>().comboControl.GetComponent<Control_Player_IA>().Avanzar();
					}
					else{
					jugador1.GetComponent<Control_Player>().comboControl.GetComponent<Control_Player_IA>().Quieto();
					jugador2.GetComponent<Control_Player>().comboControl.GetComponent<Control_Player_IA>().Quieto();
					}
					
					if (Time.time > tiempoComentario){
						estadoPelea = estadosPelea._02_conteo;
					}
	
					//Transiciones a estados posteriores
					if (estadoPelea != estadosPelea._01_presentacion){
						entrada = true;
						round = 0;
					}
				break;
				case estadosPelea._02_conteo:
					if (entrada){
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 02 - Conteo </color> \n");

						//Realizar tareas necesarias al inicio de este estado
						referiHUD.SetActive(false);
						
						enPausa = false;
						
						referiController.GetComponent<Control_Referi>().UsarCamaraVS();
						referiController.GetComponent<Control_Referi>().IniciaContador();
						referiController.GetComponent<Control_Referi>().SwitchControlesMovil(false);
						// IniciaContador is called twice on entering the countdown.
						referiController.GetComponent<Control_Referi>().IniciaContador();

						ResetearPeleadores();
						
						RecibirInputs(false,1);
						RecibirInputs(false,2);
						
						PermitirControl(false,1);
						PermitirControl(false,2);
						
						// Fighters are reset to their spawn points and made playable before each
						// round.
						jugador1.GetComponent<Control_Player>().SetJugable();
						jugador2.GetComponent<Control_Player>().SetJugable();
						
						round++;
						entrada = false;
						
						terminoConteo = false;
						
						Debug.Log("Conteo");
					}
					else{
						// terminoConteo is set by the referee through TerminaContador.
						if (terminoConteo){
							//transicion interna
							estadoPelea = estadosPelea._03_pelea;
						}
						//Transiciones a estados posteriores
						if (estadoPelea != estadosPelea._02_conteo){
							entrada = true;
						}
					}
				break;
				case estadosPelea._03_pelea:
					if (entrada){
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 03 - Pelea </color> \n");
						referiHUD.SetActive(true);

						referiController.GetComponent<Control_Referi>().SwitchControlesMovil(true);

						//Realizar tareas necesarias al inicio del estado
						RecibirInputs(false,1);
						RecibirInputs(false,2);

						PermitirControl(true,1);
						PermitirControl(true,2);
						
						Debug.Log("Peleando");
						
						// terminoRound is cleared here and set only by Derrota.
						terminoRound = false;
						entrada = false;
						if (vs_IA == true)
						{
							jugador2.GetComponent<Control_Player>().comboControl.recibeInputsIA = true;
							jugador2.GetComponent<Control_Player>().comboControl.gameObject.GetComponent<Player_IA>().activo = true;
						}
					}
						
					if (terminoRound) {
							//transicion interna
							estadoPelea = estadosPelea._04_finRound;
						}
					//Transiciones a estados posteriores
					if (estadoPelea != estadosPelea._03_pelea){
						// Leaving the fight disables HUD, mobile controls, inputs and the AI until
						// the next fight state.
						Debug.LogWarning("Sale pelea");
						referiHUD.SetActive(false);

						referiController.GetComponent<Control_Referi>().SwitchControlesMovil(false);

						RecibirInputs(false,1);
						RecibirInputs(false,2);

						PermitirControl(false,1);
						PermitirControl(false,2);

						entrada = true;
						round = 0;
						if (vs_IA == true){
							jugador2.GetComponent<Control_Player>().comboControl.recibeInputsIA = false;
							jugador2.GetComponent<Control_Player>().comboControl.gameObject.GetComponent<Player_IA>().activo = false;
						}
					}
				break;
				case estadosPelea._04_finRound:
					if (entrada){
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 04 - Fin Round </color> \n");
						Debug.Log("Player " + ID_UltimoJugadorGanador + " Wins!");
						
						// The win sequence lasts duracionVictoria seconds, 4 by default.
						tiempoVictoria = Time.time + duracionVictoria;
						
						//Ganador
						if (ID_UltimoJugadorGanador == 1){
							// Two round wins end the match; with one win each, the next round
							// returns to the countdown.
							victorias_P1 ++;
							
							if (victorias_P1 == 2){
							jugador1.GetComponent<Control_Player>().SetGanador();
							}

							referiController.GetComponent<Control_Referi>().EnfocarJugador(1);

							jugador2.GetComponent<Control_Player>().SetDerrota();

							
						} else{
							victorias_P2 ++;
							
							if (victorias_P2 == 2){
							jugador2.GetComponent<Control_Player>().SetGanador();
							}

							referiController.GetComponent<Control_Referi>().EnfocarJugador(2);
								
							jugador1.GetComponent<Control_Player>().SetDerrota();
							
						}
						
						Debug.Log("Fin de Round en " + Time.time);
						
						entrada = false;
						
					}
					
						//Espera a que termine la secuencia de victoria/derrota
					if (Time.time > tiempoVictoria){
						Debug.Log("Termina la espera hasta " + tiempoVictoria);
						
						//Realizar tareas al final de este estado
						if (victorias_P1 == 2 || victorias_P2 == 2){
							estadoPelea = estadosPelea._05_finPelea;
						}
						else{
						estadoPelea = estadosPelea._02_conteo;	
						}
					}
					//Transiciones a estados posteriores
					if (estadoPelea != estadosPelea._04_finRound){
						entrada = true;
					}
				break;
				case estadosPelea._05_finPelea:
					if (entrada){
						// This state has no exit; it stays here after reporting the result.
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 05 - Fin Pelea </color> \n");
						
						//Realizar tareas necesarias al inicio de este estado
						mainAppController.GetComponent<MainApp>().ResultadoRound(ID_UltimoJugadorGanador);
						
						entrada = false;
						
						mainAppController.GetComponent<MainApp>().SetCaidas(victorias_P2);
					}					
					//Transiciones a estados posteriores
					if (estadoPelea != estadosPelea._05_finPelea){
						entrada = true;
					}
				break;
				case estadosPelea._06_pausa:
					if (entrada){
						Debug.Log("<color=\"#FF9966\"> [ JuegoPrincipalController ] 06 - Pausa </color> \n");

						entrada = false;
					}						
					//Transiciones a estados posteriores
					if (estadoPelea != estadosPelea._06_pausa){
						entrada = true;
					}
				break;
		}
	}

	/// <summary>
	/// Any ID other than 1 or 2 keeps the previous winner but still ends the round.
	/// </summary>
	public void Derrota(int ID_JugadorDerrotado){
		//Si el jugador 1 pierde, el 2 gana y viceversa
		switch (ID_JugadorDerrotado){
		case 1:
			ID_UltimoJugadorGanador = 2;
			break;
		case 2:
			ID_UltimoJugadorGanador = 1;
			break;
		}
		
		Debug.Log("Gana Jugador: " + ID_UltimoJugadorGanador);
		
		terminoRound = true;
	}
	
	private void ResetearPeleadores(){
		referiController.GetComponent<Control_Referi>().ReiniciarMarcadores();
		
		//Posicion posterior a la animacion de inicio
		jugador1.transform.position = spawnPoint_P1.position;
		jugador1.transform.rotation = spawnPoint_P1.rotation;
		
		jugador2.transform.position = spawnPoint_P2.position;
		jugador2.transform.rotation = spawnPoint_P2.rotation;
	}
	
	public void IniciaJuego(){
		juegoActivo = true;
		estadoPelea = estadosPelea._00_Inicializa;
	}
	
	//Anulado en el online desde Control_Player y QueueCombos
	private void BloquearInputs(bool bloquear, int player){
		//Bloquea todos los controles
			
		if (player == 1){
			jugador1.GetComponent<Control_Player>().recibeInputs = !bloquear;
		}
		if (player == 2){
			jugador2.GetComponent<Control_Player>().recibeInputs = !bloquear;
		}
	}
	
	private void RecibirInputs(bool recibeInputs, int player){
		if (player == 1){
			jugador1.GetComponent<Control_Player>().comboControl.recibeInputsIA = recibeInputs;
		}
		if (player == 2){
			jugador2.GetComponent<Control_Player>().comboControl.recibeInputsIA = recibeInputs;
		}
	}
	
	private void PermitirControl(bool aceptaControles, int player){
		// Human input is only toggled for fighters whose combo system is not AI.
		if (player == 1 && jugador1.GetComponent<Control_Player>().comboControl.IA == false){
			jugador1.GetComponent<Control_Player>().comboControl.recibeInputsHumanos = aceptaControles;
		}
		if (player == 2 && jugador2.GetComponent<Control_Player>().comboControl.IA == false){
			jugador2.GetComponent<Control_Player>().comboControl.recibeInputsHumanos = aceptaControles;
		}
	}

	
	public void setPausa(bool onOff){
		enPausa = onOff;
		mainAppController.GetComponent<MainApp>().SetMenuComboSystem(onOff);
	}
	
	public void RegresarAlMenuPrincipal(){
		//Salir de este nivel para regresar al menu principal
		mainAppController.GetComponent<MainApp>().SalirMenuPrincipal();
	}
	
	/// <summary>
	/// Called by the referee when the countdown ends, letting the countdown state move to the
	/// fight.
	/// </summary>
	public void TerminaContador(){
		Debug.Log("Recibe notificacion del referi para Iniciar Pelea");
		terminoConteo = true;
	}
	
	public void obtenernivel(float nivel_enemigo){
		enemLevel = nivel_enemigo;
	}
	
	//Estados posibles, cada vez que se cambie este controlador se actualiza
	public enum estadosPelea{
		_00_Inicializa,			//Estado por defecto para acomodar todos los componentes de la escena
		_01_presentacion,		//Informacion acerca del combate actual
		_02_conteo,				//Los peleadores esta en posicion, el referi indica el inicio
		_03_pelea,				//Estado normal donde los controles estan activos
		_04_finRound,			//Los peleadores preparan la salida, el referi indica fin de ronda
		_05_finPelea,			//Los peleadores hacen alguna coreografia de final, el referi indica fin de partido
		_06_pausa,				//Sobreescribe con un menu de pausa
	}
}
