using UnityEngine;

public class Collider_BroadCastMessage_Bool : MonoBehaviour {

	//Program a message to send to a GameObjectSend when a GUI element is pressed
	public GameObject messageListener;
	public string messageToSend;
	public bool valueToSend;
	void OnMouseDown(){
		// Same as the int version, carrying a bool.
		messageListener.BroadcastMessage (messageToSend, valueToSend, SendMessageOptions.DontRequireReceiver);
	}
}
