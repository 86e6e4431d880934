using UnityEngine;

/// <summary>
/// Start and Update have no body, so the component does nothing at runtime.
/// </summary>
public class ProbarInputs : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
