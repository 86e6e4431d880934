/*
 * Runs the referee side of a two-player fight: both life values, the three-level special meters,
 * combo counting and glove trails, the countdown, the pause menu and camera shots. Inicializar
 * must run first, because it builds the combo sign pool and the trails, picks the language and
 * swaps the HUD sides on a network client. Damage enters through ReducirVida. A server applies it
 * and forwards it through the ReducirVidaCliente RPC, and an offline game applies it directly.
 * Each path updates the bars, feeds the other player's special meter, counts combos, may play a
 * comment and ends with EvaluarGanador. Update expires combos and slow motion.
 */
using UnityEngine;

public class Control_Referi : MonoBehaviour {

	public GameObject num_1;
	public GameObject num_2;
	public GameObject num_3;
	public GameObject letrero_Fight;
	public GameObject letrero_Win;
	public GameObject letrero_Lose;
	public GameObject camara_Referi;
	public GameObject JuegoPrincipal;
	
	public ControlCamaraPelea camara_Pelea;
	
	//Animaciones
	public AnimationClip cuentaRegresiva;

	//HUD de pelea
	public GameObject controlesMovil;
	public GameObject contenedorVidaP1;
	public GameObject contenedorVidaP2;
	public GameObject contenedorEspecialP1_lvl_1;
	public GameObject contenedorEspecialP1_lvl_2;
	public GameObject contenedorEspecialP1_lvl_3;
	public GameObject contenedorEspecialP2_lvl_1;
	public GameObject contenedorEspecialP2_lvl_2;
	public GameObject contenedorEspecialP2_lvl_3;
	
	//Barras de vida
	int especial_P1;
	int especial_P2;
	int especial_lvl_P1;
	int especial_lvl_P2;
	/// <summary>
	/// Points added per hit to the meter of the player who was not hit; at 20, five hits fill one
	/// 100-point level.
	/// </summary>
	public int incrementoEspecial = 20;
	/// <summary>
	/// Life starts at 100 and is clamped at 0 on damage; the life bar's z scale is set to this
	/// value, so full life gives a scale of 100.
	/// </summary>
	private float vidaP1 = 100f;
	private float vidaP2 = 100f;
	
	//PLUGINS
	//Combos
	public GameObject combo_Letreros_Prefab;
	public GameObject combo_EstelaPrefab;
	public Transform combo_Letreros_Transform;
	/// <summary>
	/// Pool of combo signs that HitCombo reuses in a ring; the two combo_Estela arrays hold each
	/// player's two glove trails.
	/// </summary>
	GameObject[] combo_Letreros;
	GameObject[] combo_Estela_P1;
	GameObject[] combo_Estela_P2;
	/// <summary>
	/// Ring position of the last sign used; HitCombo advances it before use.
	/// </summary>
	int combo_indice_letreros = 0;
	public int combo_Letreros_Pool_Lenght = 4;
	public float combo_IncrementoEnFuerza;
	private float combo_LastHitTime_P1 = 0f;
	private float combo_LastHitTime_P2 = 0f;
	/// <summary>
	/// Seconds in which a new hit on the same player counts toward a combo; Update also uses it to
	/// expire a running combo.
	/// </summary>
	public float combo_Tolerancia = 1.5f;
	/// <summary>
	/// Counters start at 1, so the first hit inside the window shows 2. combo_indice_P1 counts hits
	/// taken by player 1, and those hits light player 2's trails, flagged in combo_Activo_P2.
	/// </summary>
	private int combo_indice_P1;
	private int combo_indice_P2;
	private bool combo_Activo_P1;
	private bool combo_Activo_P2;
	//Especiales
	bool especial_Activo_P1 = false;
	bool especial_Activo_P2 = false;
	/// <summary>
	/// End time of slow motion, set by SetEspecial to now plus duracion_SlowMotion.
	/// </summary>
	private float inicio_SlowMotion;
	private float tiempo_SlowMotion = .5f;
	private float duracion_SlowMotion = 1.1f;
	private bool activa_SlowMotion = false; 
	//Comentarios
	public AudioClip Campana;
	public AudioClip[] comentarios_Esp = new AudioClip[23];
	public AudioClip[] comentarios_Ing = new AudioClip[23];
	AudioClip[] comentarios = new AudioClip[23];
	/// <summary>
	/// Earliest time a new comment may play; NuevoComentario pushes it toleranciaEspera seconds
	/// ahead, and frecuenciaImpactos is the chance per hit of trying.
	/// </summary>
	private float ultimoComentario;
	private float frecuenciaImpactos = .2f;
	private float toleranciaEspera = 4f;

	//Menú de pausa
	public GameObject menu_Pausa;
	public GameObject menu_Pausa_Continuar_ES;
	public GameObject menu_Pausa_Continuar_EN;
	public GameObject menu_Pausa_Salir_ES;
	public GameObject menu_Pausa_Salir_EN;
	public GameObject menu_Pausa_Continuar_Holder;
	public GameObject menu_Pausa_Salir_Holder;
	private int idioma;
	/// <summary>
	/// True while paused; OnDirectionChanged and OnButtonDown act only when it is set.
	/// </summary>
	private bool boton_Start;
	private float lastTimeScale;
	/// <summary>
	/// Selected pause entry: 0 continues, 1 exits.
	/// </summary>
	private int indiceSeleccion;

	public string boton_Aceptar = "A";
	public string boton_Regresar = "B";

	/// <summary>
	/// Only SwitchControlesMovil() flips this; the key toggle in Update and the overload with a
	/// bool set the object directly and leave it unchanged.
	/// </summary>
	private bool activo = true;
	
	//MainApp
	private MainApp mainApp;

	public void Inicializar(){

		// On a network client the player 1 and player 2 life and special containers trade places,
		// so updates addressed to player 1 fill the bars assigned to player 2 in the inspector,
		// and the reverse.
		if (Network.isClient)
		{
			GameObject temporal = contenedorVidaP1;
			contenedorVidaP1 = contenedorVidaP2;
			contenedorVidaP2 = temporal;
			
			temporal = contenedorEspecialP1_lvl_1;
			contenedorEspecialP1_lvl_1 = contenedorEspecialP2_lvl_1;
			contenedorEspecialP2_lvl_1 = temporal;
			
			temporal = contenedorEspecialP1_lvl_2;
			contenedorEspecialP1_lvl_2 = contenedorEspecialP2_lvl_2;
			contenedorEspecialP2_lvl_2 = temporal;

			temporal = contenedorEspecialP1_lvl_3;
			contenedorEspecialP1_lvl_3 = contenedorEspecialP2_lvl_3;
			contenedorEspecialP2_lvl_3 = temporal;
		}
		
		//Combos
		combo_Letreros = new GameObject[combo_Letreros_Pool_Lenght];
		combo_indice_P1 = 1;
		combo_indice_P2 = 1;
		if(!combo_Letreros[0]){
			for(int x = 0; x < combo_Letreros_Pool_Lenght; x++){
				combo_Letreros[x] = Instantiate(combo_Letreros_Prefab, combo_Letreros_Transform.position, combo_Letreros_Transform.rotation) as GameObject;
				combo_Letreros[x].transform.parent = combo_Letreros_Transform;
				combo_Letreros[x].SetActive(false);
			}
		}
		// Each player gets one trail per glove, placed at the glove and parented to that glove's
		// parent so it follows the hand; both sets start off.
		combo_Estela_P1 = new GameObject[2];
		combo_Estela_P2 = new GameObject[2];
		combo_Estela_P1[0] = Instantiate(combo_EstelaPrefab, JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador1.GetComponent<Control_Player>().guantes[0].transform.position, Quaternion.identity) as GameObject;
		combo_Estela_P1[1] = Instantiate(combo_EstelaPrefab, JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador1.GetComponent<Control_Player>().guantes[1].transform.position, Quaternion.identity) as GameObject;
		combo_Estela_P2[0] = Instantiate(combo_EstelaPrefab, JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador2.GetComponent<Control_Player>().guantes[0].transform.position, Quaternion.identity) as GameObject;
		combo_Estela_P2[1] = Instantiate(combo_EstelaPrefab, JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador2.GetComponent<Control_Player>().guantes[1].transform.position, Quaternion.identity) as GameObject;
		combo_Estela_P1[0].transform.parent = JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador1.GetComponent<Control_Player>().guantes[0].transform.parent;
		combo_Estela_P1[1].transform.parent = JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador1.GetComponent<Control_Player>().guantes[1].transform.parent;
		combo_Estela_P2[0].transform.parent = JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador2.GetComponent<Control_Player>().guantes[0].transform.parent;
		combo_Estela_P2[1].transform.parent = JuegoPrincipal.GetComponent<JuegoPrincipalController>().jugador2.GetComponent<Control_Player>().guantes[1].transform.parent;
		SwitchEstelas (1, false);
		SwitchEstelas (2, false);

		///////////////////////////////////PLUGINS///////////////////////////////////////////
		mainApp = JuegoPrincipal.GetComponent<JuegoPrincipalController>().mainAppController.GetComponent<MainApp>();

		/////////// MENÚ PAUSA /////////////////
		
		idioma = mainApp.getIdioma();
		
		// Both language sets are hidden first. idioma 1 then shows the _ES items and picks
		// comentarios_Esp, 2 shows the _EN items and picks comentarios_Ing, and any other value
		// leaves both hidden and the comment list unchanged.
		menu_Pausa_Continuar_ES.SetActive(false);
		menu_Pausa_Salir_ES.SetActive(false);
		
		menu_Pausa_Continuar_EN.SetActive(false);
		menu_Pausa_Salir_EN.SetActive(false);
		
		if(idioma == 1){
			menu_Pausa_Continuar_ES.SetActive(true);
			menu_Pausa_Salir_ES.SetActive(true);
			
			comentarios = comentarios_Esp;
		}else if(idioma == 2){
			menu_Pausa_Continuar_EN.SetActive(true);
			menu_Pausa_Salir_EN.SetActive(true);

			comentarios = comentarios_Ing;
		}

		// The menu starts closed; BotonStart opens it.
		menu_Pausa.SetActive(false);
		///////////////////////////////////////////////

		vidaP1 = mainApp.GetVida(vidaP1);
	}

	void Update(){
		//PLUGINS
		//Contador de sincronizado de combos 
		if(combo_Activo_P2 && (combo_LastHitTime_P1 + combo_Tolerancia) < Time.time){
			// Example: last hit on player 1 at 11.0 with a tolerance of 1.5 resets the count on
			// the first frame after 12.5 and turns player 2's trails off.
			combo_indice_P1 = 1;
			SwitchEstelas(2, false);
		}
		// The same expiry for hits taken by player 2, which show on player 1's trails.
		if(combo_Activo_P1 && (combo_LastHitTime_P2 + combo_Tolerancia) < Time.time){
			combo_indice_P2 = 1;
			SwitchEstelas(1, false);
		}
		
		// Key 1 toggles the mobile controls, key 2 the referee HUD held by
		// JuegoPrincipalController.
		if(Input.GetKeyDown(KeyCode.Alpha1))
			controlesMovil.SetActive(!controlesMovil.activeSelf);
		
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiHUD.SetActive(!JuegoPrincipal.GetComponent<JuegoPrincipalController>().referiHUD.activeSelf);
		}
		
		if(activa_SlowMotion){
			// Clears the slow-motion flag once its end time passes.
			if(Time.time > inicio_SlowMotion){
				activa_SlowMotion = false;
			}
		}
	}

	/// <summary>
	/// Shows or hides both trails of one player and records the state in the matching combo_Activo
	/// flag, which Update reads to expire the combo; a jugador other than 1 or 2 does nothing.
	/// </summary>
	void SwitchEstelas(int jugador, bool onOff){
		if(jugador == 1){
			combo_Estela_P1[0].SetActive(onOff);
			combo_Estela_P1[1].SetActive(onOff);
			combo_Activo_P1 = onOff;
		}else if(jugador == 2){
			combo_Estela_P2[0].SetActive(onOff);
			combo_Estela_P2[1].SetActive(onOff);
			combo_Activo_P2 = onOff;
		}
	}
	
	///////////////////////////////////////////////
	/////////////CONTROL DE CONTROLES /////////////
	///////////////////////////////////////////////
	public void SwitchControlesMovil () {
		activo = !activo;
		controlesMovil.SetActive(activo);
	}

	public void SwitchControlesMovil (bool onOff) {
		controlesMovil.SetActive(onOff);
	}

	public void SwitchControlesMovilMovimiento(bool onOff){
		// HUD_ControlesMovil toggles the action buttons and the stick, leaving the pause button
		// visible.
		controlesMovil.GetComponent<HUD_ControlesMovil>().SetControlesMovimiento(onOff);
	}

	///////////////////////////////
	///// INICIO DEL PARTIDO //////
	///////////////////////////////
	
	public void IniciaContador(){
		// Stopping first ends any running clip before the countdown clip plays.
		animation.Stop();
		animation.Play(cuentaRegresiva.name);
	}
	
	public void TerminaContador(){
		// Rings the bell, clears the numbers and the fight sign, then hands control to
		// JuegoPrincipalController.
		audio.PlayOneShot(Campana);

		ApagaNumeros();
		OcultaFight();
		JuegoPrincipal.GetComponent<JuegoPrincipalController>().TerminaContador();
	}
	
	public void ApagaNumeros(){
		num_1.SetActive(false);
		num_2.SetActive(false);
		num_3.SetActive(false);
	}
	
	public void PrendeNumeroUno(){
		num_1.SetActive(true);
	}
	
	/// <summary>
	/// Starting state of the countdown: 2 and 3 shown, 1 hidden until PrendeNumeroUno.
	/// </summary>
	public void InicializaNumeros(){
		num_1.SetActive(false);
		num_2.SetActive(true);
		num_3.SetActive(true);
	}
	
	public void ApagaCamara(){
	}

	public void PrendeCamara(){
	}
	
	public void LlamaFight(){
		letrero_Fight.SetActive(true);
	}
	
	public void OcultaFight(){
		letrero_Fight.SetActive(false);
	}

	///////////////////////////////
	/// DECLARAR DESCALIFICADO ////
	///////////////////////////////

	public void DeclaraResultado(bool jugador){
	}

	public void PararPelea(){
	}
	
	public void IniciaPelea(){
	}
	
	///////////////////////////////
	////// REDUCIR VIDA DEL P ////
	///////////////////////////////
	public void ReducirVida (int numeroJugador, float restaVida) {
		// Only the server or an offline game applies damage here. The server first forwards the
		// hit to the other peers through ReducirVidaCliente, and a client does nothing in this
		// method.
		if(Network.isServer){
			networkView.RPC ("ReducirVidaCliente", RPCMode.Others, numeroJugador, restaVida);

			//Según el jugador al que se le restará vida
			if (numeroJugador == 1) {
				//Si la vida es menor a cero, el valor de la vida será cero.
				if ((vidaP1 - restaVida) < 0) vidaP1 = 0;
				else{
					vidaP1 -= restaVida;
				}
				//CONTROL ESTÉTICO DE LAS BARRAS DE VIDA:
				contenedorVidaP1.transform.localScale = new Vector3 (1, 1, vidaP1);

				//PLUGINS
				//CONTADOR DEL MEDIDOR ESPECIAL
				especial_P2 += incrementoEspecial;
				// A hit on player 1 feeds player 2's meter.
				SetEspecialValue(2, especial_P2);
				
				//Medidor de COMBO		
				if((combo_LastHitTime_P1 + combo_Tolerancia) > Time.time){
					//Combo
					combo_indice_P1++;
					// The hit came within combo_Tolerancia of the previous one, so it is counted,
					// shown on a pooled sign for side 1, and player 2's trails light up. Example:
					// hits at 10.0 and 11.0 with tolerance 1.5 give a count of 2.
					HitCombo(combo_indice_P1, 1);
					//si el jugador está haciendo combos rápido, enciende efecto.				
					SwitchEstelas(2,true);
				}else{
					//Normal
				}
				// Stored for every hit, so each hit extends the window; Update's expiry reads it
				// too.
				combo_LastHitTime_P1 = Time.time;
			}
			
			//Según el jugador al que se le restará vida
			if (numeroJugador == 2) {
				//Si la vida es menor a cero, el valor de la vida será cero.
				if ((vidaP2 - restaVida) < 0) vidaP2 = 0;
				else{
					vidaP2 -= restaVida;
				}
				//CONTROL ESTÉTICO DE LAS BARRAS DE VIDA:
				contenedorVidaP2.transform.localScale = new Vector3 (1, 1, vidaP2);
				
				//PLUGINS
				//CONTADOR DEL MEDIDOR ESPECIAL
				especial_P1 += incrementoEspecial;
				// A hit on player 2 feeds player 1's meter.
				SetEspecialValue(1, especial_P1);	
				
				//Medidor de COMBO		
				if((combo_LastHitTime_P2 + combo_Tolerancia) > Time.time){
					//Combo
					combo_indice_P2++;
					HitCombo(combo_indice_P2, 2);
					//si el jugador está haciendo combos rápido, enciende efecto.
					SwitchEstelas(1, true);
				} else {
					//Normal
				}
				combo_LastHitTime_P2 = Time.time;
			}
			
			//COMENTARIOS
			if(ultimoComentario < Time.time && Random.Range(0f,1f) < frecuenciaImpactos) NuevoComentario();
			// The comment roll above plays one with about a 20% chance per hit at the default,
			// only once the previous wait is over; the knockout check then runs for each hit.
			EvaluarGanador();
		}else if(!Network.isClient){
			//Según el jugador al que se le restará vida
			if (numeroJugador == 1) {
				//Si la vida es menor a cero, el valor de la vida será cero.
				if ((vidaP1 - restaVida) < 0) vidaP1 = 0;
				else{
					// Offline game: the same steps as the server branch, without the RPC.
					vidaP1 -= restaVida;
				}
				//CONTROL ESTÉTICO DE LAS BARRAS DE VIDA:
				contenedorVidaP1.transform.localScale = new Vector3 (1, 1, vidaP1);
				
				//PLUGINS
				//CONTADOR DEL MEDIDOR ESPECIAL
				especial_P2 += incrementoEspecial;
				SetEspecialValue(2, especial_P2);
				
				//Medidor de COMBO		
				if((combo_LastHitTime_P1 + combo_Tolerancia) > Time.time){
					//Combo
					combo_indice_P1++;
					HitCombo(combo_indice_P1, 1);
					//si el jugador está haciendo combos rápido, enciende efecto.				
					SwitchEstelas(2,true);
				} else {
					//Normal
				}
				combo_LastHitTime_P1 = Time.time;
			}
			
			//Según el jugador al que se le restará vida
			if (numeroJugador == 2) {
				//Si la vida es menor a cero, el valor de la vida será cero.
				if ((vidaP2 - restaVida) < 0) vidaP2 = 0;
				else{
					vidaP2 -= restaVida;
				}
				//CONTROL ESTÉTICO DE LAS BARRAS DE VIDA:
				contenedorVidaP2.transform.localScale = new Vector3 (1, 1, vidaP2);
				
				//PLUGINS
				//CONTADOR DEL MEDIDOR ESPECIAL
				especial_P1 += incrementoEspecial;
				SetEspecialValue(1, especial_P1);	
				
				//Medidor de COMBO		
				if((combo_LastHitTime_P2 + combo_Tolerancia) > Time.time){
					//Combo
					combo_indice_P2++;
					HitCombo(combo_indice_P2, 2);
					//si el jugador está haciendo combos rápido, enciende efecto.
					SwitchEstelas(1, true);
				} else {
					//Normal
				}
				combo_LastHitTime_P2 = Time.time;
			}
			
			//COMENTARIOS
			if(ultimoComentario < Time.time && Random.Range(0f,1f) < frecuenciaImpactos) NuevoComentario();
			EvaluarGanador();	
		}
	}
	
	//////// COMENTARIOS ////////
	public void NuevoComentario () {
		// The cooldown is set before playing. Random.Range with ints excludes its upper bound, so
		// with 23 clips the index runs from 0 to 22.
		ultimoComentario = Time.time + toleranciaEspera;
		audio.PlayOneShot(comentarios[Random.Range(0, comentarios.Length)]);
	}
	
	//////// COMBOS ////////
	void HitCombo(int valor, int posicion){
		// The ring advances before use, so a pool of 4 starting at 0 is used in the order 1, 2, 3,
		// 0, 1 and so on; a sign still showing is reset and reused when its turn comes.
		if(combo_indice_letreros + 1 >= combo_Letreros.Length)
			combo_indice_letreros = 0;
		else
			combo_indice_letreros++;
		
		combo_Letreros[combo_indice_letreros].SetActive(true);
		combo_Letreros[combo_indice_letreros].GetComponent<HitComboDisplay>().HitCombo(valor, posicion);                                  
	}
	
	//////////////// CONTROL DE VICTORIAS ////////////////
	void EvaluarGanador () {
		// Player 1 is checked first, so if both lives are at 0 only Derrota with 1 is sent; a
		// knockout also sets the time scale back to 1.
		if (vidaP1 <= 0f) {
			JuegoPrincipal.SendMessage ("Derrota", 1);
			Time.timeScale = 1f;
		}
		else if (vidaP2 <= 0f) {
			JuegoPrincipal.SendMessage ("Derrota", 2);
			Time.timeScale = 1f;
		}
		
		// Player 1's life goes to mainApp after every hit, knockout or not.
		mainApp.SetVida(vidaP1);
	}

	public void ReiniciarMarcadores(){
		
		// Only a life that reached 0 is refilled to 100; a surviving player keeps the life left.
		// Both meters then drop to 0 and all bars are redrawn.
		if (vidaP1 <= 0f) {
			vidaP1 = 100f;
		}
		if (vidaP2 <= 0f) {
			vidaP2 = 100f;
		}

		especial_P1 = 0;
		SetEspecialValue(1, especial_P1);
		
		especial_P2 = 0;
		SetEspecialValue(2, especial_P2);
		
		contenedorVidaP1.transform.localScale = new Vector3 (1, 1, vidaP1);
		contenedorVidaP2.transform.localScale = new Vector3 (1, 1, vidaP2);
	}

	//////////////CONTROL DE ESPECIALES///////////////
	void SetEspecialValue(int jugador, int valor){

		// The clamp to 0–300 acts on this copy only; the stored especial counters can go past 300.
		if(valor > 300) valor = 300;
		if(valor < 0) valor = 0;
		// Integer division: 140 gives nivel 1 and segments 100, 40, 0; 250 gives 2 and 100, 100,
		// 50; 300 gives 3 with all three full.
		int nivel = Mathf.FloorToInt(valor/100);
		int valor1 = 0;
		int valor2 = 0;
		int valor3 = 0;
		
		if(nivel < 1){
			valor1 = valor;
		}else if(nivel < 2){
			valor1 = 100;
			valor2 = valor-valor1;
		}else if(nivel < 3){
			valor1 = 100;
			valor2 = 100;
			valor3 = valor-valor1-valor2;
		}else{
			valor1 = 100;
			valor2 = 100;
			valor3 = 100;
		}
	
		// nivel is kept for UsarEspecial, and each segment's z scale is its fill from 0 to 100.
		if(jugador == 1){
			especial_lvl_P1 = nivel;
			contenedorEspecialP1_lvl_1.transform.localScale = new Vector3(1,1,valor1);
			contenedorEspecialP1_lvl_2.transform.localScale = new Vector3(1,1,valor2);
			contenedorEspecialP1_lvl_3.transform.localScale = new Vector3(1,1,valor3);
		}else if(jugador == 2){
			especial_lvl_P2 = nivel;
			contenedorEspecialP2_lvl_1.transform.localScale = new Vector3(1,1,valor1);
			contenedorEspecialP2_lvl_2.transform.localScale = new Vector3(1,1,valor2);
			contenedorEspecialP2_lvl_3.transform.localScale = new Vector3(1,1,valor3);
		}
	}
	
	/// <summary>
	/// Returns the level before spending and removes every full level from the counter. Example:
	/// 260 returns 2 and leaves 60, shown in the first segment; 340 returns 3 and leaves 40; level
	/// 0 returns 0 and only redraws.
	/// </summary>
	public int UsarEspecial(int jugador){
		//REGRESA EL NIVEL DEL ESPECIAL ACTUAL
		int valor = 0;
		if(jugador == 1){
			valor = especial_lvl_P1;
			
			if(especial_lvl_P1 > 0){
				especial_P1 -= especial_lvl_P1 *100;
			}
			SetEspecialValue(1, especial_P1);
		}
		if(jugador == 2){
			valor = especial_lvl_P2;
			
			if(especial_lvl_P2 > 0){
				especial_P2 -= especial_lvl_P2 *100;
			}
			SetEspecialValue(2, especial_P2);
		}
		return valor;
	}
	
	////////////////////////////////
	/////// CONTROL DE CÁMARAS /////
	////////////////////////////////
	/// FUNCIONES PARA ACTIVAR Y DESACTIVAR CÁMARA DE REFERI
	public void PresentarJugadores () { //INICIO DEL MATCH/
		// Each camera method selects one ControlCamaraPelea position: the stage rotation, the VS
		// view, or one player's victory view.
		camara_Pelea.CambiarCamara(ControlCamaraPelea.PosicionesCamara._01_rotacionEscenario);
	}

	public void UsarCamaraVS () { //COMBATE
		camara_Pelea.CambiarCamara(ControlCamaraPelea.PosicionesCamara._02_posicionVS);
	}

	public void EnfocarJugador (int jugador) { //ANIMACIONES ESPECIALES Y DE DERROTA
		// Any other player number leaves the camera unchanged.
		if (jugador == 1) camara_Pelea.CambiarCamara(ControlCamaraPelea.PosicionesCamara._05_posicionPlayer1_Victoria);
		else if (jugador == 2) camara_Pelea.CambiarCamara (ControlCamaraPelea.PosicionesCamara._08_posicionPlayer2_Victoria);
	}

	/////////////////////////////////////////////////
	//////// CONTROL DEL MENÚ DE PAUSA //////////////
	/////////////////////////////////////////////////
	public void OnDirectionChanged ( int p_NuevaDireccion ){
		// Directions 1 or 7 step back and 3 or 5 step forward; with two entries both wrap, so from
		// 0 either way gives 1. The selected holder is drawn at 4.6, the other at 4.190293.
		if(boton_Start){
			if(p_NuevaDireccion == 1 || p_NuevaDireccion == 7){
				if(indiceSeleccion-1 < 0)
					indiceSeleccion = 1;
				else 
					indiceSeleccion -=1;
			}
			if(p_NuevaDireccion == 3 || p_NuevaDireccion == 5){
				if(indiceSeleccion+1 > 1)
					indiceSeleccion = 0;
				else 
					indiceSeleccion +=1;
			}
			
			if(indiceSeleccion == 0){
				menu_Pausa_Continuar_Holder.transform.localScale = new Vector3(4.6f, 4.6f, 4.6f);
				menu_Pausa_Salir_Holder.transform.localScale = new Vector3(4.190293f, 4.190293f, 4.190293f);
			}if(indiceSeleccion == 1){
				menu_Pausa_Continuar_Holder.transform.localScale = new Vector3(4.190293f, 4.190293f, 4.190293f);
				menu_Pausa_Salir_Holder.transform.localScale = new Vector3(4.6f, 4.6f, 4.6f);
			}
		}
	}

	public void OnButtonDown ( string boton ){
		if(boton_Start){
			// Accept on entry 0 resumes through BotonStart, on entry 1 leaves through Salir;
			// Regresar only logs.
			if ( boton == boton_Aceptar ){
				Debug.Log( "<color=\"#00FF00\"> Aceptar </color> \n" );
				if(indiceSeleccion == 0){
					BotonStart();
				}else if(indiceSeleccion == 1){
					Salir();
				}
			}
			
			if( boton == boton_Regresar ){
				Debug.Log( "<color=\"#FF0000\"> Regresar </color> \n" );
			}
		}
	}
	public void BotonStart(){
		// The flag flips in every mode, but the menu, controls, pause state and time scale change
		// only in a game that is neither server nor client.
		boton_Start = !boton_Start;
		if (!Network.isClient && !Network.isServer) {
			if (boton_Start) {
				Debug.LogWarning ("{Modo Pausa esta Encendido}");
				
				indiceSeleccion = 0;
				JuegoPrincipal.GetComponent<JuegoPrincipalController>().setPausa (true);
				SwitchControlesMovilMovimiento(false);
				menu_Pausa.SetActive(boton_Start);
				// The earlier time scale is saved so that resuming restores it.
				lastTimeScale = Time.timeScale;
				Time.timeScale = 0f;
			}
			if (!boton_Start) {
				Debug.LogWarning ("[Modo Pausa esta Apagado]");
				JuegoPrincipal.GetComponent<JuegoPrincipalController>().setPausa (false);
				SwitchControlesMovilMovimiento(true);
				menu_Pausa.SetActive(boton_Start);
				Time.timeScale = lastTimeScale;
			}
		}
	}

	public void SetEspecial(int jugador, bool valor){
		if(valor){
			// Slow motion starts only when ControlCamaraPelea reports the players closer than 0.1,
			// and it ends duracion_SlowMotion (1.1 s) later; turning the special off returns to
			// the VS camera.
			if(camara_Pelea.GetPorcentajeDistanciaEntreJugadores() < .1f){
				Debug.Log("<color=\"#FFFF00\"> "+ camara_Pelea.GetPorcentajeDistanciaEntreJugadores() +" </color> \n" );
				inicio_SlowMotion = Time.time +duracion_SlowMotion;
				activa_SlowMotion = true;
			}
		}else{
			camara_Pelea.CambiarCamara(ControlCamaraPelea.PosicionesCamara._02_posicionVS);
		}

	}
	
	public void Salir(){
		// Pausing sets the time scale to 0, so it is put back to 1 before leaving.
		Time.timeScale = 1f;
		JuegoPrincipal.GetComponent<JuegoPrincipalController>().RegresarAlMenuPrincipal();
	}

	/// <summary>
	/// RPC run on the peers that ReducirVida's server branch sends to. It repeats the local steps
	/// so their bars, meters, combos and result follow the server, while each peer makes its own
	/// comment roll.
	/// </summary>
	[RPC]
	void ReducirVidaCliente (int numeroJugador, float restaVida) {
		//Según el jugador al que se le restará vida
		if (numeroJugador == 1) {
			//Si la vida es menor a cero, el valor de la vida será cero.
			if ((vidaP1 - restaVida) < 0) vidaP1 = 0;
			else{
				vidaP1 -= restaVida;
			}
			//CONTROL ESTÉTICO DE LAS BARRAS DE VIDA:
			contenedorVidaP1.transform.localScale = new Vector3 (1, 1, vidaP1);
			
			//PLUGINS
			//CONTADOR DEL MEDIDOR ESPECIAL
			especial_P2 += incrementoEspecial;
			SetEspecialValue(2, especial_P2);
			
			//Medidor de COMBO		
			if((combo_LastHitTime_P1 + combo_Tolerancia) > Time.time){
				//Combo
				combo_indice_P1++;
				HitCombo(combo_indice_P1, 1);
				//si el jugador está haciendo combos rápido, enciende efecto.				
				SwitchEstelas(2,true);
			}else{
				//Normal
			}
			combo_LastHitTime_P1 = Time.time;
		}
		
		//Según el jugador al que se le restará vida
		if (numeroJugador == 2) {
			//Si la vida es menor a cero, el valor de la vida será cero.
			if ((vidaP2 - restaVida) < 0) vidaP2 = 0;
			else{
				vidaP2 -= restaVida;
			}
			//CONTROL ESTÉTICO DE LAS BARRAS DE VIDA:
			contenedorVidaP2.transform.localScale = new Vector3 (1, 1, vidaP2);
			
			//PLUGINS
			//CONTADOR DEL MEDIDOR ESPECIAL
			especial_P1 += incrementoEspecial;
			SetEspecialValue(1, especial_P1);	
			
			//Medidor de COMBO		
			if((combo_LastHitTime_P2 + combo_Tolerancia) > Time.time){
				//Combo
				combo_indice_P2++;
				HitCombo(combo_indice_P2, 2);
				//si el jugador está haciendo combos rápido, enciende efecto.
				SwitchEstelas(1, true);
			} else {
				//Normal
			}
			combo_LastHitTime_P2 = Time.time;
		}
		
		//COMENTARIOS
		if(ultimoComentario < Time.time && Random.Range(0f,1f) < frecuenciaImpactos) NuevoComentario();
		EvaluarGanador();
	}
}
