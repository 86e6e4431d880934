using UnityEngine;

/// <summary>
/// Keeps this object at the midpoint of both players and zooms the following camera by their
/// separation.
/// </summary>
public class Camara_CalculaCentroJugadores : MonoBehaviour {
	private float distanciaEntreJugadores;

	public GameObject posicionVS; //referencia a la cámara

	public Transform jugador1;
	public Transform jugador2;
	public Vector3 posicionFinal;
	public Vector3 rotacionFinal;
	public float nuevaAltura;
	private float nuevaDistancia = 1f;
	public float maximaDistanciaEntreJugadores = 5.5f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		distanciaEntreJugadores = Vector3.Distance (jugador1.position, jugador2.position);
		//Calcular nueva altura de camara en ange a distancia entre players
		nuevaAltura = distanciaEntreJugadores* 1.3f /maximaDistanciaEntreJugadores;
		//Calcular nueva distancia de camara en ange a distancia entre players
		nuevaDistancia = 1 + distanciaEntreJugadores*1;
		//Nueva perspectiva
		posicionVS.GetComponent<SmoothFollow_cs> ().NuevaPerspectiva (nuevaDistancia,nuevaAltura);
		//colocar esta camara en el centroide de los jugadores
		posicionFinal = new Vector3 ((jugador1.position.x + jugador2.position.x) / 2, (jugador1.position.y + jugador2.position.y) / 2, (jugador1.position.z + jugador2.position.z) / 2);
		transform.position = posicionFinal;
		// Facing jugador2 lines this object up along the axis between the players.
		transform.LookAt (jugador2, Vector3.up);


	}
}
