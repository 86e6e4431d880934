/*
 * Passes touch and crossing events on this object to Listener under new message names, each
 * carrying HitID so one listener can tell many hit areas apart.
 */
using UnityEngine;

public class HitDetection : MonoBehaviour {
	
	public GameObject Listener;
	/// <summary>
	/// Sent as the argument of every forwarded message; give each area its own value.
	/// </summary>
	public float HitID;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTouchUp() {
		// Broadcast reaches Listener and all its children, and DontRequireReceiver lets a missing
		// handler pass without error.
		Listener.BroadcastMessage("TouchedUp",HitID, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTouchDown() {
		Listener.BroadcastMessage("TouchedDown",HitID, SendMessageOptions.DontRequireReceiver);
	}
	void OnTouchUpDouble() {
		Listener.BroadcastMessage("TouchedUpDouble",HitID, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTouchDownDouble() {
		Listener.BroadcastMessage("TouchedDownDouble",HitID, SendMessageOptions.DontRequireReceiver);
	}
	void OnCrossEnter() {
		Listener.BroadcastMessage("CrossedIn",HitID, SendMessageOptions.DontRequireReceiver);
	}

	void OnCrossExit() {
		Listener.BroadcastMessage("CrossedOut",HitID, SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Holding and HoldingEnded give listeners the start and end of a long press as separate
	/// messages.
	/// </summary>
	void OnTouchHold() {
		Listener.BroadcastMessage("Holding",HitID, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTouchHoldEnded() {
		Listener.BroadcastMessage("HoldingEnded",HitID, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTouchIdle() {
		Listener.BroadcastMessage("Idling",HitID,SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTouchMove() {
		Listener.BroadcastMessage("Moving",HitID,SendMessageOptions.DontRequireReceiver);
	}
}
