/*
 * Spins the object about axis while shouldRotate is set; an OnButtonDown message naming
 * buttonTrigger turns the spin on or off.
 */
using UnityEngine;

public class RotateForever : MonoBehaviour {

	public float speed;
	public Vector3 axis;
	public string buttonTrigger;
	public bool shouldRotate;
	private Quaternion defaultRotation;
	// Use this for initialization
	void Start () {
		defaultRotation= transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(shouldRotate){
		// Rotate takes degrees, so speed is degrees per second scaled by axis.
		transform.Rotate (axis*speed*Time.deltaTime);

		}
	}

	void OnButtonDown(string b_button) {
		if (b_button == buttonTrigger) {
			shouldRotate = !shouldRotate;
			if (!shouldRotate){
				// Turning off returns the object to the rotation it had at Start.
				gameObject.transform.rotation=defaultRotation;
			}
		}
	}
}
