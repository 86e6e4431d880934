/*
 * Reads Input.touches each frame into six per-finger slots indexed by fingerId. For each touch it
 * casts a ray from the camera through the touch point and sends touch messages, with the finger
 * id, to the object hit. Began records that object as the finger's first hit, and later phases go
 * through CambiarObjeto so that only a change of object sends exit and enter. Start must set
 * miCamara before Update runs, or the raycast has no camera.
 */
using UnityEngine;

/// <summary>
/// Touch manager on a camera: keeps six finger slots from Input.touches and tells the object under
/// each finger OnTouchDown, OnTouchUp, OnTouchEnter and OnTouchExit with the finger id.
/// </summary>
public class CameraTo3D : MonoBehaviour {

	const int dedos = 6;
	private bool[] touchEnabled = new bool[dedos];
	private TouchPhase[] touchPhase = new TouchPhase[dedos];
	private Vector2[] touchPosition = new Vector2[dedos];
	private bool[] firstHit = new bool[dedos];
	private GameObject[] firstHitObject = new GameObject[dedos];
	private GameObject[] objetoActual = new GameObject[dedos];
	private Camera miCamara;

	void Start () {
		miCamara = GetComponent<Camera>();
	}

	void Update () {
		bool[] visto = new bool[dedos];
		foreach (Touch touch in Input.touches)
		{
			int i = touch.fingerId;
			// Ids of 6 and up would overrun the slot arrays, so those fingers are ignored
			// altogether.
			if (i < 0 || i >= dedos) continue;
			visto[i] = true;
			touchPhase[i] = touch.phase;
			touchPosition[i] = touch.position;

			RaycastHit hit;
			GameObject bajoDedo = Physics.Raycast(miCamara.ScreenPointToRay(touch.position), out hit) ? hit.transform.gameObject : null;

			if (touch.phase == TouchPhase.Began)
			{
				touchEnabled[i] = true;
				firstHit[i] = bajoDedo != null;
				firstHitObject[i] = bajoDedo;
				objetoActual[i] = bajoDedo;
				Avisar(bajoDedo, "OnTouchDown", i);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// Exit and enter run first, so the object where the finger lifts has had
				// OnTouchEnter before its OnTouchUp.
				CambiarObjeto(i, bajoDedo);
				Avisar(bajoDedo, "OnTouchUp", i);
				touchEnabled[i] = false;
				objetoActual[i] = null;
			}
			else
			{
				CambiarObjeto(i, bajoDedo);
			}
		}
		for (int i = 0; i < dedos; i++)
		{
			// A finger that disappears without an Ended phase gets no OnTouchUp or OnTouchExit;
			// its slot is only closed and marked Canceled.
			if (touchEnabled[i] && !visto[i])
			{
				touchEnabled[i] = false;
				touchPhase[i] = TouchPhase.Canceled;
				objetoActual[i] = null;
			}
		}
	}

	void CambiarObjeto(int i, GameObject bajoDedo)
	{
		// When both are null this counts as no change, so a finger moving over empty space sends
		// nothing.
		if (bajoDedo == objetoActual[i]) return;
		Avisar(objetoActual[i], "OnTouchExit", i);
		Avisar(bajoDedo, "OnTouchEnter", i);
		objetoActual[i] = bajoDedo;
	}

	void Avisar(GameObject objeto, string mensaje, int dedo)
	{
		if (objeto) objeto.SendMessage(mensaje, dedo, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// These getters throw IndexOutOfRangeException for any dedo outside 0..5.
	/// </summary>
	public bool getTouchesInfo_enabled(int dedo) { return touchEnabled[dedo]; }
	public TouchPhase getTouchesInfo_touchPhase(int dedo) { return touchPhase[dedo]; }
	public Vector2 getTouchesInfo_touchPosition2D(int dedo) { return touchPosition[dedo]; }
	public bool getTouchesInfo_firstHit(int dedo) { return firstHit[dedo]; }
	public GameObject getTouchesInfo_firstHitObject(int dedo) { return firstHitObject[dedo]; }
}
