/*
 * Runs the game's whole flow as one persistent state machine: Start and every Update call
 * MaquinaEstados, which switches on estadoActual through menus, story, survival, local and
 * networked fights, results and credits. Each state follows the same pattern: an entry block
 * guarded by entrada runs once, a body polls flags and loader status every frame, and an exit
 * block records estadoAnterior and re-arms entrada when estadoActual has changed. Other components
 * move the machine by calling the public setters (menu buttons, character choice, comic end, round
 * result), which only set fields that the current state polls. Scene pieces arrive through loaders
 * whose progress is tracked in loadersStatus. Fighters, camera, arena and controls for a fight are
 * built when the fight-setup state exits.
 */
using UnityEngine; 
using System.Collections.Generic;

/// <summary>
/// Stays alive across scene loads once the first state calls DontDestroyOnLoad; loaded scene roots
/// are parented under it so they persist too.
/// </summary>
public class MainApp : MonoBehaviour {
    
    /// <summary>
    /// Counts survival wins since the last main-menu entry; only raised in mode 2 and reset on
    /// every main-menu entry.
    /// </summary>
    private int victoriasSurvival = 0;

    public enum EstadosPosibles{ _01_Inicio,
							 	 _02_Configuracion,
								 _03_SeleccionIdioma,
								 _04_MenuPrincipal,
							  	 _05_Creditos,
							     _06_Final,
							     _07_MenuPersonalizacion,
							     _08_MenuTienda,
							     _09_Historia,
							     _10_ConfiguracionPelea,
							     _11_SeleccionJugador,
								 _12_Comic,
								 _13_Intro,
							     _14_Pelea,
							     _15_FinPelea,
							     _16_Victoria,
							     _17_Derrota,
								 _18_NumVictorias,
								 _19_conexion,
								 _20_desconexion};
	
	/// <summary>
	/// Changing this field is the only way to change state; the new case runs on the next
	/// MaquinaEstados call.
	/// </summary>
	public EstadosPosibles estadoActual; 
	/// <summary>
	/// Entry blocks read this to decide setup, such as hiding the main menu only when coming from
	/// it, or destroying the fight scene only when coming from the fight.
	/// </summary>
	public EstadosPosibles estadoAnterior;

	/// <summary>
	/// Stays false until the first fight-setup entry, so the first fight requests no interstitial
	/// and every later one does.
	/// </summary>
	private bool banderaadds = false;
	
	/// <summary>
	/// Falls carried between survival fights through GetCaidas and SetCaidas.
	/// </summary>
	private int caidasP1Survival = 0;

    /// <summary>
    /// ComboSystem on this same object, used for menu input; toggled by SetMenuComboSystem as
    /// states that need it enter and leave.
    /// </summary>
    private ComboSystem menuComboSystem;
    private int menuComboSys_IndiceSeleccionado;     

	/// <summary>
	/// True means the current state's entry block has not run yet; every exit block sets it back to
	/// true for the next state.
	/// </summary>
	private bool entrada = true;

    /// <summary>
    /// Captured from Network.isClient when the fight state enters, and read after the fight to
    /// orient the disconnect screen's result.
    /// </summary>
    private bool cliente = false;  //determina si cliente o servidor

    #region Variables de los Loaders
	
	/// <summary>
	/// Indexed by fixed slots: 0 banners, 1 main menu, 2 credits, 3 player select, 4 comic, 5 main
	/// game, 6 final comic, 7 victories, 8 connection, 9 disconnection.
	/// </summary>
	public GameObject[] loaderControl;
	public MusicManager audioManager;
	/// <summary>
	/// One status per loader: 1 loading, 2 loaded and waiting, 3 adopted by this class (found by
	/// tag and reparented). Sized to loaderControl in the first state's entry.
	/// </summary>
	private int[] loadersStatus;
	
	#endregion
    
    #region Variables para Inicio
   

	#endregion
    
    #region Variables de Menu Idioma
	/// <summary>
	/// Zero means no language chosen yet and sends the main menu to language selection; 1 picks the
	/// Spanish announcer clips, any other value the other set.
	/// </summary>
	public int idiomaSeleccionado;	
	#endregion
    
    #region Variables de Menu Principal	
	    private bool Bandera_persona;
	    private bool Bandera_escenario;
	    /// <summary>
	    /// Set by SalirMenuPrincipal and polled only by the fight state; cleared on every main-menu
	    /// entry.
	    /// </summary>
	    private bool Salir_A_MenuPrincipal;
		public GameObject scene_MenuPrincipal;
		public GameObject scene_Banner_MenuPrincipal;
	    private bool btn_Creditos;
	    
	    private bool btn_MenuPersonalizacion;
	    private bool btn_MenuTienda;
	    
	    private bool btn_Historia;
		private bool btn_Supervivencia;
	    private bool btn_JuegoVS_Local;
	    private bool btn_JuegoVS_Online;
	#endregion
	/// <summary>
	/// Like the other btn_ flags, set by a SetBtnSelection_ method and polled by the main-menu
	/// state, which clears them all when it leaves.
	/// </summary>
	private bool btn_NumVictorias;
    
    #region Variables Creditos
	    public GameObject scene_Creditos;
	    private bool mostrandoCreditos;
	#endregion
    
    #region Variables del Final
    private bool terminoComicFinal;
	public GameObject scene_ComicFinal;
	#endregion
    
    #region Variables Comic
    #endregion
    
    #region Variables de Modo de juego
	private int modoJuego; //0 = nada, 1 = Historia, 2 = Supervivencia, 3 = VS Humanos
	#endregion
    
    #region Variables de Historia
	/// <summary>
	/// False until player selection is left; while false the story state sends control back to
	/// player selection.
	/// </summary>
	private bool nuevaHistoria;
	#endregion
  
	
    #region Variables de Configuracion Pelea

	public AudioClip[] audiosPresentacionPelea_ES;
	public AudioClip[] audiosPresentacionPelea_IN;

	/// <summary>
	/// Passed to the fight camera as the number of turns it makes during the intro.
	/// </summary>
	public float numeroVueltasIntroPelea = 1;

	public GameObject escenariosPrefab;
	public GameObject arenasController;
	public GameObject scene_Banner_Pelea;
	
	public GameObject siguientePeleador;
	/// <summary>
	/// Announcer clip chosen at fight-setup entry; its length also sets the camera intro duration.
	/// </summary>
	private AudioClip siguienteAudio;
	
	
	#endregion
    
    #region Variables de Seleccion de Jugador
	public GameObject scene_SeleccionJugador;
	public GameObject rosterDeJugadores;
	/// <summary>
	/// Set by ElegirJugadorParaHistoria; player selection waits for it before moving on.
	/// </summary>
	private bool Historia_haySeleccion;
	/// <summary>
	/// Roster index of the human's fighter; OrdenaAleatorio leaves it out of the opponent order.
	/// </summary>
	private int Historia_IndiceSeleccionado;
	private int Historia_IndiceSeleccionado2;
	/// <summary>
	/// Position within rosterParaJugar of the next opponent; raised by one on each win.
	/// </summary>
	private int Historia_IndiceProgreso;
	public GameObject Historia_PersonajeSeleccionado;
	public GameObject Historia_PersonajeSeleccionado2;
	public GameObject[] rosterCompleto;
	/// <summary>
	/// Opponent order as roster indices, one entry per roster fighter except the player's own.
	/// </summary>
	private int[] rosterParaJugar;
	private int totalJugadores;
    #endregion

    #region Variables de Comic
    
    public GameObject scene_Comic;
    private bool terminoComic;
    #endregion
    
    #region Variables de Intro
    
    
    #endregion
    
    #region Variables de Pelea
		/// <summary>
		/// Survival health carried between fights; reset to 100 on main-menu entry and only read or
		/// written through GetVida and SetVida in mode 2.
		/// </summary>
		private float vidaP1Survival = 100;
        
        //Controles con HUD
        public GameObject controlesMovilPrefab;
        public GameObject controlesMovilPrefab2;

		public GameObject gui_hud_controlVida;
		
		public GameObject comboSystemPrefab;
		public GameObject comboSystemPlayer1;
		public GameObject comboSystemPlayer2;
		
		public GameObject scene_JuegoPrincipal;
		public GameObject cameraPeleaPrefab;
		public GameObject cameraPeleaController;
		public GameObject control_Player1;
		public GameObject control_Player2;

        public GameObject control_HUD_ControlesMovil;
        public GameObject control_HUD_ControlesMovil2;

		/// <summary>
		/// AI level passed to the main game on fight setup; grows by incremento_enemigo per win,
		/// for example 0, then 0.6, then 1.2 after two wins, and resets to 0 on main-menu entry.
		/// </summary>
		private float nivel_enemigo = 0;
		private float incremento_enemigo = .6f;

	#endregion

	//Variables de Referí
	public WindowsScript windowsScript;

	#region Variables de Resultado de Pelea
		/// <summary>
		/// Toggles between 0 and 1 on each win.
		/// </summary>
		private int contadorReview = 0;
		/// <summary>
		/// Set by ResultadoRound; true only when fighter ID 1 won.
		/// </summary>
		private bool ganoJugador;
	#endregion
	
	#region Variables Numero de Victorias para Supervivencia
	    public GameObject scene_NumVictorias;
	    private bool mostrandoVictorias;
	#endregion

	
	#region Variables de conexion
	public GameObject scene_Conexion;
	#endregion

	#region Variables de Desconexion
	public GameObject scene_Desconexion;
	#endregion

	#region Variables de Supervivencia
	/// <summary>
	/// -1 means no arena chosen; the connection state waits until this is above -1 before starting
	/// a networked fight.
	/// </summary>
	private int indiceEscenario=-1;
	#endregion
    
    //Recepcion de ID's de Red en el server 
    NetworkViewID Uno;
    NetworkViewID Dos;
    NetworkViewID Tres;

    public int GetModoJuego()
    {
        return modoJuego;
    }
    
    /// <summary>
    /// Runs the machine once immediately so the first state's entry, which allocates loadersStatus
    /// and starts loading, happens in the Start frame rather than on the first Update.
    /// </summary>
    void Start () {
        entrada = true;
        estadoActual = EstadosPosibles._01_Inicio;

        menuComboSystem = this.gameObject.GetComponent<ComboSystem>();
        SetMenuComboSystem(false);

		MaquinaEstados();
	}
    
    // Update is called once per frame
    void Update () {
		MaquinaEstados();
	}
    
    /// <summary>
    /// Marks a loader as loading and tells every receiver under it to start. loadersStatus exists
    /// only after the first state's entry, so both this and FinishLoad need that to have run.
    /// </summary>
    public void StartLoad(int index)
	{
		loadersStatus[index] = 1;
		loaderControl[index].BroadcastMessage("StartLoading",SendMessageOptions.DontRequireReceiver);
	}

    /// <summary>
    /// Status 2 is what the state machine polls for; the owning state then finds the loaded object
    /// by tag and sets the status to 3.
    /// </summary>
    public void FinishLoad(int index)
	{
		loadersStatus[index] = 2;
		loaderControl[index].SendMessage("Release",SendMessageOptions.DontRequireReceiver);
	}
	
	public void setIdioma(int p_Seleccion)
	{
		idiomaSeleccionado = p_Seleccion;		
	}
	public int getIdioma()
	{
		return idiomaSeleccionado;
	}

    public void setCombSys_IndiceMenu(int p_indice)
    {
        menuComboSys_IndiceSeleccionado = p_indice;
    }

    /// <summary>
    /// Steps the menu index with wrap-around: with min 0 and max 3, increasing from 3 gives 0 and
    /// decreasing from 0 gives 3.
    /// </summary>
    public void setCombSys_IndiceMenu(bool p_IncrementarReducir, int min, int max)
    {
        if (p_IncrementarReducir)
        {
            if (menuComboSys_IndiceSeleccionado + 1 > max)
            {
                menuComboSys_IndiceSeleccionado = min;
            }
            else
            {
                menuComboSys_IndiceSeleccionado++;
            }
        }
        else
        {
            if (menuComboSys_IndiceSeleccionado - 1 < min)
            {
                menuComboSys_IndiceSeleccionado = max;
            }
            else
            {
                menuComboSys_IndiceSeleccionado--;
            }
        }

    }
    
    public int getCombSys_IndiceMenu()
    {
        return menuComboSys_IndiceSeleccionado;
    }

	/// <summary>
	/// Called once per frame. Each case returns after one pass, so a transition made here takes
	/// effect on the next call; chains such as configuration to main menu cost one frame per hop.
	/// </summary>
	public void MaquinaEstados()
	{
		switch (estadoActual) 
		{
			case EstadosPosibles._01_Inicio: // X inicio
                if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 01 - Inicio </color> \n");
					entrada = false;
					
                    // Copies the roster array once; totalJugadores fixes how many opponents each
                    // story has.
                    rosterCompleto = rosterDeJugadores.GetComponent<RosterJugadores>().roster;
                    totalJugadores = rosterCompleto.Length;

			        //Avisar que inicie la carga
			        loaderControl[1].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
			        // The broadcast to loader 1 is sent before this array exists, so status 1 for
			        // that slot is written right after allocation.
			        loadersStatus = new int[loaderControl.Length];
			        loadersStatus[1]  = 1;

                    // Keeps this object and everything later parented to it alive when scenes
                    // change.
                    DontDestroyOnLoad(this.gameObject);
                }
				
				// Waits for loader 1 to finish, then marks it adopted so this branch fires only
				// once.
				if (loadersStatus[1] == 2)				
				{
					estadoActual = EstadosPosibles._02_Configuracion;
					loadersStatus[1] = 3;
				}
				
				if (estadoActual != EstadosPosibles._01_Inicio) 
				{
					estadoAnterior = EstadosPosibles._01_Inicio;
					// The main menu object comes from loader 1's content; it is taken by tag, kept
					// under this object and hidden until the main-menu state shows it.
					scene_MenuPrincipal = GameObject.FindGameObjectWithTag("MenuPrincipal");
					scene_MenuPrincipal.transform.parent = this.transform;
					scene_MenuPrincipal.SetActive(false);
	
					entrada = true;
				}
			break;			
			
			case EstadosPosibles._02_Configuracion: // 1 config
				if (entrada) 
				{
                    audioManager.PlayMenu();
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 02 - Configuracion </color> \n");
                    SetMenuComboSystem(true);
					entrada = false;
				}
				// Passes through in a single frame; the configuration state always leads straight
				// to the main menu.
				estadoActual = EstadosPosibles._04_MenuPrincipal;
				if (estadoActual != EstadosPosibles._02_Configuracion) 
				{
					SetMenuComboSystem(false);
					estadoAnterior = EstadosPosibles._02_Configuracion;
					entrada = true;
				}
			break;
			
			case EstadosPosibles._03_SeleccionIdioma: // 2 idioma
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 03 - Seleccion Idioma </color> \n");
					entrada = false;

                    menuComboSys_IndiceSeleccionado = 0;
                    SetMenuComboSystem(true);
                    scene_MenuPrincipal.GetComponent<MainMenuController>().EnableMenuIdioma();						
				}

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }

				// Leaves once setIdioma stores a non-zero language.
				if(idiomaSeleccionado != 0)
				{
					estadoActual = EstadosPosibles._04_MenuPrincipal;
				}
				
				
				if (estadoActual != EstadosPosibles._03_SeleccionIdioma) 
				{
					SetMenuComboSystem(false);
					estadoAnterior = EstadosPosibles._03_SeleccionIdioma;
					entrada = true;
				}
			break;
			
			case EstadosPosibles._04_MenuPrincipal: // 3 Menu principal
				if (entrada) 
				{
                    audioManager.PlayMenu();
					
                    // Everything the previous game run accumulated is reset here, so every mode
                    // starts from level 0, zero wins, full survival health and no chosen fighters
                    // or arena.
                    nivel_enemigo = 0;
                    victoriasSurvival = 0;
					
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 04 - Menu Principal </color> \n");

					// Coming back from a fight by Escape or SalirMenuPrincipal leaves the main
					// game scene alive, so it is destroyed here.
					if(estadoAnterior == EstadosPosibles._14_Pelea)
					{
						Destroy(scene_JuegoPrincipal);
					}

					Historia_PersonajeSeleccionado = null;
                    Historia_PersonajeSeleccionado2 = null;

					indiceEscenario=-1;			
					Salir_A_MenuPrincipal = false;
					scene_MenuPrincipal.SetActive(true);					
                    modoJuego = 0;
                    nuevaHistoria = false;

                    vidaP1Survival = 100;
                    caidasP1Survival = 0;
					
					// Without a language the menu redirects at once; the language state returns
					// here afterwards and this entry runs again.
					if(idiomaSeleccionado == 0)
					{
						estadoActual = EstadosPosibles._03_SeleccionIdioma;
					}
					else
					{
						scene_MenuPrincipal.GetComponent<MainMenuController>().EnableMenuModosJuego();
						
						// A new banner load is started only when no banner is held; the banner is
						// destroyed whenever this state exits, so each visit normally loads one.
						if(scene_Banner_MenuPrincipal == null)
						{
							//Avisar que inicie la carga
							loaderControl[0].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
							loadersStatus[0]  = 1;
						}
                        
					}

                    SetMenuComboSystem(true);
					entrada = false;

				}
				
				
				if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }
				
				if (loadersStatus[0] == 2)				
				{		
					// Loading can leave more than one object tagged Banners; the first is kept
					// under this object and the rest destroyed.
					GameObject[] listaCreditos = GameObject.FindGameObjectsWithTag("Banners");
					
					if(listaCreditos.Length > 0)
					{
						scene_Banner_MenuPrincipal = listaCreditos[0];
						scene_Banner_MenuPrincipal.transform.parent = this.transform;
						
						if(listaCreditos.Length > 1)
						{
							for(int i = 1; i < listaCreditos.Length; i++)
							{
								Destroy (listaCreditos[i]);
							} 
						}
						
						loadersStatus[0] = 3;
					}
				}
				
				// Later checks win if several flags were set, but the SetBtnSelection_ methods
				// leave only one true. Story, survival and local versus all go through the story
				// state and differ only in modoJuego.
				if(btn_Creditos)
				{
					estadoActual = EstadosPosibles._05_Creditos;
				}
				if(btn_NumVictorias)
				{
					estadoActual = EstadosPosibles._18_NumVictorias;
				}
				if(btn_MenuPersonalizacion)
				{
					estadoActual = EstadosPosibles._07_MenuPersonalizacion;
				}
				if(btn_MenuTienda)
				{
					estadoActual = EstadosPosibles._08_MenuTienda;
				}
				
				if(btn_Historia)
				{
					estadoActual = EstadosPosibles._09_Historia;
					modoJuego = 1;
				}
				
				if(btn_Supervivencia)
				{
					estadoActual = EstadosPosibles._09_Historia;
					modoJuego = 2;
				}
				
				if(btn_JuegoVS_Local)
				{
					estadoActual = EstadosPosibles._09_Historia;
					modoJuego = 3;
				}

				// Clearing every flag here keeps a stale button press from firing again the next
				// time the menu is entered.
				if (estadoActual != EstadosPosibles._04_MenuPrincipal) 
				{
					Destroy(scene_Banner_MenuPrincipal);
					estadoAnterior = EstadosPosibles._04_MenuPrincipal;
 					
					btn_Creditos= false;
					btn_MenuPersonalizacion = false;
					btn_MenuTienda = false;
					btn_Historia= false;
					
					btn_Supervivencia = false;
					btn_JuegoVS_Local= false;
					btn_JuegoVS_Online= false;
					btn_NumVictorias = false;

					SetMenuComboSystem(false);
					entrada = true;
				}
			break;
			
			case EstadosPosibles._05_Creditos: // 4 Creditos
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 05 - Creditos </color> \n");
					// Credits can come from the menu, the final comic, the victories screen or the
					// disconnect screen; only the menu needs hiding.
					if(estadoAnterior == EstadosPosibles._04_MenuPrincipal)
					{
						scene_MenuPrincipal.SetActive(false);
					}
					
					loaderControl[2].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
					loadersStatus[2]  = 1;
					entrada = false;
				}
				
				// Escape is taken once the credits are adopted, so none is left loading behind the menu.
				if (Input.GetKeyDown(KeyCode.Escape) && loadersStatus[2] == 3)
                {
                    estadoActual = EstadosPosibles._04_MenuPrincipal;
                }
				
				// Until the credits are adopted nothing else happens; once adopted, this state
				// waits for SetStop_Creditos or Escape.
				if ( loadersStatus[2] != 3) 
				{
					if (loadersStatus[2] == 2)				
					{
						scene_Creditos = GameObject.FindGameObjectWithTag("Creditos");
						scene_Creditos.transform.parent = this.transform;
						if(scene_Creditos != null)
						{
							scene_Creditos.SetActive(true);
							mostrandoCreditos = true;
							loadersStatus[2] = 3;
						}
						
						
					}
				}
				else
				{
                    // The credits stay until SetStop_Creditos is called; Escape leaves earlier once
                    // they are shown.
                    if (!mostrandoCreditos)
                    {
                        estadoActual = EstadosPosibles._04_MenuPrincipal;
                    }
				}
				
				if (estadoActual != EstadosPosibles._05_Creditos) 
				{
					Destroy (scene_Creditos);
					scene_Creditos.SetActive(false);
					estadoAnterior = EstadosPosibles._05_Creditos;
					entrada = true;
				}
			break;
			
			case EstadosPosibles._06_Final: // 5 final
				if (entrada) 
				{
				 	audioManager.StopAudio();
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 06 - Final </color> \n");
	
	                terminoComicFinal = false;
					entrada = false;
					
					// A final comic still held is shown again; otherwise loader 6 loads it.
					if(scene_ComicFinal != null)
					{
						loadersStatus[6] = 3;
						scene_ComicFinal.SetActive(true);
					}
					else
					{
						loaderControl[6].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
						loadersStatus[6]  = 1;
					}
				}
				
				if ( loadersStatus[6] != 3) 
				{
					if (loadersStatus[6] == 2)				
					{
						scene_ComicFinal = GameObject.FindGameObjectWithTag("ComicFinal");
						scene_ComicFinal.transform.parent = this.transform;
						if(scene_ComicFinal != null)
						{
							scene_ComicFinal.SetActive(true);
						}
						loadersStatus[6] = 3;
					}
				}
				else
				{
                    // TerminoComic(false) sets this flag, and the final comic then leads to the
                    // credits.
                    if (terminoComicFinal)
                    {
                        estadoActual = EstadosPosibles._05_Creditos;
                    }
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._06_Final)
				{
					estadoAnterior = EstadosPosibles._06_Final;
					Destroy (scene_ComicFinal);
					entrada = true;
				}
			break;
			
			case EstadosPosibles._07_MenuPersonalizacion: // 6
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 07 - Menu Personalizacion </color> \n");

					entrada = false;
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._07_MenuPersonalizacion) 
				{
					estadoAnterior = EstadosPosibles._07_MenuPersonalizacion;
					entrada = true;
				}
			break;
	
			case EstadosPosibles._08_MenuTienda: // 7 Menu Tienda
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 08 - Menu Tienda </color> \n");
					
					entrada = false;
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._08_MenuTienda) 
				{
					estadoAnterior = EstadosPosibles._08_MenuTienda;
					entrada = true;
				}
			break;
	
			case EstadosPosibles._09_Historia:
				if (entrada)
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 09 - Historia </color> \n");
					
					if(estadoAnterior == EstadosPosibles._04_MenuPrincipal)
					{			
						scene_MenuPrincipal.SetActive(false);
						Historia_haySeleccion = false;
                        Historia_IndiceSeleccionado = 0;
						Historia_IndiceProgreso = 0;
						Historia_PersonajeSeleccionado = null;		
                        terminoComic = false;
					}

					entrada = false;
				}
				
				//----Aqui la clave para cambiar de personaje
                if (!nuevaHistoria)
                {
                    // Without a chosen fighter the story cannot start, so control goes to player
                    // selection, which sets nuevaHistoria on leaving.
                    estadoActual = EstadosPosibles._11_SeleccionJugador;
                }
                else
                {
                    // The intro comic is shown only before the first fight, when progress is still
                    // 0.
                    if (!terminoComic)
                    {
                        if (Historia_IndiceProgreso == 0)
                        {
                            estadoActual = EstadosPosibles._12_Comic;
                        }
                    }
                    else
                    {
                        // With 8 roster fighters there are 7 opponents, so progress 0 to 6 leads
                        // to a fight; after the seventh win progress is 7, survival restarts the
                        // order at 0 and story goes to the final comic.
                        if (Historia_IndiceProgreso < totalJugadores - 1)
                        {
                            estadoActual = EstadosPosibles._10_ConfiguracionPelea;
                        }
                        else
                        {
                            if (modoJuego == 2)
                            {
                                Historia_IndiceProgreso = 0;
                                estadoActual = EstadosPosibles._10_ConfiguracionPelea;
                            }
                            else
                            {
                                estadoActual = EstadosPosibles._06_Final;
                            }

                        }

                    }
                }
				
				if (estadoActual != EstadosPosibles._09_Historia)
				{
					estadoAnterior = EstadosPosibles._09_Historia;
					entrada = true;

				}
			break;
			
			case EstadosPosibles._10_ConfiguracionPelea:
				if (entrada)
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 10 - Configuracion Pelea </color> \n");


					// Skipped on the first fight setup; banderaadds stays true afterwards, so
					// every later setup requests an interstitial.
					if(banderaadds)
					{
						AdMobAndroid.requestInterstital("ca-app-pub-0000000000000000/0000000000");	
					}
					banderaadds = true;
						
						
					// Any banner left from the previous fight is destroyed first and the reference
					// dropped, so a new banner load starts on every entry.
					if(scene_Banner_Pelea != null)
					{
						Destroy(scene_Banner_Pelea);
						scene_Banner_Pelea = null;
					}
					
					//Avisar que inicie la carga
					loaderControl[0].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
					// Loader 0 brings the fight banner and loader 5 the main game scene; both must
					// be adopted before the fight starts.
					loadersStatus[0]  = 1;
							
					// Story picks an announcer clip by progress: the last opponent gets clip 6,
					// opponents 0 to 5 get the clip with their own number, and later ones share
					// clip 7. With 7 opponents, progress 6 is the last and uses clip 6. Survival
					// and versus always use clip 7.
					if(modoJuego == 1)
					{
						siguientePeleador = rosterCompleto[rosterParaJugar[Historia_IndiceProgreso]];
						
						int indiceAudio = 0;
						if(Historia_IndiceProgreso != rosterParaJugar.Length -1 )
						{
							
							if(Historia_IndiceProgreso > 5)
							{
								indiceAudio = 7;
							}
							else
							{
								indiceAudio = Historia_IndiceProgreso;
							}
						}
						else
						{
							indiceAudio = 6;
						}
						
						if(idiomaSeleccionado == 1)
						{
							siguienteAudio = audiosPresentacionPelea_ES[indiceAudio];
						}
						else
						{
							siguienteAudio = audiosPresentacionPelea_IN[indiceAudio];
						}
                        
					}
					else if(modoJuego == 2)
					{
						int randomJugador;
		
						do
						{
							randomJugador = Random.Range(0,rosterCompleto.Length);
						}while(randomJugador == Historia_IndiceSeleccionado);

						// The opponent comes from the shuffled order in every mode; in versus it
						// only drives the announcer clip and fight music, since player 2 is built
						// from the second chosen fighter.
						siguientePeleador = rosterCompleto[rosterParaJugar[Historia_IndiceProgreso]];

						if(idiomaSeleccionado == 1)
						{
							siguienteAudio = audiosPresentacionPelea_ES[7];
						}
						else
						{
							siguienteAudio = audiosPresentacionPelea_IN[7];
						}
						
					}
					else if(modoJuego == 3)
					{
						
						int randomJugador;
		
						do
						{
							randomJugador = Random.Range(0,rosterCompleto.Length);
						}while(randomJugador == Historia_IndiceSeleccionado);

						siguientePeleador = rosterCompleto[rosterParaJugar[Historia_IndiceProgreso]];

						if(idiomaSeleccionado == 1)
						{
							siguienteAudio = audiosPresentacionPelea_ES[7];
						}
						else
						{
							siguienteAudio = audiosPresentacionPelea_IN[7];
						}
                        
					}


					// A defeat in story mode returns here without destroying the previous main
					// game, so it is destroyed before a new one loads.
					if(scene_JuegoPrincipal!=null)
					{
						Destroy(scene_JuegoPrincipal);
					}
						loaderControl[5].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
						loadersStatus[5]  = 1;
					entrada = false;
				}
				
				// Same banner adoption as in the main menu: the first tagged object is kept and
				// extra copies destroyed.
				if (loadersStatus[0] == 2)				
				{
					GameObject[] listaBanners = GameObject.FindGameObjectsWithTag("Banners");
					
					if(listaBanners.Length > 0)
					{
						scene_Banner_Pelea = listaBanners[0];
						scene_Banner_Pelea.transform.parent = this.transform;
						
						if(listaBanners.Length > 1)
						{
							for(int i = 1; i < listaBanners.Length; i++)
							{
								Destroy (listaBanners[i]);
							} 
						}
						
						loadersStatus[0] = 3;
					}
				}
				
				//Fachadita
				
				if ( loadersStatus[5] != 3) 
				{
					// Once loader 5 finishes, the main game is found by tag, kept under this
					// object and given the shared view ID Tres so networked peers address the same
					// object.
					if (loadersStatus[5] == 2)				
					{
						scene_JuegoPrincipal = GameObject.FindGameObjectWithTag("JuegoPrincipal");
						scene_JuegoPrincipal.transform.parent = this.transform;
						scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().networkViewID = Tres;
						if(scene_JuegoPrincipal!=null)
						{							
							scene_JuegoPrincipal.SetActive(true);
							loadersStatus[5] = 3;
						}
						
						
					}
				}
				//Fin Fachadita
				else//else Checa loaders
				{
					// The fight starts only after both the main game and the banner are adopted.
					if(modoJuego == 3)
					{
						if(loadersStatus[0] == 3)
						{
							estadoActual = EstadosPosibles._14_Pelea;
						}
					}
					else
					{
						if(loadersStatus[0] == 3)
						{
							estadoActual = EstadosPosibles._14_Pelea;
							
						}
					}
				}
				
				// Building the fight happens once, on the frame this state is left, and needs the
				// main game scene to be adopted already. The arena is created first because both
				// players' spawn points, the camera centre and the main game spawn points all come
				// from it.
				if(estadoActual != EstadosPosibles._10_ConfiguracionPelea)
				{
					estadoAnterior = EstadosPosibles._10_ConfiguracionPelea;
                    scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().obtenernivel(nivel_enemigo);
					
					//Pasar el sonido del siguiente peleador al script de juego principal
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().comentarioPresentacion = siguienteAudio;
					
					
					//Cargar escenarios
					if (arenasController == null)
					{
						// The arena controller is created once and reused; in versus it
						// instantiates the arena that was agreed through indiceEscenario.
						arenasController = (GameObject)Instantiate(escenariosPrefab, new Vector3(0, 0, 0), Quaternion.identity);
					}

					if(modoJuego == 3)
					{
						arenasController.GetComponent<ControlArenas>().InstanciarEscenario(indiceEscenario);
					}
					else
					{
						arenasController.GetComponent<ControlArenas>().InstanciarEscenario();
					}
					arenasController.transform.parent = scene_JuegoPrincipal.transform;
					
					//Preparacion de camara
					cameraPeleaController = (GameObject)Instantiate(cameraPeleaPrefab, new Vector3(0, 0, 0), Quaternion.identity);
					// The camera, both combo-system wrappers and the HUD are parented to the main
					// game, so destroying that scene removes them all.
					cameraPeleaController.transform.parent = scene_JuegoPrincipal.transform;
					
					//Preparacion de Player1
					control_Player1 = (GameObject)Instantiate(Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>().PersonajeJugable,
					                                          arenasController.GetComponent<ControlArenas>().spawnCornerPointPlayer1.position,
                                                              arenasController.GetComponent<ControlArenas>().spawnCornerPointPlayer1.rotation);

                    //Encapsulado de Control
                    comboSystemPlayer1 = (GameObject)Instantiate(comboSystemPrefab, control_Player1.transform.position, Quaternion.identity);
                    comboSystemPlayer1.transform.parent = scene_JuegoPrincipal.transform;
                    // In versus the wrapper gets a network view with no observed component and no
                    // state sync, using the shared ID Uno; it carries RPCs only.
                    if (modoJuego == 3)
                    {
                        comboSystemPlayer1.AddComponent<NetworkView>();
	                    comboSystemPlayer1.networkView.observed = null;
	                    comboSystemPlayer1.networkView.stateSynchronization = NetworkStateSynchronization.Off;
	                    comboSystemPlayer1.networkView.viewID = Uno;
                        
                        comboSystemPlayer1.GetComponent<ComboSystem>().modoDeJuego = 3;
                    }
                    // Player 1's wrapper is marked human; player 2 gets the same component and is
                    // switched to AI or human below by mode.
                    comboSystemPlayer1.AddComponent<Control_Player_IA>();
					comboSystemPlayer1.GetComponent<Control_Player_IA>().humano = true;
                    control_Player1.transform.parent = comboSystemPlayer1.transform;
                    control_Player1.GetComponent<Control_Player>().comboControl = comboSystemPlayer1.GetComponent<ComboSystem>();
					control_Player1.GetComponent<Control_Player>().modoDeJuego = modoJuego;				
					
					cameraPeleaController.GetComponent<ControlCamaraPelea>().jugador1 = control_Player1;
					
					//Preparacion de Player2/IA
					if(modoJuego == 1 || modoJuego == 2)
					{
						// Story and survival spawn the next opponent from the shuffled roster;
						// versus spawns the second chosen fighter.
						control_Player2 = 
							(GameObject)Instantiate( siguientePeleador.GetComponent<PropiedadesPersonaje>().PersonajeJugable, 
						                        arenasController.GetComponent<ControlArenas>().spawnCornerPointPlayer2.position, 
                                                arenasController.GetComponent<ControlArenas>().spawnCornerPointPlayer2.rotation);
					}
					else if(modoJuego == 3)
					{
						control_Player2 = 
							(GameObject)Instantiate( Historia_PersonajeSeleccionado2.GetComponent<PropiedadesPersonaje>().PersonajeJugable, 
						                        arenasController.GetComponent<ControlArenas>().spawnCornerPointPlayer2.position, 
                                                arenasController.GetComponent<ControlArenas>().spawnCornerPointPlayer2.rotation);
					}
					entrada = true;

                    //Encapsulado de Control de jugador 2
                    comboSystemPlayer2 = (GameObject)Instantiate(comboSystemPrefab, control_Player2.transform.position, Quaternion.identity);
                    comboSystemPlayer2.transform.parent = scene_JuegoPrincipal.transform;

                    if(modoJuego == 3)
                    {
                        comboSystemPlayer2.AddComponent<NetworkView>();
	                    comboSystemPlayer2.networkView.observed = null;
	                    comboSystemPlayer2.networkView.stateSynchronization = NetworkStateSynchronization.Off;
	                    comboSystemPlayer2.networkView.viewID = Dos;
                        
                        comboSystemPlayer2.GetComponent<ComboSystem>().modoDeJuego = 3;
                    }
                    
                    // Player 2's wrapper is a network peer with view ID Dos in versus, mirroring
                    // player 1's setup.
                    comboSystemPlayer2.AddComponent<Control_Player_IA>();
                    if(modoJuego == 3)
                    {
					     comboSystemPlayer2.GetComponent<Control_Player_IA>().humano = true;
					     comboSystemPlayer2.GetComponent<Control_Player_IA>().Player2 = true;
					}

                    control_Player2.transform.parent = comboSystemPlayer2.transform;
                    control_Player2.GetComponent<Control_Player>().comboControl = comboSystemPlayer2.GetComponent<ComboSystem>();
					control_Player2.GetComponent<Control_Player>().modoDeJuego = modoJuego;			

					// On a versus client the camera's two players are swapped, so each peer sees
					// its own fighter as jugador1.
					if(modoJuego == 3 && Network.isClient)
					{
						cameraPeleaController.GetComponent<ControlCamaraPelea>().jugador2 = control_Player1;	
                        cameraPeleaController.GetComponent<ControlCamaraPelea>().jugador1 = control_Player2;
						
					}
					else
					{
						cameraPeleaController.GetComponent<ControlCamaraPelea>().jugador2 = control_Player2;
					}
					
					// The suffix lets player 2's combo system tell its inputs apart from player
					// 1's.
					comboSystemPlayer2.GetComponent<ComboSystem>().sufijo = "_2";

                    // Against the AI, player 2 takes AI inputs only and gets a Player_IA driver
                    // tied to its fighter; in versus it takes both human and AI inputs.
                    if (modoJuego == 1 || modoJuego == 2) 
					{
						Debug.Log("<color=\"#6666FF\"> VS IA </color> \n");
                        comboSystemPlayer2.GetComponent<ComboSystem>().IA = true;
                        comboSystemPlayer2.GetComponent<Control_Player_IA>().humano = false;

                        comboSystemPlayer2.GetComponent<ComboSystem>().recibeInputsIA = true;
                        comboSystemPlayer2.GetComponent<ComboSystem>().recibeInputsHumanos = false;

                        //Agregado para que player2 ia no se bloquee
                        comboSystemPlayer2.AddComponent<Player_IA>();
                        comboSystemPlayer2.GetComponent<Player_IA>().player_controller = control_Player2.GetComponent<Control_Player>();

                    } else if (modoJuego == 3) {
                    	Debug.Log("<color=\"#6666FF\"> VS Humano </color> \n");
                        comboSystemPlayer2.GetComponent<ComboSystem>().IA = false;
                        comboSystemPlayer2.GetComponent<ComboSystem>().recibeInputsIA = true;

                        comboSystemPlayer2.GetComponent<ComboSystem>().recibeInputsHumanos = true;
                    }
					
					// Each fighter gets the other as opponent and its side; both report to the
					// main game's referee.
					control_Player1.GetComponent<Control_Player>().contrincante = control_Player2;	
					control_Player1.GetComponent<Control_Player>().posicionJugador = Control_Player.player.Jugador1;
					
					control_Player2.GetComponent<Control_Player>().contrincante = control_Player1;	
					control_Player2.GetComponent<Control_Player>().posicionJugador = Control_Player.player.Jugador2;
					
					//Pasar el sonido de presentacion del peleador al script de ControlCamaraPelea
					cameraPeleaController.GetComponent<ControlCamaraPelea>().duracionIntro = siguienteAudio.length;
                    // The intro lasts as long as the announcer clip, so siguienteAudio must be set
                    // for every mode before this exit runs.
                    cameraPeleaController.GetComponent<ControlCamaraPelea>().numeroVueltasIntro = numeroVueltasIntroPelea;
					cameraPeleaController.GetComponent<ControlCamaraPelea>().centroEscenario = arenasController.GetComponent<ControlArenas>().centroArena;
					
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().spawnPoint_P1 = arenasController.GetComponent<ControlArenas>().spawnPointPlayer1;
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().spawnPoint_P2 = arenasController.GetComponent<ControlArenas>().spawnPointPlayer2;
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador1 = control_Player1;
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador2 = control_Player2;
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().JuegoPrincipal = scene_JuegoPrincipal;
				
					control_Player1.GetComponent<Control_Player>().controlReferi = scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController;
					control_Player2.GetComponent<Control_Player>().controlReferi = scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController;
					
                    //Control Movil
					if(modoJuego == 3)
					{
                        // In versus the server's HUD drives player 1's combo system and the
                        // client's HUD, from the second prefab, drives player 2's. The referee
                        // keeps whichever HUD and camera this peer built.
                        if(Network.isServer)
                        {
                            control_HUD_ControlesMovil = (GameObject)Instantiate(controlesMovilPrefab, Vector3.zero, Quaternion.identity);
                            control_HUD_ControlesMovil.transform.parent = scene_JuegoPrincipal.transform;
                            control_HUD_ControlesMovil.GetComponent<HUD_ControlesMovil>().messageListener = comboSystemPlayer1;
                            control_HUD_ControlesMovil.GetComponent<HUD_ControlesMovil>().SetListeners();
						
						    scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().controlesMovil = control_HUD_ControlesMovil;
						    scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().camara_Pelea = cameraPeleaController.GetComponent<ControlCamaraPelea>();
                        }

                        if(Network.isClient)
                        {
                            control_HUD_ControlesMovil = (GameObject)Instantiate(controlesMovilPrefab2, Vector3.zero, Quaternion.identity);
                            control_HUD_ControlesMovil.transform.parent = scene_JuegoPrincipal.transform;
                            control_HUD_ControlesMovil.GetComponent<HUD_ControlesMovil>().messageListener = comboSystemPlayer2;
                            control_HUD_ControlesMovil.GetComponent<HUD_ControlesMovil>().SetListeners();
						
						    scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().controlesMovil = control_HUD_ControlesMovil;
						    scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().camara_Pelea = cameraPeleaController.GetComponent<ControlCamaraPelea>();
                        }
					}
					else
					{
                        control_HUD_ControlesMovil = (GameObject)Instantiate(controlesMovilPrefab, Vector3.zero, Quaternion.identity);
                        control_HUD_ControlesMovil.transform.parent = scene_JuegoPrincipal.transform;
                        control_HUD_ControlesMovil.GetComponent<HUD_ControlesMovil>().messageListener = comboSystemPlayer1;
                        control_HUD_ControlesMovil.GetComponent<HUD_ControlesMovil>().SetListeners();
						
						scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().controlesMovil = control_HUD_ControlesMovil;
						scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiController.GetComponent<Control_Referi>().camara_Pelea = cameraPeleaController.GetComponent<ControlCamaraPelea>();                        
					}
					
					audioManager.StopAudio();
					// Fight music is picked from the opponent's fighter index minus one, so an
					// index of 1 plays the first track.
					audioManager.PlayFighterBG(siguientePeleador.GetComponent<PropiedadesPersonaje>().PersonajeJugable.GetComponent<Control_Player>().indicePeleador-1);
				}
				
			break;
			
			case EstadosPosibles._11_SeleccionJugador: 
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 11 - Seleccion Jugador </color> \n");
					
					if(estadoAnterior == EstadosPosibles._04_MenuPrincipal)
					{			
						scene_MenuPrincipal.SetActive(false);
					}
					
					// A selection screen still held is shown again at once; otherwise loader 3
					// loads it.
					if(scene_SeleccionJugador != null)
					{
						loadersStatus[3] = 3;
						scene_SeleccionJugador.SetActive(true);
					}
					else
					{
						loaderControl[3].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
						loadersStatus[3]  = 1;
					}

                    SetMenuComboSystem(true);
					entrada = false;
				}
				
				// Escape returns to the main menu; the exit block below still runs and builds the
				// opponent order, which the main menu's reset of nuevaHistoria makes harmless.
				if (Input.GetKeyDown(KeyCode.Escape))
                {
                    estadoActual = EstadosPosibles._04_MenuPrincipal;
                }
				
				if ( loadersStatus[3] != 3) 
				{				
					if (loadersStatus[3] == 2)				
					{
						scene_SeleccionJugador = GameObject.FindGameObjectWithTag("SeleccionJugador");
						scene_SeleccionJugador.transform.parent = this.transform;
						if(scene_SeleccionJugador!=null)
						{
							scene_SeleccionJugador.SetActive(true);
						}
						loadersStatus[3] = 3;
						
					}
				}
				else//Checar si se realizo la seleccion
				{
					// After a choice, versus goes to connection and the other modes continue in
					// the story state.
					if(Historia_haySeleccion)
					{
						if(modoJuego == 3)
						{
							estadoActual = EstadosPosibles._19_conexion;
						}
						else
						{
							estadoActual = EstadosPosibles._09_Historia;
						}
						
					}
				}
				
				if (estadoActual != EstadosPosibles._11_SeleccionJugador)
				{
					estadoAnterior = EstadosPosibles._11_SeleccionJugador;
					// Leaving here marks the story as started and shuffles the opponent order
					// around the chosen fighter, so each selection gets a fresh order.
					nuevaHistoria = true;
					
					rosterParaJugar = new int[totalJugadores - 1];
					rosterParaJugar = OrdenaAleatorio(Historia_IndiceSeleccionado, totalJugadores);
					
					scene_SeleccionJugador.SetActive(false);

                    SetMenuComboSystem(false);

					entrada = true;
				}
			break;		
			
			case EstadosPosibles._12_Comic: 
				if (entrada) 
				{
					 audioManager.StopAudio();
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 12 - Comic </color> \n");
	                terminoComic = false;

                    SetMenuComboSystem(true);

					entrada = false;
					
					if(scene_Comic != null)
					{
						loadersStatus[4] = 3;
						scene_Comic.SetActive(true);
					}
					else
					{
						loaderControl[4].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
						loadersStatus[4]  = 1;
					}
				}
				
				// Escape goes back to player selection and clears the choice, so a new fighter has
				// to be picked.
				if (Input.GetKeyDown(KeyCode.Escape))
                {
                    estadoActual = EstadosPosibles._11_SeleccionJugador;
                    Historia_haySeleccion = false;
                }
				
				if ( loadersStatus[4] != 3) 
				{
					if (loadersStatus[4] == 2)				
					{
						scene_Comic = GameObject.FindGameObjectWithTag("Comic");
						if(scene_Comic!=null)
						{
							scene_Comic.transform.parent = this.transform;
							scene_Comic.SetActive(true);
						}
						loadersStatus[4] = 3;
						
					}
				}
				else
				{
					// TerminoComic(true) ends the intro comic; the story state then sees
					// terminoComic and sets up the first fight.
					if(terminoComic)
					{
						estadoActual = EstadosPosibles._09_Historia;
					}
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._12_Comic) 
				{
					estadoAnterior = EstadosPosibles._12_Comic;
					Destroy (scene_Comic);
					entrada = true;

                    SetMenuComboSystem(false);
				}
			break;		
	
			case EstadosPosibles._13_Intro:
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 13 - Intro </color> \n");
					
					entrada = false;
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._13_Intro) 
				{
					estadoAnterior = EstadosPosibles._13_Intro;
					entrada = true;
				}
			break;		
	
			case EstadosPosibles._14_Pelea:
					if (entrada) 
					{
                        // Recorded once per fight so the disconnect state can tell which side this
                        // peer was on.
                        cliente = Network.isClient;
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 14 - Pelea </color> \n");

					// Starts the match in the main game built during setup; the round result comes
					// back through ResultadoRound.
					scene_JuegoPrincipal.GetComponent<JuegoPrincipalController>().IniciaJuego();
					entrada = false;
				}
				if (Input.GetKeyDown(KeyCode.Escape))
                {
                    estadoActual = EstadosPosibles._04_MenuPrincipal;
                }
				// Both Escape and SalirMenuPrincipal abandon the fight; the main-menu entry
				// destroys the main game.
				if(Salir_A_MenuPrincipal)
				{
					estadoActual = EstadosPosibles._04_MenuPrincipal;
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._14_Pelea) 
				{
                    // Time scale is restored on leaving through this block; ResultadoRound moves
                    // the state straight to the fight-end state and does not pass through here.
                    Time.timeScale = 1;
					estadoAnterior = EstadosPosibles._14_Pelea;
					entrada = true;
				}
			break;		
	
			case EstadosPosibles._15_FinPelea:
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 15 - Fin Pelea </color> \n");
					
					entrada = false;					
				}
				
				//Checar contador antes de pasar a victoria o derrota
				
				if(ganoJugador)
				{
					// The fight-end state lasts one frame and branches only on ganoJugador.
					estadoActual = EstadosPosibles._16_Victoria;			
				}
				else
				{
					estadoActual = EstadosPosibles._17_Derrota;					
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._15_FinPelea) 
				{
					estadoAnterior = EstadosPosibles._15_FinPelea;
					entrada = true;
				}
			break;		
	
			case EstadosPosibles._16_Victoria:
				if (entrada) 
				{                    
					
                    // Survival counts wins here; the count is shown through GetVictorias after a
                    // loss.
                    if(modoJuego == 2)
					{
					 victoriasSurvival++;	
					}

					AdMobAndroid.displayInterstital();			

					if(contadorReview == 1)
					{
						contadorReview = 0;
					}
					else
					{
						contadorReview++;
					}

					Debug.Log("<color=\"#006666\"> [ MainApp ] 16 - Victoria </color> \n");
					Debug.Log("Gano Jugador!!!  Siguiente Pelea");					
					
					
					//Pasar al siguiente peleador
					Historia_IndiceProgreso ++;
					
					// Progress and AI level rise together on each win, so the next setup picks the
					// next opponent at a higher difficulty.
					entrada = false;

					//Incrementar la dificultad de la IA en modo historia
					nivel_enemigo += incremento_enemigo;

				}
				
				// Runs on the single frame of this state and removes the finished fight before the
				// story state sets up the next one.
				Destroy(scene_JuegoPrincipal);
				if(modoJuego == 3)
				{
					estadoActual = EstadosPosibles._20_desconexion;
				}
				else
				{
					estadoActual = EstadosPosibles._09_Historia;
				}
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._16_Victoria) 
				{
					estadoAnterior = EstadosPosibles._16_Victoria;
					entrada = true;
				}
			break;		
	
			case EstadosPosibles._17_Derrota:
				if (entrada) 
				{
                    AdMobAndroid.displayInterstital();
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 17 - Derrota </color> \n");
					Debug.Log("Perdio Jugador - Intentar de nuevo");
					entrada = false;
				}

				// Survival ends on the first loss and shows the win count; versus goes to the
				// disconnect screen; story retries the same opponent, since progress is unchanged.
				if(modoJuego == 2)
				{
					estadoActual = EstadosPosibles._18_NumVictorias;
					Destroy(scene_JuegoPrincipal);
				}
				else if(modoJuego == 3)
				{
					estadoActual = EstadosPosibles._20_desconexion;
					Destroy(scene_JuegoPrincipal);
				}
				else
				{
					estadoActual = EstadosPosibles._10_ConfiguracionPelea;
				}
				
				
				// - Seguimiento de estado
				if (estadoActual != EstadosPosibles._17_Derrota) 
				{
					estadoAnterior = EstadosPosibles._17_Derrota;
					
					
					entrada = true;
				}
			break;	
			
			case EstadosPosibles._18_NumVictorias:
				if (entrada) 
				{
					Debug.Log ("<color=\"#006666\"> [ MainApp ] 18 - NumVictorias </color> \n");

                    // The victories screen is reached from the main menu button or after a
                    // survival loss; only the former needs the menu hidden.
                    if (estadoAnterior == EstadosPosibles._04_MenuPrincipal) {
						scene_MenuPrincipal.SetActive(false);
					}
					
					loaderControl[7].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
					loadersStatus[7]  = 1;
					entrada = false;
				}

				if ( loadersStatus[7] != 3) 
				{
					if (loadersStatus[7] == 2)				
					{
						scene_NumVictorias = GameObject.FindGameObjectWithTag("Victorias");
						scene_NumVictorias.transform.parent = this.transform;
						if(scene_NumVictorias != null)
						{
							scene_NumVictorias.SetActive(true);
							mostrandoVictorias = true;
							loadersStatus[7] = 3;
						}
						
						
					}
				}
				else
				{
					// SetStop_Victorias clears this flag and the screen then leads to the credits.
					if (mostrandoVictorias == false)
					     estadoActual = EstadosPosibles._05_Creditos;
				}
								
				if (estadoActual != EstadosPosibles._18_NumVictorias) 
				{
					Destroy(scene_NumVictorias);
                    scene_NumVictorias.SetActive(false);
					estadoAnterior = EstadosPosibles._18_NumVictorias;
					entrada = true;

					
				}
			break;	


			case EstadosPosibles._19_conexion:
				if (entrada) 
				{


						Debug.Log ("<color=\"#006666\"> [ MainApp ] 19 - Conexion </color> \n");
					#region entrada
						if (estadoAnterior == EstadosPosibles._04_MenuPrincipal) 
						{
						scene_MenuPrincipal.SetActive(false);
						
						}
					#endregion		
					#region Loads de conexion
						//Avisar que inicie la carga
						loaderControl[8].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
						loadersStatus[8]  = 1;
					#endregion
					#region Secciones de entrada
					entrada = false;
                    #endregion
				}
					#region If's muyc importantes
					if ( loadersStatus[8] != 3) 
					{
						if (loadersStatus[8] == 2)				//Cuando esta el 3 paramos de refrescar
						{
								scene_Conexion = GameObject.FindGameObjectWithTag("Conexion");
								scene_Conexion.transform.parent = this.transform;
							if(scene_Conexion != null)
							{
								scene_Conexion.SetActive(true);
								loadersStatus[8] = 3;
								
							}
						
						}
						
					}
					#endregion
					#region Cambio de esceneario

                    // Waits for the network exchange: the arena index and both fighters arrive
                    // through SetIndiceEscenario, SerCliente and the Jugador1 and Jugador2 RPCs.
                    if (indiceEscenario > -1 && Historia_PersonajeSeleccionado2 != null && Historia_PersonajeSeleccionado != null)
						{
							estadoActual = EstadosPosibles._10_ConfiguracionPelea;
						}
					#endregion
	
					#region Finalizacion				
					if (estadoActual != EstadosPosibles._19_conexion)			//Si cambiamos de estado te volvemos a destruir
					{
						Destroy(scene_Conexion);
						estadoAnterior = EstadosPosibles._19_conexion;
						entrada = true;

					
					}
					#endregion

			break;	

			case EstadosPosibles._20_desconexion:
				if (entrada) 
				{
						Debug.Log ("<color=\"#006666\"> [ MainApp ] 20 - Desconexion </color> \n");
						#region entrada
						if (estadoAnterior == EstadosPosibles._04_MenuPrincipal) 
						{
						scene_MenuPrincipal.SetActive(false);
						
						}
						#endregion	

						#region Loads de desconexion
						//Avisar que inicie la carga
						loaderControl[9].BroadcastMessage("StartLoading", SendMessageOptions.DontRequireReceiver);
						loadersStatus[9]  = 1;
						#endregion

						#region fin de entrada
						entrada = false;
						#endregion

						#region Reinicio de variables
						// Clearing the fighters and arena here means a new versus match has to run
						// the whole exchange again.
						Historia_PersonajeSeleccionado =null;
						Historia_PersonajeSeleccionado2 = null;
						indiceEscenario=-1;
						#endregion
				}
						#region If's muy importantes

						if(loadersStatus[9]!=3)
							{
								if (loadersStatus[9] == 2)				//Cuando esta el 3 paramos de refrescar
								{
										scene_Desconexion = GameObject.FindGameObjectWithTag("Desconexion");
    									scene_Desconexion.transform.parent = this.transform;
    									#region Pasear si somos cliente o servidor
    									// Player 1 is the server's fighter, so a win by ID 1 is a
    									// win on the server and a loss on the client; losses
    									// invert the same way.
    									if(estadoAnterior == EstadosPosibles._16_Victoria )
    									{
    										if(cliente == true)
    										scene_Desconexion.GetComponent<ControlDesconectar>().victoria = false;
    										else 
    										scene_Desconexion.GetComponent<ControlDesconectar>().victoria = true;
    									}
    									else
    									{
    										if(cliente == true)
    										scene_Desconexion.GetComponent<ControlDesconectar>().victoria = true;
    										else 
    										scene_Desconexion.GetComponent<ControlDesconectar>().victoria = false;
    									}
										#endregion
										#region activar mensajes
										scene_Desconexion.GetComponent<ControlDesconectar>().activar=true;
										#endregion
										if(scene_Desconexion != null)
										{
											scene_Desconexion.SetActive(true);
											loadersStatus[9] = 3;
											mostrandoVictorias = true;
										}
								
								}
								
							}
						else
						{
							// The disconnect screen reuses mostrandoVictorias, so
							// SetStop_Victorias also ends it and leads to the credits.
							if (mostrandoVictorias == false)
					     		estadoActual = EstadosPosibles._05_Creditos;
						}
						
						#endregion
			            #region Desmembramiento
						
						if (estadoActual != EstadosPosibles._20_desconexion)			//Si cambiamos de estado te volvemos a destruir
						{
							
							Destroy(scene_Desconexion);
							scene_Desconexion.SetActive(false);
							
							estadoAnterior = EstadosPosibles._20_desconexion;
							entrada = true;
						
						}
						#endregion

			break;	
			
			
		}
		
	}//Main Maquina Estados 


#region Seleccion Botones Menu Principal
	/// <summary>
	/// Each selection method sets its own flag and clears all the others, so the main menu sees at
	/// most one choice.
	/// </summary>
	public void SetBtnSelection_Creditos()
	{
		btn_Creditos= true;
		btn_MenuPersonalizacion = false;
		btn_MenuTienda = false;
		btn_Historia= false;
		
		btn_Supervivencia = false;
		btn_JuegoVS_Local= false;
		btn_JuegoVS_Online= false;
		btn_NumVictorias = false;
		
	}
	
	public void SetBtnSelection_Personalizacion()
	{
		btn_Creditos= false;
		btn_MenuPersonalizacion = true;
		btn_MenuTienda = false;
		btn_Historia= false;
		
		btn_Supervivencia = false;
		btn_JuegoVS_Local= false;
		btn_JuegoVS_Online= false;
		btn_NumVictorias = false;
		
	}
	
	public void SetBtnSelection_Tienda()
	{
		btn_Creditos= false;
		btn_MenuPersonalizacion = false;
		btn_MenuTienda = true;
		btn_Historia= false;
		
		btn_Supervivencia = false;
		btn_JuegoVS_Local= false;
		btn_JuegoVS_Online= false;
		btn_NumVictorias = false;
		
	}
	
	public void SetBtnSelection_Historia()
	{
		btn_Creditos= false;
		btn_MenuPersonalizacion = false;
		btn_MenuTienda = false;
		btn_Historia= true;
		
		btn_Supervivencia = false;
		btn_JuegoVS_Local= false;
		btn_JuegoVS_Online= false;
		btn_NumVictorias = false;
		
	}
	
	public void SetBtnSelection_Supervivencia()
	{
		btn_Creditos= false;
		btn_MenuPersonalizacion = false;
		btn_MenuTienda = false;
		btn_Historia= false;
		
		btn_Supervivencia = true;
		btn_JuegoVS_Local= false;
		btn_JuegoVS_Online= false;
		btn_NumVictorias = false;
		
	}
	
	public void SetBtnSelection_JuegoVS_Local()
	{
		btn_Creditos= false;
		btn_MenuPersonalizacion = false;
		btn_MenuTienda = false;
		btn_Historia= false;
		
		btn_Supervivencia = false;
		btn_JuegoVS_Local= true;
		btn_JuegoVS_Online= false;
		btn_NumVictorias = false;
		
		
	}
	
	public void SetBtnSelection_JuegoVS_Online()
	{
		btn_Creditos= false;
		btn_MenuPersonalizacion = false;
		btn_MenuTienda = false;
		btn_Historia= false;
		
		btn_Supervivencia = false;
		btn_JuegoVS_Local= false;
		btn_JuegoVS_Online= true;
		btn_NumVictorias = false;
		
	}
#endregion	
	
	/// <summary>
	/// Lets the credits screen end itself; the credits state then returns to the main menu.
	/// </summary>
	public void SetStop_Creditos()
	{
		mostrandoCreditos = false;
	}
    public void SetStop_Victorias()
    {
		mostrandoVictorias = false;
    }
	
	/// <summary>
	/// Player selection polls the flag; the index is later excluded from the opponent order and
	/// sent to the other peer.
	/// </summary>
	public void ElegirJugadorParaHistoria(GameObject Personaje, int indice)
	{
		Historia_haySeleccion = true;
        Historia_IndiceSeleccionado = indice;
        Historia_PersonajeSeleccionado = Personaje;
	}
	/// <summary>
	/// Moves the local choice to the second slot; the first slot is then filled by the server's
	/// fighter through the Jugador1 RPC.
	/// </summary>
	public void SerCliente()
	{
			Historia_PersonajeSeleccionado2 = Historia_PersonajeSeleccionado;

        Historia_PersonajeSeleccionado = null;
	}
	
	/// <summary>
	/// One entry point for both comics: true ends the intro comic, false the final comic.
	/// </summary>
	public void TerminoComic(bool isComicIntro)
	{
		if(isComicIntro)
		{
			terminoComic = true;
		}
		else
		{
			terminoComicFinal = true;
		}
	}
	
	/// <summary>
	/// Builds a random order of every fighter index except miSeleccionado by inserting each index
	/// at the end and swapping it with a random earlier or same position. For 4 fighters with 2
	/// selected the result is some order of 0, 1 and 3, always of length 3. A miSeleccionado
	/// outside the range excludes nothing and the result has all indices.
	/// </summary>
	public int[] OrdenaAleatorio(int miSeleccionado, int miNumeroPeleadores)
    {
		List<int> rosterTemp = new List<int>();
		
        for (int i = 0; i < miNumeroPeleadores; i++)
        {
            if (i != miSeleccionado)
            {
                rosterTemp.Add(i);

                int lastIndex = rosterTemp.Count - 1;

                // Unity's int Random.Range excludes the upper bound, so r is in 0..lastIndex and
                // the new element may also stay where it is.
                int r = Random.Range(0, lastIndex + 1);

                int tmp = rosterTemp[lastIndex];
                rosterTemp[lastIndex] = rosterTemp[r];
                rosterTemp[r] = tmp;
            }
        }
		
        return rosterTemp.ToArray();
    }


    /// <summary>
    /// Any winner other than ID 1 counts as a loss. Changing estadoActual from outside skips the
    /// fight state's exit block, so the fight-end case first runs with entrada still false.
    /// </summary>
    public void ResultadoRound(int ID_Ganador)
    {
		ganoJugador = false;
		
        if (ID_Ganador == 1)
        {
			ganoJugador = true;		
        }

        estadoActual = EstadosPosibles._15_FinPelea;
    }

    /// <summary>
    /// Only the fight state reads this flag.
    /// </summary>
    public void SalirMenuPrincipal()
    {
        Salir_A_MenuPrincipal = true;
    }
    
    /// <summary>
    /// Enables or disables the menu ComboSystem found in Start, so Start must have run first.
    /// </summary>
    public void SetMenuComboSystem(bool enable)
    {
        menuComboSystem.enabled = enable;
    }
    //Facha para llamar Caidas y vida de singleton
    
    public int GetCaidas(int caidasPorDefecto)
    {
        
        // Survival returns the stored falls so they carry from one fight to the next; other modes
        // get the caller's default back unchanged.
        if (modoJuego == 2)
        {
            return caidasP1Survival;
        }
       

        return caidasPorDefecto;
    }
    
    /// <summary>
    /// Same rule as GetCaidas for health: survival keeps damage across fights, other modes start
    /// from the caller's default.
    /// </summary>
    public float GetVida(float vidaPorDefecto)
    {
        if (modoJuego == 2)
        {
            return vidaP1Survival;
        }
        
        return vidaPorDefecto;
    }

    
    /// <summary>
    /// Outside survival the value is dropped, so only survival fights change the stored falls;
    /// SetVida follows the same rule.
    /// </summary>
    public void SetCaidas(int caidasP1Temp)
    {
        if (modoJuego == 2)
        {
            caidasP1Survival = caidasP1Temp;
        }
        
    }
    
    public void SetVida(float vidaP1Temp)
    {
        if (modoJuego == 2)
        {
            vidaP1Survival = vidaP1Temp;
        }
        
    }
	
	public int GetVictorias()
	{
		return victoriasSurvival;
	}

	/// <summary>
	/// Runs on the server when a client joins: allocates the three shared view IDs and sends them,
	/// with the server's fighter index and arena index, to the client through Jugador1.
	/// </summary>
	void OnPlayerConnected(NetworkPlayer player)
	{
		Uno = Network.AllocateViewID();
		Dos = Network.AllocateViewID();
		Tres = Network.AllocateViewID();
		networkView.RPC("Jugador1", RPCMode.Others, Historia_IndiceSeleccionado, indiceEscenario, Uno, Dos, Tres);
	}

	/// <summary>
	/// Runs on the client after connecting and sends its fighter index, which the server stores in
	/// its second fighter slot.
	/// </summary>
	void OnConnectedToServer()
	{
		networkView.RPC("Jugador2", RPCMode.Others, Historia_IndiceSeleccionado);
	}

	/// <summary>
	/// On the client this stores the server's fighter in slot 1, the agreed arena and the view IDs
	/// that fight setup assigns to both combo systems and the main game.
	/// </summary>
	[RPC]
	void Jugador1(int Jugador, int indice, NetworkViewID Primero, NetworkViewID Segundo, NetworkViewID Tercero)
	{
		Historia_PersonajeSeleccionado = rosterCompleto[Jugador];
		indiceEscenario = indice;
		Uno = Primero;
		Dos = Segundo;
		Tres = Tercero;
		Debug.Log("Conectado Cliente " + indiceEscenario);
	}

	[RPC]
	void Jugador2(int Jugador)
	{
		Historia_PersonajeSeleccionado2 = rosterCompleto[Jugador];
	}

	/// <summary>
	/// Setting an index above -1 is one of the conditions the connection state waits on before
	/// starting a versus fight.
	/// </summary>
	public void SetIndiceEscenario(int indice)
	{
		indiceEscenario = indice;
	}
}
