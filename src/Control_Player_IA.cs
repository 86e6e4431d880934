/*
 * Drives a fighter through its ComboSystem on the same GameObject by feeding it synthetic stick
 * vectors and button names, as a player's input would. Start reads the game mode from the MainApp
 * on the object tagged "AppController" and fixes the signs of the four step values. Movement calls
 * then send a Vector2 with one of those steps. Strike calls send a button down and up together.
 * Guard and super send only down or only up, so they must be called in pairs.
 */
using UnityEngine;

public class Control_Player_IA : MonoBehaviour {
	
	public bool humano;
	public bool avanzar;
	public bool Player2;
	
	private GameObject mainAppController;
	private int modoDeJuego;

	/// <summary>
	/// Each of these is +1 or -1 once Start has run. neutral is never changed, so it stays 0 and
	/// fills the unused axis of each vector.
	/// </summary>
	private int delante = 0;
	private int atras = 0;
	private int izquierda = 0;
	private int derecha = 0;
	private int neutral = 0;

	/// <summary>
	/// Example: a human Player2 in mode 3 gets delante -1 and atras 1. Any other human gets delante
	/// 1 and atras -1. A non-human gets the same signs as the mode 3 Player2 case. Before Start
	/// runs, every vector sent is zero.
	/// </summary>
	void Start () {
		mainAppController = GameObject.FindGameObjectWithTag("AppController");
		modoDeJuego = mainAppController.GetComponent<MainApp>().GetModoJuego();
		if (humano){
			if (modoDeJuego == 3 && Player2){ 	// ---- 3: VS P2
				delante = -1;
				atras = 1;
				izquierda = -1;
				derecha = 1;
			} else {	// ----------- Aquí NO es el VS P2
				delante = 1;
				atras = -1;
				izquierda = 1;
				derecha = -1;
			}
		} else {	// ----------- IA es el Jugador 1 o Jugador2, caminan al revés
			delante = -1;
			atras = 1;
			izquierda = -1;
			derecha = 1;
		}
	}

	void Update () {
	
	}
	
	// ------------------------- ACCIONES
	public void Avanzar() {	// 1
		// A human outside mode 3 sends (1, 0) here, and an AI fighter sends (-1, 0).
		gameObject.GetComponent<ComboSystem>().PositionXY_IA(new Vector2(delante, neutral));
	}

	public void Retroceder() {	// 1
		gameObject.GetComponent<ComboSystem>().PositionXY_IA(new Vector2(atras, neutral));
	}

	public void Izquierda() {	// 2
		gameObject.GetComponent<ComboSystem>().PositionXY_IA(new Vector2(neutral, izquierda));
	}

	public void Derecha() {	// 2
		gameObject.GetComponent<ComboSystem>().PositionXY_IA(new Vector2(neutral, derecha));
	}

	public void AvanceRapido() {
	}
	
	public void FlanquearIzquieda() {
	}
	
	public void FlanquearDerecha() {
	}
	
	public void Quieto() {	// 3
		gameObject.GetComponent<ComboSystem>().PositionXY_IA(new Vector2(neutral, neutral));
	}
	
	public void SoltarControl() {
	}
	
	// ------------------------- GOLPES
	public void RightJab() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#FF3333\">(B)</color></color> \n");
		// Down and up are sent back to back, so each strike acts as a single tap.
		gameObject.GetComponent<ComboSystem>().SetButtonDown_IA("B_2");
		gameObject.GetComponent<ComboSystem>().SetButtonUp_IA("B_2");
	}
	
	public void LeftJab() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#33CC00\">(A)</color></color> \n");
		gameObject.GetComponent<ComboSystem>().SetButtonDown_IA("A_2");
		gameObject.GetComponent<ComboSystem>().SetButtonUp_IA("A_2");
	}
	
	public void RightHook() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#FFCC33\">(Y)</color></color> \n");
		gameObject.GetComponent<ComboSystem>().SetButtonDown_IA("Y_2");
		gameObject.GetComponent<ComboSystem>().SetButtonUp_IA("Y_2");
	}
	
	public void LeftHook() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#0066FF\">(X)</color></color> \n");
		gameObject.GetComponent<ComboSystem>().SetButtonDown_IA("X_2");
		gameObject.GetComponent<ComboSystem>().SetButtonUp_IA("X_2");
	}
	
	public void GuardUp() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#FF66FF\">(GUARDUP)</color></color> \n");
		// The button stays pressed until GuardDown releases it. SuperUp and SuperDown work the
		// same way with RB_2.
		gameObject.GetComponent<ComboSystem>().SetButtonDown_IA("LB_2");
	}

	public void GuardDown() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#5563FF\">(GUARDDOWN)</color></color> \n");
		gameObject.GetComponent<ComboSystem>().SetButtonUp_IA("LB_2");
	}
	
	public void SuperUp() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#F00F62\">(SUPERUP)</color></color> \n");
		gameObject.GetComponent<ComboSystem>().SetButtonDown_IA("RB_2");
	}
	
	public void SuperDown() {
		Debug.Log("<color=\"#6666FF\"> IA: <color=\"#F00F62\">(SUPERUDOWN)</color></color> \n");
		gameObject.GetComponent<ComboSystem>().SetButtonUp_IA("RB_2");
	}
}
