using UnityEngine;

public class Collider_BroadCastMessage : MonoBehaviour {

	//Program a message to send to a GameObjectSend when a GUI element is pressed
	public GameObject messageListener;
	public string messageToSend;
	public int valueToSend;
	void OnMouseDown(){
		// Broadcast reaches the listener and all its children; a missing receiver raises no error.
		messageListener.BroadcastMessage (messageToSend, valueToSend, SendMessageOptions.DontRequireReceiver);
	}
}
