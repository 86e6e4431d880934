/*
 * Drives the fight camera between nine fixed placements. Each placement is a pair of transforms:
 * one for the camera to sit on and one for its look target. Start builds the placements and two
 * helper objects, a rotating pivot and a follower that trails it, which are used for the orbiting
 * shots. A call to CambiarCamara copies the current destination into transInicial, picks the new
 * one and sets transicionando. Update then blends the camera and look target toward the
 * destination each frame, and on arrival parents both to it so they keep following it. Every
 * enabled frame also recomputes the point between the two players and the distance-based framing
 * of the versus shot.
 */
using UnityEngine;

public class ControlCamaraPelea : MonoBehaviour
{

    public GameObject gameCamera;
    /// <summary>
    /// Replaced in InicializacionHelpers by a newly created child object, so any object assigned
    /// before Start is dropped.
    /// </summary>
    public GameObject gameCameraLookTarget;
    /// <summary>
    /// Together with numeroVueltasIntro, sets the stage orbit speed passed to RotateForever as 360
    /// × numeroVueltasIntro / duracionIntro.
    /// </summary>
    public float duracionIntro;
    public float numeroVueltasIntro = 1f;
    public Transform centroEscenario;

    /// <summary>
    /// orbitPivote is placed on the subject of an orbit shot, parented to it and spun by a
    /// RotateForever component. orbitMosca trails it through SmoothFollow_cs and is the Posicion of
    /// the stage and victory placements.
    /// </summary>
    GameObject orbitPivote;
    GameObject orbitMosca;


    /// <summary>
    /// Set by InicializarParametros. Until then Update does nothing, so neither the player center
    /// nor any transition advances.
    /// </summary>
    public bool isEnabled;
    public GameObject jugador1;
    public GameObject jugador2;



    /// <summary>
    /// Moved every enabled frame to the players' midpoint. It is the look transform of the
    /// stage-orbit and versus placements, and the pivot of the stage orbit.
    /// </summary>
    public Transform centroJugadores;
    private float alturaOriginalCentroJugadores;
    public float bajarCentroJugadores = 1.4f;



    private float distanciaEntreJugadores;
    private float porcentajeDistanciaEntreJugadores;
    private float nuevaDistancia = 1f;
    
    private Control_Player refAcomodo1;
    private Control_Player refAcomodo2;

    /// <summary>
    /// Divisor that scales the player distance into nuevaAltura in CalculaCentroJugadores.
    /// </summary>
    public float maximaDistanciaEntreJugadores = 5.5f;
    public float elevacionCercano = 1.3f;
    public float elevacionLejana = 3.5f;
    public float nuevaAltura;

    /// <summary>
    /// Player distances are mapped onto 0..1 between these two bounds, clamped at both ends.
    /// </summary>
    private float distanciaMinima = 0.8f;
    private float distanciaMaxima = 7f;
    public GameObject posicionVS;

    

    private float factorElevacionCamara;

    public enum PosicionesCamara {
        _00_intro,
        _01_rotacionEscenario,
        _02_posicionVS,
        _03_posicionPlayer1_Combo_A,
        _04_posicionPlayer1_Combo_B,
        _05_posicionPlayer1_Victoria,
        _06_posicionPlayer2_Combo_A,
        _07_posicionPlayer2_Combo_B,
        _08_posicionPlayer2_Victoria
    };
    
    /// <summary>
    /// Because this is a struct, assigning one placement to another copies the pair of references,
    /// while Llena called on a field changes that field in place. The Transforms themselves are
    /// shared, so moving them moves every placement that names them.
    /// </summary>
    public struct strAcomodoCamara {
        public Transform Posicion;
        public Transform Look;
        public void Llena(Transform posicion,Transform look){
            Posicion = posicion;
            Look = look;
        }
    }
    
    public PosicionesCamara posActual;
    public strAcomodoCamara transInicial;
    public strAcomodoCamara transFinal;
    /// <summary>
    /// Duration of a blend in seconds. transPorcentaje counts the seconds elapsed since the last
    /// CambiarCamara.
    /// </summary>
    public float transVelocidad;
    public float trans1sobrevelocidad;
    public float transPorcentaje;
    public float trans1sobrePorcentaje;

    /// <summary>
    /// True from CambiarCamara until Transicionar reaches the end of the blend.
    /// </summary>
    public bool transicionando;


    strAcomodoCamara acomodo_Intro;
    strAcomodoCamara acomodo_RotacionEscenario;
    strAcomodoCamara acomodo_VS;
    strAcomodoCamara acomodo_Combo_A_P1;
    strAcomodoCamara acomodo_Combo_B_P1;
    strAcomodoCamara acomodo_Victoria_P1;
    strAcomodoCamara acomodo_Combo_A_P2;
    strAcomodoCamara acomodo_Combo_B_P2;
    strAcomodoCamara acomodo_Victoria_P2;


    /// <summary>
    /// Index 0..8 in PosicionesCamara order, stepped by CambiarCamara(bool).
    /// </summary>
    public int indiceCamaraActual = 0;

    RotateForever scr_RotaObjeto;


    private float rotacionEscenarioDistancia = 6f;
    private float rotacionEscenarioAltura = 3f;
    private float rotacionEscenarioVelocidad = 20f;
    private int rotacionEscenarioSentido = 3; //por defecto horario (1:antihorario; 2 y 3: horario)

    private float rotacionPlayer1Distancia = 2f;
    private float rotacionPlayer1Altura = 1f;
    private float rotacionPlayer1Velocidad = 50f;
    private int rotacionPlayer1Sentido = 1; //por defecto antihorario (1:antihorario; 2 y 3: horario)


    private float rotacionPlayer2Distancia = 2f;
    private float rotacionPlayer2Altura = 1f;
    private float rotacionPlayer2Velocidad = 50f;
    private int rotacionPlayer2Sentido = 2; //por defecto horario (1:antihorario; 2 y 3: horario)



	// Use this for initialization
    public void InicializarParametros() {
        isEnabled = true;
    }

    /// <summary>
    /// AsignarAcomodos must run first: InicializacionHelpers overwrites the stage-orbit placement
    /// it set, and relies on acomodo_VS already being filled when it reads transFinal.
    /// </summary>
    void Start()
	{
        AsignarAcomodos();
        InicializacionHelpers();
	}

    void InicializacionHelpers(){
        alturaOriginalCentroJugadores = centroJugadores.position.y;
        trans1sobrePorcentaje = 1f / transPorcentaje;
        // This reciprocal is the multiplier used in Transicionar, so transVelocidad must be set
        // before Start.
        trans1sobrevelocidad = 1f / transVelocidad;

        gameCameraLookTarget = new GameObject("tmp_LookTarget");
        gameCameraLookTarget.transform.parent = this.gameObject.transform;

        // The first transition therefore starts from the versus placement. This case of
        // GetAcomodoCamara starts no orbit.
        transFinal = GetAcomodoCamara(PosicionesCamara._02_posicionVS);


        orbitPivote = new GameObject("orbitPivote1");
        orbitPivote.transform.parent = this.gameObject.transform;
        // The rotator starts disabled; PreparaRotacionOrbit switches it on for orbit shots.
        scr_RotaObjeto = orbitPivote.AddComponent<RotateForever>();
        scr_RotaObjeto.enabled = false;
        scr_RotaObjeto.shouldRotate = true;

        orbitMosca = new GameObject("orbitMosca1");
        orbitMosca.transform.parent = this.gameObject.transform;
        orbitMosca.AddComponent<SmoothFollow_cs>();
        orbitMosca.GetComponent<SmoothFollow_cs>().target = orbitPivote.transform;

        refAcomodo1 = jugador1.GetComponent<Control_Player>();
        refAcomodo2 = jugador2.GetComponent<Control_Player>();
        
        // Each player's combo shots sit on that player's own camera points and aim at the
        // opponent's t_YouLookAtMe.
        acomodo_Combo_A_P1.Llena(refAcomodo1.p_Camera_Top_Right,refAcomodo2.t_YouLookAtMe);
        acomodo_Combo_B_P1.Llena(refAcomodo1.p_Camera_Buttom_Right, refAcomodo2.t_YouLookAtMe);

        acomodo_Combo_A_P2.Llena(refAcomodo2.p_Camera_Top_Left, refAcomodo1.t_YouLookAtMe);
        acomodo_Combo_B_P2.Llena(refAcomodo2.p_Camera_Buttom_Left, refAcomodo1.t_YouLookAtMe);


        // Replaces the stage-center pair set in AsignarAcomodos: the orbit shot rides orbitMosca
        // and looks at the players' center.
        acomodo_RotacionEscenario.Llena(orbitMosca.transform, centroJugadores);
        acomodo_VS.Llena(posicionVS.transform, centroJugadores);

        // Victory shots ride the same orbitMosca and look at the winner. PreparaRotacionOrbit
        // moves the pivot onto that player when the shot is chosen.
        acomodo_Victoria_P1.Llena(orbitMosca.transform, refAcomodo1.t_YouLookAtMe);
        acomodo_Victoria_P2.Llena(orbitMosca.transform, refAcomodo2.t_YouLookAtMe);


    }


    //1: antihorario; 2 y 3: horario
    void PreparaRotacionOrbit(Transform objetoDestino, float distancia, float altura,float velocidad,int tipoDestino) {
        // The axis is up for 1 and down for 2 or 3; any other value keeps the previous axis. The
        // pivot is moved onto the target and made its child, so the orbit follows the target as it
        // moves. orbitMosca is turned toward the pivot at once, before SmoothFollow_cs takes over
        // with the new distance and height.
        scr_RotaObjeto.enabled = true;
        scr_RotaObjeto.speed = velocidad;
        switch (tipoDestino) {
            case 1:
                scr_RotaObjeto.axis = Vector3.up;
                break;
            case 2:
                scr_RotaObjeto.axis = Vector3.down;
                break;
            case 3:
                scr_RotaObjeto.axis = Vector3.down;
                break;
        }

		orbitPivote.transform.position = objetoDestino.position;
		orbitPivote.transform.rotation = objetoDestino.rotation;

        orbitPivote.transform.parent = objetoDestino;

        orbitMosca.GetComponent<SmoothFollow_cs>().distance = distancia;
        orbitMosca.GetComponent<SmoothFollow_cs>().height = altura;
        orbitMosca.transform.LookAt(orbitPivote.transform.position);

    }
    void TerminaOrbit() {
        scr_RotaObjeto.enabled = false;
    }


    void AsignarAcomodos() {
    


        /***************************/
        /* ACOMODO_INTRO */
        /***************************/
        Transform objetoDestino = centroEscenario;
        GameObject miHelper = new GameObject("Helper Temporal");
        miHelper.transform.parent = this.gameObject.transform;
        Transform miHelperTra = miHelper.transform;
        // The helper sits rotacionEscenarioAltura above the stage center and
        // rotacionEscenarioDistancia toward -z from it. For example, a center at (0,0,0) gives
        // (0,3,-6).
        miHelperTra.position = new Vector3(objetoDestino.position.x, objetoDestino.position.y + rotacionEscenarioAltura, objetoDestino.position.z - rotacionEscenarioDistancia);
        // For the intro, the camera sits on the stage center itself and its look target sits on
        // the helper.
        acomodo_Intro.Llena(objetoDestino, miHelperTra);

        /***************************/
        /* ACOMODO_RotacionEscenario */
        /***************************/
        acomodo_RotacionEscenario.Llena(objetoDestino, miHelperTra);


        /***************************/
        /* ACOMODO_VS */
        /***************************/
        acomodo_VS.Llena(posicionVS.transform, centroJugadores);
    }



    void Update()
    {
        // The center update runs before the blend, so a blend toward a placement that looks at
        // centroJugadores reads this frame's center.
        if (isEnabled)
        {
            MaquinaEstados();
            CalculaCentroJugadores();
            
            if (transicionando) {
                transicionando = Transicionar();
            }
        }
    }

    void MaquinaEstados() {
    }

    bool Transicionar() {
        bool continuandoTransicion = true;
        // Progress is the time since the change; the blend lasts transVelocidad seconds and the
        // lerp factor is transPorcentaje/transVelocidad.
        transPorcentaje += Time.deltaTime;
        if (transPorcentaje < transVelocidad)
        {
            // Both endpoints are read again each frame, so a moving destination such as orbitMosca
            // is tracked during the blend. For example, with transVelocidad 2, after 0.5 s
            // position and rotation are a quarter of the way.
            gameCamera.transform.position = Vector3.Lerp(transInicial.Posicion.position, transFinal.Posicion.position, transPorcentaje * trans1sobrevelocidad);
            gameCamera.transform.rotation = Quaternion.Lerp(transInicial.Posicion.rotation, transFinal.Posicion.rotation, transPorcentaje * trans1sobrevelocidad);

            gameCameraLookTarget.transform.position = Vector3.Lerp(transInicial.Look.position, transFinal.Look.position, transPorcentaje * trans1sobrevelocidad);
            gameCameraLookTarget.transform.rotation = Quaternion.Lerp(transInicial.Look.rotation, transFinal.Look.rotation, transPorcentaje * trans1sobrevelocidad);

        }
        else
        {
            continuandoTransicion = false;
            // Once the elapsed time passes the duration, the camera snaps exactly onto the
            // destination, which also covers a frame step that overshoots transVelocidad.
            gameCamera.transform.position = transFinal.Posicion.position;
            gameCamera.transform.rotation = transFinal.Posicion.rotation;

            gameCameraLookTarget.transform.position = transFinal.Look.position;
            gameCameraLookTarget.transform.rotation = transFinal.Look.rotation;

            // Parenting makes the camera and look target follow the destination transforms from
            // now on; CambiarCamara detaches them again.
            gameCamera.transform.parent = transFinal.Posicion;
            gameCameraLookTarget.transform.parent = transFinal.Look;
        }

        return continuandoTransicion;
    }


    public void CambiarCamara(bool siguiente) {
        // Nine matches the count of PosicionesCamara values. Stepping wraps: next from 8 gives 0,
        // and previous from 0 gives 8.
        int numeroCamaras = 9;

        if (siguiente)
        {
            if (indiceCamaraActual + 1 < numeroCamaras)
            {
                indiceCamaraActual++;
            }
            else
            {
                indiceCamaraActual = 0;
            }


        }
        else {

            if (indiceCamaraActual - 1 >= 0)
            {
                indiceCamaraActual--;
            }
            else
            {
                indiceCamaraActual = numeroCamaras - 1;
            }
        }

        Debug.Log("Camara: " + indiceCamaraActual);
        CambiarCamara(GetPosicionCamara(indiceCamaraActual));
    }

    public void CambiarCamara(PosicionesCamara posicionNueva) {
        transicionando = true;
		transPorcentaje = 0f;
		// Detaching from the previous destination first stops it from carrying the camera while
		// the next blend runs.
		gameCamera.transform.parent = this.gameObject.transform;
		gameCameraLookTarget.transform.parent = this.gameObject.transform;
		posActual = posicionNueva;
        // The old destination becomes the start, so the blend begins from wherever that
        // placement's transforms are now, not from the camera's own pose.
        transInicial = transFinal;
        // For the stage and victory cases, this call also starts the orbit around the new subject.
        transFinal = GetAcomodoCamara(posicionNueva);
    }

    PosicionesCamara GetPosicionCamara(int posicionCamara) {
        // Any index outside 0..8 falls back to the intro.
        PosicionesCamara retorno = PosicionesCamara._00_intro;
        switch (posicionCamara) { 
            case 0:
            retorno = PosicionesCamara._00_intro;
            break;
            case 1:
            retorno = PosicionesCamara._01_rotacionEscenario;
            break;
            case 2:
            retorno = PosicionesCamara._02_posicionVS;
            break;
            case 3:
            retorno = PosicionesCamara._03_posicionPlayer1_Combo_A;
            break;
            case 4:
            retorno = PosicionesCamara._04_posicionPlayer1_Combo_B;
            break;
            case 5:
            retorno = PosicionesCamara._05_posicionPlayer1_Victoria;
            break;
            case 6:
            retorno = PosicionesCamara._06_posicionPlayer2_Combo_A;
            break;
            case 7:
            retorno = PosicionesCamara._07_posicionPlayer2_Combo_B;
            break;
            case 8:
            retorno = PosicionesCamara._08_posicionPlayer2_Victoria;
            break;
        }
        return retorno;
    }

    strAcomodoCamara GetAcomodoCamara(PosicionesCamara posicionCamara)
    {
        // A value with no case leaves both transforms null.
        strAcomodoCamara retorno = new strAcomodoCamara();
       switch (posicionCamara) {
            case PosicionesCamara._00_intro:
                retorno = acomodo_Intro;
                break;
            case PosicionesCamara._01_rotacionEscenario:
                retorno = acomodo_RotacionEscenario;
                // For example, one turn over a duracionIntro of 6 gives a speed of 60.
                PreparaRotacionOrbit(centroJugadores,
                                     rotacionEscenarioDistancia,
                                     rotacionEscenarioAltura,
                                     360f*(1f/duracionIntro) * numeroVueltasIntro,
                                     rotacionEscenarioSentido);
                break;
            case PosicionesCamara._02_posicionVS:
                retorno = acomodo_VS;
                break;
            case PosicionesCamara._03_posicionPlayer1_Combo_A:
                // Combo points are turned toward the opponent each time they are selected.
                retorno = IgualaEstructuraYVotea(acomodo_Combo_A_P1);
                break;
            case PosicionesCamara._04_posicionPlayer1_Combo_B:
                retorno = IgualaEstructuraYVotea(acomodo_Combo_B_P1);
                break;
            case PosicionesCamara._05_posicionPlayer1_Victoria:
                retorno = acomodo_Victoria_P1;
                PreparaRotacionOrbit(jugador1.transform,
                                     rotacionPlayer1Distancia,
                                     rotacionPlayer1Altura,
                                     rotacionPlayer1Velocidad,
                                     rotacionPlayer1Sentido);
                break;
            case PosicionesCamara._06_posicionPlayer2_Combo_A:
                retorno = IgualaEstructuraYVotea(acomodo_Combo_A_P2);
                break;
            case PosicionesCamara._07_posicionPlayer2_Combo_B:
                retorno = IgualaEstructuraYVotea(acomodo_Combo_B_P2);
                break;
            case PosicionesCamara._08_posicionPlayer2_Victoria:
                retorno = acomodo_Victoria_P2;
                PreparaRotacionOrbit(jugador2.transform,
                                     rotacionPlayer2Distancia,
                                     rotacionPlayer2Altura,
                                     rotacionPlayer2Velocidad,
                                     rotacionPlayer2Sentido);
                break;
       }
       return retorno;
    }

    strAcomodoCamara IgualaEstructuraYVotea(strAcomodoCamara miAcomodo) {
        // Posicion is a reference, so LookAt rotates the camera point in the scene, and the
        // returned struct carries the same references.
        miAcomodo.Posicion.LookAt(miAcomodo.Look);
        return miAcomodo;
    }

    void CalculaCentroJugadores() {
        // Worked example: at a distance of 3.9 the normalized value is (3.9−0.8)/6.2 = 0.5, the
        // elevation factor is 1.3 + 0.5×2.2 = 2.4, and nuevaAltura is 3.9×2.4/5.5 ≈ 1.70.
        // Distances at or below 0.8 clamp to 0, and distances at or above 7 clamp to 1.
        distanciaEntreJugadores = Vector3.Distance(jugador1.transform.position, jugador2.transform.position);		
		porcentajeDistanciaEntreJugadores = Mathf.InverseLerp(distanciaMinima, distanciaMaxima, distanciaEntreJugadores);
        factorElevacionCamara = Mathf.Lerp(elevacionCercano, elevacionLejana, porcentajeDistanciaEntreJugadores);
        nuevaAltura = distanciaEntreJugadores * factorElevacionCamara / maximaDistanciaEntreJugadores;
        nuevaDistancia = distanciaEntreJugadores;
        
        // The versus camera point receives the new distance and height each frame.
        posicionVS.GetComponent<SmoothFollow_cs>().NuevaPerspectiva(nuevaDistancia, nuevaAltura);

        // The center stays at the midpoint in x and z and sinks by up to bajarCentroJugadores as
        // the players separate. For example, it sits 0.7 below its starting height at a normalized
        // distance of 0.5.
        centroJugadores.position = new Vector3((jugador1.transform.position.x + jugador2.transform.position.x) * 0.5f, 
                                               alturaOriginalCentroJugadores - bajarCentroJugadores*porcentajeDistanciaEntreJugadores, 
                                               (jugador1.transform.position.z + jugador2.transform.position.z) * 0.5f);
        // Points the center's right axis horizontally toward player 2. The rotation is then
        // rebuilt from its forward with world up, so the frame stays upright.
        centroJugadores.right = (new Vector3(jugador2.transform.position.x, centroJugadores.position.y, jugador2.transform.position.z) - centroJugadores.position).normalized;
        centroJugadores.rotation = Quaternion.LookRotation (centroJugadores.transform.forward, Vector3.up);
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Returns the value from the last enabled Update, in 0..1.
    /// </summary>
    public float GetPorcentajeDistanciaEntreJugadores()
    {
        return porcentajeDistanciaEntreJugadores;
    }

    public void OnButtonDown(string buttonName) { 
    }
}
