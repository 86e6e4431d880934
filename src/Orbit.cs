using UnityEngine;

public class Orbit : MonoBehaviour {
	/// <summary>
	/// x and y give the start position. z is revolutions per second around the world Y axis: 0.33
	/// is about 119° per second, one lap in about 3 s.
	/// </summary>
	public Vector3 referencia = new Vector3(3.0f, 2.0f, 0.33f);
	
	
	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (referencia.x, referencia.y, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.RotateAround (new Vector3 (0.0f, 0.0f, 0.0f), Vector3.up, referencia.z*360 * Time.deltaTime);
		transform.LookAt (new Vector3 (0.0f, 0.0f, 0.0f));
	}
}
