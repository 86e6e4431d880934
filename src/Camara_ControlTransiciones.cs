using UnityEngine;

/// <summary>
/// Moves the camera between eight viewpoints: 0 versus view, 1-4 combo views, 5-7 orbits around the
/// ring and each player.
/// </summary>
public class Camara_ControlTransiciones : MonoBehaviour {

	public GameObject[] objetivo = new GameObject[3];
	public int ObjetivoActual;

	//Vector3 para controlar desplazamiento a diferente posiciones de la camara
	private bool transicion = false;
	public int iPosCamara = 0;//dependencia
	public float velocidad;
	public Transform posicionVS; //dependencia
	public Transform centroVS; //dependencia
	public Transform orbitPoint;
	public Transform[] posiciones; //dependencia

	private float porcentaje = 0;

	//Vector3 para controlar a que objetivo hace look at
	public Transform[] targets; //dependencia
	public Transform posicionNueva; //dependencia
	public Transform orbitTarget; //dependencia
	public GameObject orbit; //dependencia

	private Vector3[] vposiciones; //dependencia
	private Vector3[] vtargets; //dependencia
	private Vector3 vtargetAnterior; //dependencia
	private Vector3 vtargetNuevo; //dependencia
	private Vector3 vposicionAnterior; //dependencia
	private Vector3 vposicionNueva; //dependencia

	private Transform lookTarget; //dependencia
	private Transform lastTarget; //dependencia

	public bool encenderCamara = false;

	// Use this for initialization
	void Start () 
	{
		// Sized from the inspector array; ActivaCamara resizes them when it sets its eight entries,
		// since the loop over posiciones relies on both arrays matching.
		vposiciones = new Vector3[posiciones.Length];
		vtargets = new Vector3[posiciones.Length];
		ActualizaReferenciaAPosiciones ();
		vtargetNuevo = vtargetAnterior = vtargets [0];
		lookTarget = orbitTarget;
	}//Fin de start
	
	// Update is called once per frame
	void Update () 
	{
		if(encenderCamara)
		{
			// Positions are re-read every frame, so moving targets such as the orbit point are
			// tracked during and after a transition.
			ActualizaReferenciaAPosiciones();
			//Checar si está en transicion
			if (transicion)
			{
				// Progress is the time since the change; the transition lasts velocidad seconds.
				porcentaje += Time.deltaTime;
				//Lerp between positions
				if(porcentaje < velocidad)
				{
					gameObject.transform.position = Vector3.Lerp(vposicionAnterior, vposicionNueva, porcentaje/velocidad);
					lookTarget.position = Vector3.Lerp (vtargetAnterior, vtargetNuevo, porcentaje / velocidad);
				}else
				{
					transicion = false;
					gameObject.transform.position = vposicionNueva;
					// Parenting at the end makes the camera follow the viewpoint; CambiaTargets
					// unparents it again before the next move.
					gameObject.transform.parent = posicionNueva;
				}//Fin de if(porcentaje < velocidad)
			}else
			{
				lookTarget.position = vtargets [iPosCamara];
			}//Fin de if (transicion)
			
			gameObject.transform.LookAt (lookTarget, Vector3.up);
			
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				CambiarCamara(false);
			}//Fin de if(Input.GetKeyDown(KeyCode.Alpha3))
			
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				CambiarCamara(true);
			}//Cierre de if (Input.GetKeyDown(KeyCode.Alpha4))
		}//Cierre de if(encenderCamara)
	}//Fin de void Update ()

	/// <summary>
	/// Must run before the camera is usable: it fills the eight viewpoints and targets and hands
	/// the orbit helper its three centres.
	/// </summary>
	public void ActivaCamara(Transform pComboP1_A, Transform pComboP1_B, Transform pComboP2_A, Transform pComboP2_B, Transform tVs, Transform tComboP1_A, Transform tComboP1_B, Transform tComboP2_A, Transform tComboP2_B, Transform tOrbitRing, Transform tOrbitP1, Transform tOrbitP2)
	{
		//Checando todas las posiciones de la cámara
		posiciones = new Transform[8];
		posiciones [0] = posicionVS;
		posiciones [1] = pComboP1_A;
		posiciones [2] = pComboP1_B;
		posiciones [3] = pComboP2_A;
		posiciones [4] = pComboP2_B;
		// Slots 5-7 share the orbit point; they differ only by look target and by which centre the
		// orbit helper rotates around.
		posiciones [5] = orbitPoint; posiciones [6] = orbitPoint; posiciones [7] = orbitPoint;

		targets = new Transform[8];
		// The versus target is copied from tVs, not referenced, so later movement of tVs is not
		// followed.
		centroVS.position = tVs.position; centroVS.rotation = tVs.rotation;
		targets [0] = centroVS;
		targets [1] = tComboP1_A;
		targets [2] = tComboP1_B;
		targets [3] = tComboP2_A;
		targets [4] = tComboP2_B;
		targets [5] = tOrbitRing; targets [6] = tOrbitP1; targets [7] = tOrbitP2;
		vposiciones = new Vector3[posiciones.Length];
		vtargets = new Vector3[posiciones.Length];
		//Asignando orbit helpers
		orbit.GetComponent<Camera_OrbitHelper> ().centros [0] = targets[5];
		orbit.GetComponent<Camera_OrbitHelper> ().centros [1] = targets[6];
		orbit.GetComponent<Camera_OrbitHelper> ().centros [2] = targets[7];

		//Actualizando valores de posicion y rotacion, actualizando target lookat
		ActualizaReferenciaAPosiciones ();
		//Habilitando eventos de camara
		encenderCamara = true;
		//Encendiendo mi camara
		gameObject.GetComponent<Camera>().enabled = true; 
		//Asignando posición a la órbita principal
		CambiarCamara(5);
	}//Fin de ActivaCamara

	private void ActualizaReferenciaAPosiciones()
	{
		for(int i = 0; i < posiciones.Length; i++)
		{
			//Referencia a todo el arreglo de posiciones
			vposiciones[i] = posiciones[i].transform.position;
			vtargets[i] = targets[i].transform.position;
		}//Fin de for
		vposicionNueva = vposiciones[iPosCamara];
		vtargetNuevo = vtargets[iPosCamara];
	}//Fin de ActualizaReferenciaAPosiciones

	public void CambiarCamara(bool siguiente)
	{
		if(siguiente)
		{
			// Wraps around: going forward from 7 returns to 0, going back from 0 goes to 7.
			iPosCamara = (++iPosCamara >= posiciones.Length) ? 0 : iPosCamara;	
		}else
		{
			iPosCamara = (--iPosCamara < 0) ? posiciones.Length - 1 : iPosCamara;
		}
		transicion = true;
		porcentaje = 0;
		//Activando o desactivando las rotaciones de la orbita
		switch(iPosCamara)
		{
			case 5://Orbita principal
				orbit.GetComponent<Camera_OrbitHelper> ().activarRotacion (0);
				break;
			case 6://Alrededor jugador 1
				orbit.GetComponent<Camera_OrbitHelper> ().activarRotacion (1);
				break;
			case 7://Alrededor jugdor 2
				orbit.GetComponent<Camera_OrbitHelper> ().activarRotacion (2);
				break;
			default://Posiciones específicas
				orbit.GetComponent<Camera_OrbitHelper> ().desactivarRotacion ();
				break;
		}//Fin de switch(iposCamara)

		CambiaTargets ();
	}//Fin de CambiarCamara(bool)

	/// <summary>
	/// The index must lie within posiciones; the value is used without a check.
	/// </summary>
	public void CambiarCamara(int pos)
	{
		iPosCamara = pos;
		transicion = true;
		porcentaje = 0;
		//Activando o desactivando las rotaciones de la orbita
		switch(iPosCamara)
		{
			case 5://Orbita principal
				orbit.GetComponent<Camera_OrbitHelper> ().activarRotacion (0);
				break;
			case 6://Alrededor jugador 1
				orbit.GetComponent<Camera_OrbitHelper> ().activarRotacion (1);
				break;
			case 7://Alrededor jugdor 2
				orbit.GetComponent<Camera_OrbitHelper> ().activarRotacion (2);
				break;
			default://Posiciones específicas
				orbit.GetComponent<Camera_OrbitHelper> ().desactivarRotacion ();
				break;

		}//Fin de switch(pos)

		CambiaTargets ();
	}//Fin de CambiarCamara(int iposCamara)

	private void CambiaTargets()
	{
		// The current target becomes the starting point so the lerp runs from the present view to
		// the new one.
		vtargetAnterior = vtargetNuevo;
		vtargetNuevo = vtargets [iPosCamara];
		vposicionAnterior = vposicionNueva;
		vposicionNueva = vposiciones [iPosCamara];
		posicionNueva = posiciones [iPosCamara];
		// Unparenting lets Update move the camera freely during the transition.
		gameObject.transform.parent = null;
	}//Fin CambiarTargets

}//Fin de Camara_ControlTransiciones
