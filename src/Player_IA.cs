/*
 * Drives a computer-controlled fighter through Control_Player_IA while activo is true. Each frame
 * a timed movement picker alternates advancing with random sidesteps or retreats, an attack picker
 * throws random punches, guards or supers only at the closest distance, and a distance bucket is
 * refreshed from the referee's fight camera. Movement and attack read the distance from the
 * previous frame, since maquina_distancia runs last.
 */
using UnityEngine;

public class Player_IA : MonoBehaviour {
	public enum Movimiento {
		evadir,
		avanzar,
		quieto,
		retroceder
		}
	public enum Ataque {
		esperar,
		esquivar,
		defenderse,
		enCombo,
		golpear
		}
	public enum ComportamientoGeneral {
		intro,
		enCombate,
		atacando,
		impacto,
		evaluarJuego,
		finDeRound
		}
	public enum EstadoPeleador {
		seguro,
		ventaja,
		enPeligo,
		vitorioso,
		derrotado,
		finDeRound
		}
	public enum VidaJugador {
		completo,
		saludable,
		herido,
		peligro,
		muerto,
		intentarDeNuevo
		}
	public enum Distancia {
		muyLejos,
		lejos,
		medio,
		cerca,
		muyCerca
		}
	
	public Control_Player_IA ia_controller;
	public Control_Player player_controller;
	public Control_Referi referi_controller;
	public bool activo;
	public Movimiento movimiento;
	public Ataque ataque;
	public ComportamientoGeneral comportamientoGeneral;
	public EstadoPeleador estadoPeleador;
	public VidaJugador vidaJugador;
	public Distancia distancia;
	private float r_distanciaEntreJugadores;
	/// <summary>
	/// Attack ticks still to skip while the guard is held; 0 allows a new choice.
	/// </summary>
	private int guardia = 0;
	private bool guardFlag = false;
	private bool superFlag = false;
	private float horaSiguienteAtaque;
	private float tiempoEntreAtaques = 0.3f;
	private float variacionTiempoEntreAtaque = 0.001f;
	
	private float timer = 0;
	/// <summary>
	/// Overwritten by the switch on the first frame, so the opening advance lasts 5 seconds, not 8.
	/// </summary>
	private int duracionAccion = 8;
	private int siguienteaccion = 3;
	private bool vieneDeAvanzar = false;
	
	// Use this for initialization
	void Start () {
		ia_controller = gameObject.GetComponent<Control_Player_IA>();
		// player_controller must be assigned in the inspector, since the referee is reached
		// through it.
		referi_controller = player_controller.controlReferi.GetComponent<Control_Referi>();
	}
	
	// Update is called once per frame
	void Update () {
		if (activo){
			maquina_movimiento();
			maquina_ataque();
			maquina_comportamientoGeneral();
			maquina_estadoPeleador();
			maquina_vidaJugador();
			maquina_distancia();
		}
	}
	
	/// <summary>
	/// timer counts seconds, and a new action is picked when it reaches duracionAccion. Until then
	/// the chosen action's call repeats every frame.
	/// </summary>
	private void maquina_movimiento(){
		timer +=  Time.deltaTime;
			
	  	if(timer >= duracionAccion){
	    	// After advancing (action 3 sets vieneDeAvanzar) the next pick is random among 0–3.
	    	// After any other action the next pick is advancing again.
	    	if (vieneDeAvanzar){
	    		siguienteaccion = Random.Range( 0, 4);
	    	}
			else{
			    siguienteaccion = 3;
    		}
			timer = 0.0f;
  		}
		
		switch (siguienteaccion){
			case 0:
				ia_controller.Derecha();
				vieneDeAvanzar = false;
				duracionAccion = 2;
				break;
			case 1:
				ia_controller.Izquierda();
				vieneDeAvanzar = false;
				duracionAccion = 2;
				break;
			case 2:
				ia_controller.Retroceder();
				vieneDeAvanzar = false;
				duracionAccion = 3;
				break;
			case 3:
				// At the closest distance the advance becomes standing still, though the action
				// still counts as advancing.
				if (distancia != Distancia.muyCerca){
					ia_controller.Avanzar();
				}
				else{
					ia_controller.Quieto();
				}
				vieneDeAvanzar = true;
				duracionAccion = 5;
				break;
		}
	}
	
	private void maquina_ataque(){
		if (distancia == Distancia.muyCerca){
			if (Time.time > horaSiguienteAtaque){
				if (guardia == 0){
					if (guardFlag){
						ia_controller.GuardDown();
						guardFlag=false;
					}
					// A super started on one tick is released on the next tick at close range.
					if (superFlag){
						ia_controller.SuperDown();
						superFlag=false;
					}
					// Cases 6 to 9 repeat 0 to 3, so each punch has a 2 in 10 chance and guard and
					// super 1 in 10 each.
					int eleccion = Random.Range( 0, 10);
					switch (eleccion){
						case 0: ia_controller.LeftHook(); break;
						case 1: ia_controller.RightHook(); break;
						case 2: ia_controller.RightJab(); break;
						case 3: ia_controller.LeftJab(); break;
						case 4: guardFlag=true; 
								ia_controller.GuardUp(); 
								// Integer Random.Range excludes the upper bound, so 2 to 4
								// following ticks are skipped with the guard up, about 0.6 to 1.2
								// seconds; the guard is then lowered before the next pick.
								guardia = Random.Range( 2, 5);
								break;
						case 5: ia_controller.SuperUp(); 
								superFlag=true; 
								break;
						case 6: ia_controller.LeftHook(); break;
						case 7: ia_controller.RightHook(); break;
						case 8: ia_controller.RightJab(); break;
						case 9: ia_controller.LeftJab(); break;
					}
				}else{
					guardia--;
				}
				// Next tick in 0.3 seconds give or take 0.001, whether an attack was chosen or a
				// guard tick spent.
				horaSiguienteAtaque = Time.time + Random.Range( tiempoEntreAtaques-variacionTiempoEntreAtaque, tiempoEntreAtaques+variacionTiempoEntreAtaque);
			}
		}
	}
	
	private void maquina_comportamientoGeneral(){
		
	}
	
	private void maquina_estadoPeleador(){
		
	}
	
	private void maquina_vidaJugador(){
		
	}
	
	private void maquina_distancia(){
		r_distanciaEntreJugadores = referi_controller.camara_Pelea.GetPorcentajeDistanciaEntreJugadores();
		// Buckets the camera's distance ratio: below 0.04 is muyCerca, e.g. 0.06 gives cerca; 0.85
		// or more matches no branch and keeps the previous value.
		if (r_distanciaEntreJugadores < 0.04f ){
			distancia = Distancia.muyCerca;
		}
		else if (r_distanciaEntreJugadores < 0.08f){
			distancia = Distancia.cerca;
		}
		else if (r_distanciaEntreJugadores < 0.24f){
			distancia = Distancia.medio;
		}
		else if (r_distanciaEntreJugadores < 0.41f){
			distancia = Distancia.lejos;
		}
		else if (r_distanciaEntreJugadores < 0.85f){
			distancia = Distancia.muyLejos;
		}
	}
	
	
}
