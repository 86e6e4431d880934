using UnityEngine;

public class DragJoystick : MonoBehaviour {

	//No permitir desplazamiento mayor al máximo (en teoría, para dejar de ser un círculo hay que romper por paralelogramo o elipse)
	public float distanciaMaxima;

	//Verificación sobre qué cámara de GUI se tocó
	public Camera sourceCamera;

	//Game Object al que se le va a informar de los movimientos que se realicen
	public GameObject positionListener;
	public int numeroControlador;

	//Control del arrastre
	private bool dragging;
	private CameraTo3D CameraManager;
	private int fingerID;
	private Plane PlanoDesplazamiento;
	private Transform currTarget;
	private Vector3 clickOffSet;
	private float hitDistance;
	private Ray dragRay;
	private RaycastHit draggingRayInfo;

	private Vector3 posicionOriginal;
	private Vector2 posicionNormalizada;
	private Vector3 posicionDelta;

	private bool touchDrag;

	//Vrificación de Modo de Juego
	private int modoDeJuego;
	GameObject mainAppController;

	public bool Joystick1;
	//Terminan variables para verificación de modo de juego
//-----------------------------------------------------------------------------------------
	void Start () //Inicializacion de cámara
	
	{	
		mainAppController = GameObject.FindGameObjectWithTag("AppController");
		modoDeJuego = mainAppController.GetComponent<MainApp>().GetModoJuego();

		// In mode 3 each joystick picks its GUI camera by network role, so host and client read
		// opposite cameras for the same joystick.
		if(modoDeJuego == 3){
			if(Joystick1){
				if(Network.isClient){
					sourceCamera = GameObject.FindGameObjectWithTag("GUICamera2").GetComponent<Camera>();
				}
				else{
					sourceCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
				}
			}
			else{
				if(Network.isServer){
					sourceCamera = GameObject.FindGameObjectWithTag("GUICamera2").GetComponent<Camera>();
				}
				else{
					sourceCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
				}
			}
		}
		else if(!sourceCamera){
			sourceCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
		}
		CameraManager = sourceCamera.GetComponent<CameraTo3D>();
		posicionOriginal = gameObject.transform.position;
	}
	
	/// <summary>
	/// Call after moving the joystick so the clamp circle and normalisation are centred on the new
	/// spot.
	/// </summary>
	public void resetPosition(){
		posicionOriginal = gameObject.transform.position;
	}
//-----------------------------------------------------------------------------------------
	void Update () //Actualizacion de posicion del GUI. El resto se hará en LateUpdate.
	{
		if (dragging) {
			// The mouse button keeps a drag alive even after the tracked touch has ended, so mouse
			// dragging still works in the editor.
			if (CameraManager.getTouchesInfo_touchPhase (fingerID) != TouchPhase.Ended && CameraManager.getTouchesInfo_touchPhase (fingerID) != TouchPhase.Canceled || Input.GetMouseButton (0)) {
				if (touchDrag) {
					dragRay = sourceCamera.ScreenPointToRay (CameraManager.getTouchesInfo_touchPosition2D (fingerID));
				} else {
					dragRay = sourceCamera.ScreenPointToRay (Input.mousePosition);
				}
				
				// The plane faces the GUI camera and passes through the knob, so the drag follows
				// the finger at the knob's depth.
				PlanoDesplazamiento = new Plane (sourceCamera.transform.forward, currTarget.position);
	
				PlanoDesplazamiento.Raycast (dragRay, out hitDistance);
				posicionDelta = dragRay.GetPoint (hitDistance) + clickOffSet - posicionOriginal;
				// ClampMagnitude keeps the knob inside a circle of radius distanciaMaxima around
				// posicionOriginal; with radius 2 a pull of (3,0,4) becomes (1.2,0,1.6).
				currTarget.position = posicionOriginal + Vector3.ClampMagnitude (posicionDelta, distanciaMaxima);
			} else {
				// On release the knob snaps back to its rest position, so the reported stick value
				// returns to zero.
				currTarget.position = posicionOriginal;
				dragging = false;
			}
		}

		// For controller 2 on a network client both axes are inverted, so the same physical push
		// reads opposite to the other player's stick.
		if (Network.isClient && numeroControlador == 2) {
			// InverseLerp maps the world x and z into 0..1 over posicionOriginal ±
			// distanciaMaxima, then Lerp maps that to 1..-1; with centre 0 and radius 2, x = 1
			// gives 0.75, which becomes -0.5.
			posicionNormalizada = new Vector2 (Mathf.Lerp (1.0f, -1.0f, Mathf.InverseLerp (posicionOriginal.x - distanciaMaxima, posicionOriginal.x + distanciaMaxima, gameObject.transform.position.x)), Mathf.Lerp (1.0f, -1.0f, Mathf.InverseLerp (posicionOriginal.z - distanciaMaxima, posicionOriginal.z + distanciaMaxima, gameObject.transform.position.z)));
		} else {
			// Same mapping to -1..1 without inversion; the centre gives (0,0) and the edge gives
			// ±1.
			posicionNormalizada = new Vector2 (Mathf.Lerp (-1.0f, 1.0f, Mathf.InverseLerp (posicionOriginal.x - distanciaMaxima, posicionOriginal.x + distanciaMaxima, gameObject.transform.position.x)), Mathf.Lerp (-1.0f, 1.0f, Mathf.InverseLerp (posicionOriginal.z - distanciaMaxima, posicionOriginal.z + distanciaMaxima, gameObject.transform.position.z)));
		}


	}

//-----------------------------------------------------------------------------------------
//Aquí se manda la posición una vez que todos los MonoBehaviours se actualicen
	void LateUpdate (){
		// Sent in LateUpdate, so listeners get the value computed in this frame's Update, and it
		// is sent every frame even while idle.
		positionListener.BroadcastMessage("PositionXY_Touch",posicionNormalizada, SendMessageOptions.DontRequireReceiver);
	}
//-----------------------------------------------------------------------------------------
	void OnTouchDown(int p_fingerID) //Inicialización para arrastrar
	{
		// A second finger is ignored while a drag is active; only the first fingerID drives the
		// knob.
		if (!dragging) {
			dragging = true;
			touchDrag = true;
			fingerID = p_fingerID;
				dragRay = sourceCamera.ScreenPointToRay(CameraManager.getTouchesInfo_touchPosition2D(fingerID));
				Physics.Raycast(dragRay, out draggingRayInfo);
				currTarget = draggingRayInfo.transform;
				PlanoDesplazamiento = new Plane(sourceCamera.transform.forward, currTarget.position);
				
				PlanoDesplazamiento.Raycast(dragRay, out hitDistance);
				// The offset keeps the knob from jumping so its centre sits under the finger.
				clickOffSet = currTarget.position - dragRay.GetPoint(hitDistance);
		}
	}
}
