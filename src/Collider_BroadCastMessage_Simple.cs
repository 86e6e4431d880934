using UnityEngine;

public class Collider_BroadCastMessage_Simple : MonoBehaviour {

	//Program a message to send to a GameObjectSend when a GUI element is pressed
	public GameObject messageListener;
	public string messageToSend;
	void OnMouseDown(){
		// Sent with no argument, so receivers must take no parameter.
		messageListener.BroadcastMessage (messageToSend, SendMessageOptions.DontRequireReceiver);
	}
}
