/*
 * Lays out and wires the on-screen touch controls. Start finds the app controller and, if none is
 * assigned, the GUI camera, then caches its pixel width. SetListeners points every action button,
 * the pause button and the stick at messageListener. In the first Update, the right button, the
 * joystick and the S button slide in 0.1 world-unit steps until their screen positions reach
 * margins set by porcentajeSeparacion, and each layout flag is then cleared so this runs once.
 * SetColocacionFalse turns the layout off, and SetPropietario queues a stick recenter for the next
 * frame.
 */
using UnityEngine;

public class HUD_ControlesMovil : MonoBehaviour {
	
	public GameObject messageListener;
	public GameObject boton_A;
	public GameObject boton_B;
	public GameObject boton_X;
	public GameObject boton_Y;
	public GameObject boton_G;
	public GameObject boton_S;
	public GameObject boton_Stick;
	public GameObject boton_Pause;
	public GameObject botonRight;
	public GameObject joystickMovement;
	public Camera GameCamera;
	private float MovementLimitHorizontal;
	public float porcentajeSeparacion = 9f;
	private bool colocacion1 = true;
	private bool colocacion2 = true;
	private bool colocacion3 = true;
	private bool noPropietario;
	private DragJoystick dragJoystick;
	public bool ControlesPlayer1;
	private int modoDeJuego;
	private GameObject mainAppController;
	
	void Start () {
		mainAppController = GameObject.FindGameObjectWithTag("AppController");
		modoDeJuego = mainAppController.GetComponent<MainApp>().GetModoJuego();
		if(!GameCamera){
			GameCamera = GameObject.FindGameObjectWithTag ("GUICamera").GetComponent<Camera>();
		}
		// Screen width in pixels, used as the base for the layout margins.
		MovementLimitHorizontal = GameCamera.pixelWidth;
		
		dragJoystick = boton_Stick.GetComponent<DragJoystick>();
	}
	
	public void SetListeners () {
		boton_A.GetComponent<Collider_Button_String>().messageListener = messageListener;
		boton_B.GetComponent<Collider_Button_String>().messageListener = messageListener;
		boton_X.GetComponent<Collider_Button_String>().messageListener = messageListener;
		boton_Y.GetComponent<Collider_Button_String>().messageListener = messageListener;
		boton_S.GetComponent<Collider_Button_String>().messageListener = messageListener;
		boton_G.GetComponent<Collider_Button_String>().messageListener = messageListener;
		boton_Pause.GetComponent<Collider_Button_String>().messageListener = messageListener;
		
		boton_Stick.GetComponent<DragJoystick>().positionListener = messageListener;
	}
	
	void Update () {
		if(colocacion1){
			Vector3 posicionActual = GameCamera.WorldToScreenPoint(botonRight.transform.position);
			// Moves right until the button is within porcentajeSeparacion percent of the right
			// edge; a width of 1000 at 9 stops at x 910 or more.
			while(posicionActual.x < (MovementLimitHorizontal - ((porcentajeSeparacion*MovementLimitHorizontal)/100))){
				botonRight.transform.position += new Vector3(.1f,0,0);	
				posicionActual = GameCamera.WorldToScreenPoint(botonRight.transform.position);
			}
			colocacion1 = false;
		}
		if(colocacion2){
			Vector3 posicionActual = GameCamera.WorldToScreenPoint(joystickMovement.transform.position);
			// The joystick base and the stick move together until the base is at x 4 or less, and
			// then the stick's rest position is reset.
			while(posicionActual.x > 4){ 
				joystickMovement.transform.position += new Vector3(-.1f,0,0);
				boton_Stick.transform.position += new Vector3(-.1f,0,0);
				posicionActual = GameCamera.WorldToScreenPoint(joystickMovement.transform.position);
			}
			dragJoystick.resetPosition();
			colocacion2 = false;
		}
		if(colocacion3){
			Vector3 posicionActual = GameCamera.WorldToScreenPoint(boton_S.transform.position);
			// This margin is porcentajeSeparacion × 1.7 percent; a width of 1000 at 9 stops at x
			// 153 or less.
			while(posicionActual.x > (0 + (((porcentajeSeparacion*1.7)*MovementLimitHorizontal)/100))){
				boton_S.transform.position += new Vector3(-.1f,0,0);	
				posicionActual = GameCamera.WorldToScreenPoint(boton_S.transform.position);
			}
			colocacion3 = false;
		}
		
		// Set by SetPropietario; recenters the stick once on the next frame.
		if(noPropietario){
			dragJoystick.resetPosition();
			noPropietario = false;
		}
	}
	
	/// <summary>
	/// The pause button, botonRight and the joystick base are not changed.
	/// </summary>
	public void SetControlesMovimiento(bool onOff){
		boton_A.SetActive(onOff);
		boton_B.SetActive(onOff);
		boton_X.SetActive(onOff);
		boton_Y.SetActive(onOff);
		boton_S.SetActive(onOff);
		boton_G.SetActive(onOff);
		boton_Stick.SetActive(onOff);
	}
	
	
	
	//MENSAJES
	public void SetPropietario(){
		noPropietario = true;
	}

	/// <summary>
	/// When called before the first Update it skips the automatic layout; after that layout is
	/// done, clearing the flags has no effect.
	/// </summary>
	public void SetColocacionFalse(){
		colocacion1 = false;
		colocacion2 = false;
		colocacion3 = false;
	}
}
