/*
 * Runs the main menu in two stages, a language list and then a game-mode list, driven by
 * combo-system direction and button messages. The highlighted position lives in MainApp, reached
 * through the object tagged AppController: directions move it within the current list's range, and
 * the matching option objects are then enlarged. Accept on the language list stores the language,
 * opens the mode list and animates that language's submenu; accept or X on the mode list forwards
 * an option number to MainApp. The b_menu flags say which list is live, and recibeComboSystem
 * gates all input.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	
	public GameObject mainAppController;
	public GameObject menu_Idioma;
	public GameObject menu_ModosJuego;
	public GameObject GUI_PersonajesFondo;
	public GameObject GUI_Logo;
		
	public Texture2D[] 	BG_ImagenesJugadores;	
	
	public GameObject logoFx3;
	public GameObject menuEspanol, menuIngles;
	
	private int miIdioma;
	
	private bool b_menuIdioma = false;
	private bool b_menuModoJuego = false;
	
	public GameObject scale_Spanish;
	public GameObject scale_English;
	public GameObject scale_Historia;
	public GameObject scale_JuegoRapido;
	public GameObject scale_Creditos;
	public GameObject scale_Contra;
	public GameObject scale_History;
	public GameObject scale_QuickGame;
	public GameObject scale_Credits;
	public GameObject scale_Versus;
	private float scale_Unselected = 0.8f;
		/// <summary>
		/// Normal option scale; scale_Selected (1.3) marks the highlighted option, and each
		/// highlight pass sets every option of the live list to one of these two.
		/// </summary>
		private float scale_Base = 1.0f;
	private float scale_Selected = 1.3f;
	/// <summary>
	/// While false, OnDirectionChanged and OnButtonDown do nothing; it is cleared once
	/// SeleccionarOpcion accepts an option.
	/// </summary>
	public bool recibeComboSystem = false;
	
	public string boton_Aceptar = "A";
	public string boton_Regresar = "B";
	
	// Use this for initialization
	void Start () {
		// A missing controller is only logged, yet every later MainApp call goes through this
		// reference.
		mainAppController=GameObject.FindGameObjectWithTag("AppController");
		if (!mainAppController) {
			Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
		}
		recibeComboSystem = true;
	}
	
	public void EnableMenuIdioma(){
		menu_Idioma.SetActive(true);
		b_menuIdioma = true;
		menu_ModosJuego.SetActive(false);
		b_menuModoJuego = false;		
		recibeComboSystem = true;
		// Passes 1 to MainApp's menu index setter, the same start value EnableMenuModosJuego uses.
		mainAppController.GetComponent<MainApp>().setCombSys_IndiceMenu(1);
	}
	
	public void EnableMenuModosJuego(){
		// All eight option objects return to base scale, so nothing is enlarged until a direction
		// arrives.
		scale_Historia.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_History.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_JuegoRapido.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_QuickGame.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_Creditos.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_Credits.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_Contra.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		scale_Versus.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
		menu_Idioma.SetActive(false);
		b_menuIdioma = false;
		menu_ModosJuego.SetActive(true);
		b_menuModoJuego = true;
		// Read after seleccionarIdioma has stored the new choice, so miIdioma already holds it.
		miIdioma = mainAppController.GetComponent<MainApp>().getIdioma();
		recibeComboSystem = true;
		mainAppController.GetComponent<MainApp>().setCombSys_IndiceMenu(1);
	}
	
	/// <summary>
	/// Order matters: setIdioma must run before EnableMenuModosJuego, which copies the language
	/// into the miIdioma read by the switch. Input is turned off first but EnableMenuModosJuego
	/// turns it back on, so it ends true. A language other than 1 or 2 shows neither submenu while
	/// the logo still animates.
	/// </summary>
	public void seleccionarIdioma(int p_Seleccion){
		recibeComboSystem = false;
		mainAppController.GetComponent<MainApp>().setIdioma(p_Seleccion);
		EnableMenuModosJuego();
		switch(miIdioma){
			case 1:
				menuEspanol.SetActive(true);
				menuEspanol.GetComponent<MenuAnimaSubElementos>().Animar();
				break;
			case 2:
				menuIngles.SetActive(true);
				menuIngles.GetComponent<MenuAnimaSubElementos>().Animar();
				break;
		}
		logoFx3.animation.Play();
	}
	
	/// <summary>
	/// Maps 1 to 7 onto MainApp's selection calls and returns true for any of them; other values
	/// call nothing and return false. Input is then set to the opposite of the result, so an
	/// accepted option stops further combo input.
	/// </summary>
	public bool SeleccionarOpcion(int p_Seleccion){
		bool resultado = false;
		if (p_Seleccion == 1){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_Creditos();
			resultado = true;
		}
		if (p_Seleccion == 2){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_Personalizacion();
			resultado = true;
		}
		if (p_Seleccion == 3){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_Tienda();
			resultado = true;
		}
		if (p_Seleccion == 4){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_Historia();
			resultado = true;
		}
		if (p_Seleccion == 5){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_Supervivencia();
			resultado = true;
		}
		if (p_Seleccion == 6){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_JuegoVS_Local();
			resultado = true;
		}
		if (p_Seleccion == 7){
			mainAppController.GetComponent<MainApp>().SetBtnSelection_JuegoVS_Online();
			resultado = true;
		}
		recibeComboSystem = !resultado;
		return resultado;
	}
	
	public void OnDirectionChanged(int p_NuevaDireccion) {
		if (recibeComboSystem){
			// Directions 1 and 7 call the setter with false and 3 and 5 with true; the last two
			// arguments are 1 and the option count, 2 for languages and 3 for modes. Other
			// directions only redraw the highlight.
			if (p_NuevaDireccion == 1 || p_NuevaDireccion == 7){
				if (b_menuIdioma){
					mainAppController.GetComponent<MainApp>().setCombSys_IndiceMenu(false, 1, 2);
				}
				if (b_menuModoJuego){
					mainAppController.GetComponent<MainApp>().setCombSys_IndiceMenu(false 	, 1, 3);
				}
			}
			
			if (p_NuevaDireccion == 3 || p_NuevaDireccion == 5){
				if (b_menuIdioma){
					mainAppController.GetComponent<MainApp>().setCombSys_IndiceMenu(true, 1, 2);
				}
				if (b_menuModoJuego){
					mainAppController.GetComponent<MainApp>().setCombSys_IndiceMenu(true, 1, 3);
				}
			}
			
			// Read back after the change and used to redraw the highlight; e.g. index 2 in the
			// language list enlarges scale_English to 1.3 and resets scale_Spanish to 1.0.
			int indice_Actual = mainAppController.GetComponent<MainApp>().getCombSys_IndiceMenu(); 
			
    		if (b_menuIdioma){
				if (indice_Actual == 1){
					scale_English.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Spanish.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
				}
				if (indice_Actual == 2){
					scale_English.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_Spanish.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
				}
			}
			// Each option is a pair of objects scaled alike; an index with no matching branch
			// leaves all scales unchanged.
			if (b_menuModoJuego){
				if (indice_Actual == 1){
					scale_Historia.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_History.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_JuegoRapido.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_QuickGame.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Creditos.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Credits.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Contra.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Versus.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
				}
				if (indice_Actual == 2){
					scale_Historia.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_History.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_JuegoRapido.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_QuickGame.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);	
					scale_Creditos.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Credits.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Contra.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Versus.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
				}
				if (indice_Actual == 3){
					scale_Historia.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_History.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_JuegoRapido.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_QuickGame.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);	
					scale_Creditos.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_Credits.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_Contra.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Versus.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
				}
				if (indice_Actual == 4){
					scale_Historia.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_History.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_JuegoRapido.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_QuickGame.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Creditos.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Credits.transform.localScale = new Vector3(scale_Base,scale_Base,scale_Base);
					scale_Contra.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
					scale_Versus.transform.localScale = new Vector3(scale_Selected,scale_Selected,scale_Selected);
				}
			}
		}
	}
	
	public void OnButtonDown( string boton ) {
		if (recibeComboSystem){
			if( boton == boton_Aceptar) {
				Debug.Log( "<color=\"#00FF00\"> Aceptar </color> \n" );
				// Clearing the flag first keeps a repeated accept out of this branch;
				// seleccionarIdioma then opens the mode list.
				if (b_menuIdioma){
					b_menuIdioma = false;
					seleccionarIdioma(mainAppController.GetComponent<MainApp>().getCombSys_IndiceMenu());
					Debug.Log( "<color=\"#FFFF00\"> Idioma </color> \n" );
				}
				else{
					if (b_menuModoJuego){
						int indice_Actual = mainAppController.GetComponent<MainApp>().getCombSys_IndiceMenu();
						// Index 1 maps to option 4, 2 to 5 and 3 to 1; any other index keeps the
						// default 4.
						int numeroFuncion = 4;
						if (indice_Actual == 1){
							numeroFuncion = 4;
						}
						if (indice_Actual == 2){
							numeroFuncion = 5;
						}
						if (indice_Actual == 3){
							numeroFuncion = 1;
						}
						Debug.Log( "<color=\"#00FFFF\"> Opcion "+ numeroFuncion +" </color> \n" );
						// Options 4, 5 and 1 are all accepted, so this clears the mode flag, and
						// SeleccionarOpcion clears the input gate.
						b_menuModoJuego = !SeleccionarOpcion(numeroFuncion);
					}
				}
	        } else if( boton == "X") {
				if (b_menuModoJuego){
					Debug.Log( "<color=\"#FF9900\"> Opcion 6 (Modo VS Local) </color> \n" );
					b_menuModoJuego = !SeleccionarOpcion(6);
	        	}
			}
			// The back button is only logged and changes no state.
			if( boton == boton_Regresar) {
				Debug.Log( "<color=\"#FF0000\"> Regresar </color> \n" );	            
	    	}
		}
	}
}
