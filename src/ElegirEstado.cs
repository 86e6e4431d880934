/*
 * On the first Update, reads getVictoria from ControlDesconectar and shows either the victory or
 * the defeat object, then clears hola so later frames do nothing.
 */
using UnityEngine;

public class ElegirEstado : MonoBehaviour {
	public GameObject ControlDesconectar;
	public GameObject Victoria;
	public GameObject Derrota;
	public bool Resultado;
	public bool hola = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(hola == true){
				Resultado = ControlDesconectar.GetComponent<ControlDesconectar>().getVictoria();

			if(Resultado == true){	
				Debug.Log("Victoria");

			} else {
				Debug.Log("Derrota");
			}
			if(Resultado == true){
				Victoria.SetActive (true);

			} else {
				Derrota.SetActive (true);
			}

			// Setting hola back to true shows the result again.
			hola = false;
		}
	}
}
