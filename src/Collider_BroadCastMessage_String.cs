using UnityEngine;

public class Collider_BroadCastMessage_String : MonoBehaviour {

	//Program a message to send to a GameObjectSend when a GUI element is pressed
	public GameObject messageListener;
	public string messageToSend;
	public string valueToSend;
	void OnMouseDown(){
		// Same broadcast carrying a string value.
		messageListener.BroadcastMessage (messageToSend, valueToSend, SendMessageOptions.DontRequireReceiver);
	}
}
