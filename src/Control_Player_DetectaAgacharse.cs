using UnityEngine;

/// <summary>
/// Reports a tilt only when the x reading both changed by more than deltaLimit since the previous
/// sample and is past deltaInclination, so slow drift or small jolts read as 0.
/// </summary>
public class Control_Player_DetectaAgacharse : MonoBehaviour {

	public Vector2 acelerometro;			// Recibe de Control_Player.
	private Vector2 acelerometroAnterior;	// Lectura anterior del acelerometro.
	private float tiempoAcumulado;			// Acumula el tiempo para obtener un deltatiempo.
	private float delta;					// Es la diferencia entre un dato nuevo y uno obtenido en un intervalo de tiempo.
	private string agacho = "";				// Guarda lo que el luchador esta haciendo con el celular.

	public int status;						// Da el status del celular (no use, agacho o levanto).
	private float deltaLimit = 0.4f;		// Sensitividad de acelerometro. Cambiar en Editor a elegancia.
	private float deltaInclination = 0.5f;	// Inclinacion minima del celular. Depende de los controles.
	public float tiempoMuestreo = 0.2f;		// Tiempo de muestreo en segundos. Depende de los controles.
	void Start () {
		acelerometroAnterior = acelerometro;
	}
	void Update () {
		//Muestrea datos cada dt segundos
		tiempoAcumulado += Time.deltaTime;

		// Sampling only every tiempoMuestreo seconds makes delta a change over about 0.2 s, e.g. x
		// going 0.0 to 0.5 gives delta 0.5, above 0.4 and past 0.5 incline is needed too.
		if(tiempoAcumulado > tiempoMuestreo){
			tiempoAcumulado = 0;
			acelerometroAnterior = acelerometro;
			acelerometro.x = -Input.acceleration.x;
			acelerometro.y = -Input.acceleration.y;
		}

		// Delta is recomputed every frame but only changes on a sample, so a status holds for the
		// whole interval until the next sample.
		delta = acelerometro.x - acelerometroAnterior.x;

		if (delta > deltaLimit && acelerometro.x > deltaInclination){
			//El celular subio	
			status = -1;
		}
		else if (delta < -deltaLimit && acelerometro.x < -deltaInclination){
			//El celular bajo
			status = 1;
		}
		else{
			//El celular no se movio
			status = 0;
		}
	}
}
