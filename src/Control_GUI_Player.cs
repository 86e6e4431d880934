/*
 * Pushes a player's GUI bar to the left or right edge of the GUI camera's view once, on the first
 * Update, leaving a margin of porcentajeSeparacion percent of the screen width.
 */
using UnityEngine;

public class Control_GUI_Player : MonoBehaviour {

    public GameObject barraVida;
    public GameObject barraEspecial_A;
    public GameObject barraEspecial_B;
    public GameObject barraEspecial_C;

    public GameObject contornoEspecial_B;
    public GameObject contornoEspecial_C;

    public bool BarraIzq;
    public bool BarraDer;

    public Camera GameCamera;

    private float MovementLimitHorizontal;
    private bool colocacion = true;
    public float porcentajeSeparacion = 1.5f;

	// Use this for initialization
	void Start () {
        if (!GameCamera) {
            // The tag lookup is only used when no camera is assigned. The pixel width is read
            // once, so later resolution changes are not followed.
            GameCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
        }

        MovementLimitHorizontal = GameCamera.pixelWidth; 
	}
	
	// Update is called once per frame
	void Update () {
        if (BarraDer && colocacion){
            
            Vector3 screenPos = GameCamera.WorldToScreenPoint(transform.position);
            // Steps 0.1 world units right until the bar's screen x reaches the width minus the
            // margin. For example, 1920 px at 1.5 percent stops at 1891.2 px.
            while (screenPos.x < MovementLimitHorizontal - porcentajeSeparacion * MovementLimitHorizontal / 100f)
            {
                transform.position += new Vector3(0.1f, 0, 0);
                screenPos = GameCamera.WorldToScreenPoint(transform.position);
            }
            // Clearing colocacion makes the placement run only once.
            colocacion = false;
        }
        else if (BarraIzq && colocacion) {
            Vector3 screenPos = GameCamera.WorldToScreenPoint(transform.position);
            // Mirrors the right case: steps left until the screen x is at most the margin from the
            // left edge.
            while (screenPos.x > 0 + porcentajeSeparacion* MovementLimitHorizontal/100f)
            {
                transform.position += new Vector3(-0.1f, 0, 0);
                screenPos = GameCamera.WorldToScreenPoint(transform.position);
            }
            colocacion = false;
        }
	}
}
