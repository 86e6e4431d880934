/*
 * Debug helper driven by keys: 1 and 2 shift the GUI material's main texture horizontally, 3
 * toggles the mobile controls, and keypad minus and plus move two health values within 0 to 100.
 * Every change is written into the z scale of that player's container, and reducirVida applies
 * outside damage the same way.
 */
using UnityEngine;

public class ApagarGUIs : MonoBehaviour {
	
	public Material materialGUIs;
	public GameObject controlesMobil;
	public GameObject contenedorVidaP1;
	public GameObject contenedorVidaP2;
	
	/// <summary>
	/// The first press of 3 sets this false and hides the controls.
	/// </summary>
	private bool activo = true;
	private float vidaP1;
	private float vidaP2;
	
	// Use this for initialization
	void Start () {
		vidaP1 = 100.0f;
		vidaP2 = 100.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Alpha1)){
			materialGUIs.SetTextureOffset("_MainTex",new Vector2(0.25f,0));
		}
		if (Input.GetKeyDown(KeyCode.Alpha2)){
			materialGUIs.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		}
		if (Input.GetKeyDown(KeyCode.Alpha3)){
			activo=!activo;
			controlesMobil.SetActive(activo);
		}
		// Player 1 uses GetKey, so holding the key changes health by 1 every frame; player 2 uses
		// GetKeyDown, so one step per press.
		if (Input.GetKey(KeyCode.KeypadMinus)){
			if (vidaP1-1 < 0){
				vidaP1 = 0.0f;
			}
			else{
				vidaP1 = vidaP1-1;
			}
			contenedorVidaP1.transform.localScale = new Vector3(1,1,vidaP1);
		}
		if (Input.GetKeyDown(KeyCode.KeypadMinus)){
			if (vidaP2-1 < 0){
				vidaP2 = 0.0f;
			}
			else{
				vidaP2 = vidaP2-1;
			}
			contenedorVidaP2.transform.localScale = new Vector3(1,1,vidaP2);
		}
		
		if (Input.GetKey(KeyCode.KeypadPlus)){
			if (vidaP1+1 > 100){
				vidaP1 = 100;
			}
			else{
				vidaP1 = vidaP1+1;
			}
			contenedorVidaP1.transform.localScale = new Vector3(1,1,vidaP1);
		}
		if (Input.GetKeyDown(KeyCode.KeypadPlus)){
			if (vidaP2+1 > 100){
				vidaP2 = 100;
			}
			else{
				vidaP2 = vidaP2+1;
			}
			contenedorVidaP2.transform.localScale = new Vector3(1,1,vidaP2);
		}
	}
	
	/// <summary>
	/// Player numbers other than 1 or 2 are ignored; damage past zero clamps, e.g. 30 minus 45
	/// gives 0.
	/// </summary>
	public void reducirVida(int numeroJugador, float restaVida){
		if (numeroJugador == 1){
			if (vidaP1-restaVida < 0){
				vidaP1 = 0.0f;
			}
			else{
				vidaP1 = vidaP1 - restaVida;
			}
			contenedorVidaP1.transform.localScale = new Vector3(1,1,vidaP1);
		}
		if (numeroJugador == 2){
			if (vidaP2-restaVida < 0){
				vidaP2 = 0.0f;
			}
			else{
				vidaP2 = vidaP2 - restaVida;
			}
			contenedorVidaP2.transform.localScale = new Vector3(1,1,vidaP2);
		}
	}
}
