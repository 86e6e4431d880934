/*
 * Holds inspector references to five holder objects, a GUI camera object and the numeros array,
 * which starts with three empty slots.
 */
using UnityEngine;

public class Camera_GUI : MonoBehaviour {

	public GameObject _holder_number3;
	public GameObject _holder_number2;
	public GameObject _holder_number1;
	public GameObject _holder_fight;
	public GameObject _holder_ko;

	public GameObject GUICamera;
	
	public GameObject[] numeros = new GameObject[3];

	// Use this for initialization
	void Start () {
	
	}
	
	void SetActiveComponentes(bool estado)
	{
	}

	public void OcultaNumerosCuenta(){

	}

}
