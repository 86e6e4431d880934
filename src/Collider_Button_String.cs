using UnityEngine;

public class Collider_Button_String : MonoBehaviour {
//Script para interactuar con un botón de enters, down y ups al seleccionar
//Program a message to send to a GameObjectSend when a GUI element is pressed
	public GameObject messageListener;
	public string messageToSend_Down;
	public string messageToSend_Up;
	public string messageToSend_Enter;
	public string messageToSend_Exit;
	public string valueToSend;
	public Material material_Up;
	public Material material_Down;

	/// <summary>
	/// Enter and down both show the pressed material, and exit and up both restore it, so sliding a
	/// finger off a button releases it visually.
	/// </summary>
	void OnTouchEnter(int p_fingerID){
		messageListener.BroadcastMessage (messageToSend_Enter, valueToSend, SendMessageOptions.DontRequireReceiver);
		this.gameObject.renderer.material = material_Down;
	}
	void OnTouchExit(int p_fingerID){
		messageListener.BroadcastMessage (messageToSend_Exit, valueToSend, SendMessageOptions.DontRequireReceiver);
		this.gameObject.renderer.material = material_Up;
	}
	/// <summary>
	/// Every event sends the same valueToSend, so the message name is what tells them apart.
	/// </summary>
	void OnTouchDown(int p_fingerID){
		messageListener.BroadcastMessage (messageToSend_Down, valueToSend, SendMessageOptions.DontRequireReceiver);
		this.gameObject.renderer.material = material_Down;
	}
	void OnTouchUp(int p_fingerID){
		messageListener.BroadcastMessage (messageToSend_Up, valueToSend, SendMessageOptions.DontRequireReceiver);
		this.gameObject.renderer.material = material_Up;
	}
}
