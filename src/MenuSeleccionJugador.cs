/*
 * Character select carousel over MainApp's full roster: directions step the selection with
 * wraparound, three slots show the previous, current and next face flags, and a large image shows
 * the current fighter art. Start reads the roster and language, shows the matching prompt text and
 * draws index 0; accept hands the chosen character and its index to MainApp.
 */
using UnityEngine;

public class MenuSeleccionJugador : MonoBehaviour {
	
	public GameObject mainAppController;
	public GameObject imagen_Jugador_Seleccionado; 
	/// <summary>
	/// Slots 0, 1 and 2 show previous, current and next; MostrarJugador needs all three assigned.
	/// </summary>
	public GameObject[] visualizadores = new GameObject[3];
	public GameObject texto_Seleccion_Esp;
	public GameObject texto_Seleccion_Eng;
	private GameObject[] roster;
	private int indice_Seleccionado = 0;
	private int indice_Ultimo;
	private int idiomaSeleccionado;
	public bool recibeComboSystem = false;
	
	public string boton_Aceptar = "A";
	public string boton_Regresar = "B";
	
	// Use this for initialization
	void Start () {
		mainAppController=GameObject.FindGameObjectWithTag("AppController");
		if (!mainAppController) {
			Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
		}
		roster = mainAppController.GetComponent<MainApp>().rosterCompleto;
		idiomaSeleccionado = mainAppController.GetComponent<MainApp>().getIdioma();
		// A language other than 1 or 2 leaves both prompt texts as they were.
		if (idiomaSeleccionado == 1){
			texto_Seleccion_Esp.SetActive(true);
			texto_Seleccion_Eng.SetActive(false);
		}
		else if (idiomaSeleccionado == 2){
			texto_Seleccion_Esp.SetActive(false);
			texto_Seleccion_Eng.SetActive(true);
		}
		// With one character this is 0, so all three slots show the same entry.
		indice_Ultimo = roster.Length-1;
		recibeComboSystem = true;
		MostrarJugador(indice_Seleccionado);
	}
	
	private void MostrarJugador(int indice){
		int indice_Anterior, indice_Sighuiente;
		
		// Neighbours wrap at both ends: with 5 characters and indice 0, previous is 4 and next is
		// 1; with indice 4, next is 0.
		if (indice-1 < 0 ){
			indice_Anterior = indice_Ultimo ;
		}
		else{
			indice_Anterior = indice-1;
		}
		if (indice+1 > indice_Ultimo ){
			indice_Sighuiente = 0;
		}
		else{
			indice_Sighuiente = indice+1;
		}
		
		visualizadores[0].renderer.material.mainTexture = roster[indice_Anterior].GetComponent<PropiedadesPersonaje>().Seleccion_FaceFlag;
		visualizadores[1].renderer.material.mainTexture = roster[indice].GetComponent<PropiedadesPersonaje>().Seleccion_FaceFlag;
		visualizadores[2].renderer.material.mainTexture = roster[indice_Sighuiente].GetComponent<PropiedadesPersonaje>().Seleccion_FaceFlag;
		imagen_Jugador_Seleccionado.renderer.material.mainTexture = roster[indice].GetComponent<PropiedadesPersonaje>().Seleccion_FighterArt;
	}
	
	public void ElegirAnterior(){
		if (indice_Seleccionado-1 >= 0){
			indice_Seleccionado -= 1;
		}
		else{
			indice_Seleccionado = indice_Ultimo;
		}
		MostrarJugador(indice_Seleccionado);
	}
	
	public void ElegirSiguiente(){
		if (indice_Seleccionado+1 <= indice_Ultimo){
			indice_Seleccionado += 1;
		}
		else{
			indice_Seleccionado = 0;
		}
		MostrarJugador(indice_Seleccionado);
	}
	
	public void Elegir(){
		mainAppController.GetComponent<MainApp>().ElegirJugadorParaHistoria(roster[indice_Seleccionado],indice_Seleccionado);
	}
	
	public void OnDirectionChanged(int p_NuevaDireccion) {
		if (recibeComboSystem){
	        // Directions 1 and 7 step back, 3 and 5 step forward, one step per call.
	        if (p_NuevaDireccion == 1 || p_NuevaDireccion == 7){
				ElegirAnterior();
			}
			if (p_NuevaDireccion == 3 || p_NuevaDireccion == 5){
				ElegirSiguiente();
			}
		}
	}
	
	public void OnButtonDown( string boton ) {
		if (recibeComboSystem){
			if( boton == boton_Aceptar) {
	            Debug.Log( "<color=\"#00FF00\"> Aceptar </color> \n" );
				Elegir();	        
	        }
			// Back is only logged.
			if( boton == boton_Regresar) {
	            Debug.Log( "<color=\"#FF0000\"> Regresar </color> \n" );	            
	        }
		}
    }
}
