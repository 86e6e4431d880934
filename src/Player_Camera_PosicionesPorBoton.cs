/*
 * Turns button-name messages into camera changes on Camara_ControlTransiciones; the bool overloads
 * wrap around the position list, while Y jumps straight to index 0.
 */
using UnityEngine;

public class Player_Camera_PosicionesPorBoton : MonoBehaviour {
	public GameObject camera; //referecnia cámara

	void OnButtonDown(string buttonName){ //Botonoes
		if (buttonName == "X") {
			camera.GetComponent<Camara_ControlTransiciones> ().CambiarCamara (false); //Retrocede
		}
		if (buttonName == "Y") {
			camera.GetComponent<Camara_ControlTransiciones> ().CambiarCamara (0); //Posicion VS
		}
		if (buttonName == "B") {
			camera.GetComponent<Camara_ControlTransiciones> ().CambiarCamara (true); //Avanza
		}
	 }
}
