using UnityEngine;

/// <summary>
/// Moves a fighter from axis input, always turns it toward the enemy, and clamps it inside the box
/// given by the two arena corner transforms.
/// </summary>
public class Control_Player_Movimiento : MonoBehaviour {

	public Transform limInfIzq;				// Limite de la arena inferior izquierda.
	public Transform limSupDer;				// Limite de la arena superior derecha.
	public GameObject enemigo;				// Game object del enemigo.
	public ComboSystem comboController;		// El ComboController.
	
	public int player = 1;					// 1 es default, 2 es para VS 2 players.

	public float velocidad = 10.0f;			// Velocidad con la que se mueve el jugador.
	public float limInfPlayer2 = 0.5f;		// Distancia minima con el enemigo.
	public float limSupPlayer2 = 4.0f;		// Distancia maxima antes de que el jugador se pare.

	private float enX;
	private float enY;

	//Para evitar que se acerque muy cerca del enemigo.
	private int avanza = 1;
	private int retrocede = 1;

	/// <summary>
	/// Requires comboController for player 1 and enemigo plus both limits set in the scene; any of
	/// them empty throws every frame.
	/// </summary>
	void Update () {
		
		// Checa a que ComboSystem hay que hacerle caso.
		switch (player) {

			// 1 es default, 2 es para VS 2 players.
		case 1:
			enX = comboController.GetAxis("Vertical");
			enY = comboController.GetAxis("Horizontal");
			break;
		case 2:
			//Movimiento para player 2, siempre da prioridad al player 1. (Ambos teclados son viables para test).
			enX = (Input.GetKey("k")) ? 1 :((Input.GetKey("i")) ? -1 : 0);
			enY = (Input.GetKey("j")) ? 1 :((Input.GetKey("l")) ? -1 : 0);
			break;

		}

		//Si la distancia entre los peleadores es de tal que el y es mayor a cero, el player no avanza.
		avanza = (Vector3.Distance(gameObject.transform.position, enemigo.transform.position) < limInfPlayer2 && enY > 0)? 0 : 1;
		// Backward movement is cut when farther than limSupPlayer2, keeping the pair within 4
		// units by default.
		retrocede = (Vector3.Distance(gameObject.transform.position, enemigo.transform.position) > limSupPlayer2 && enY < 0)? 0 : 1;
		
		//Desplaza el objeto
		gameObject.transform.Translate(enX * -1 * velocidad * Time.deltaTime, 0, enY * avanza * retrocede * velocidad * Time.deltaTime, Space.Self);
		
		//Voltea al jugador para que mire al enemigo.
		transform.LookAt(enemigo.transform.position, Vector3.up);
		
		
		//Iguala la posicion con los limites de la arena.
		if (transform.position.x > limSupDer.position.x){
			// Clamping runs after Translate and LookAt, so the final position each frame never
			// leaves the arena box on x or z.
			transform.position = new Vector3(limSupDer.position.x, transform.position.y, transform.position.z);
		}
		if (transform.position.x < limInfIzq.position.x){
			transform.position = new Vector3(limInfIzq.position.x, transform.position.y, transform.position.z);
		}
		if (transform.position.z > limSupDer.position.z){
			transform.position = new Vector3(transform.position.x, transform.position.y, limSupDer.position.z);
		}
		if (transform.position.z < limInfIzq.position.z){
			transform.position = new Vector3(transform.position.x, transform.position.y, limInfIzq.position.z);
		}
	}
}
