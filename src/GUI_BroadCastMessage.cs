/*
 * Draws a button laid out in screen percentages and, when it is clicked, broadcasts messageToSend
 * with the integer valueToSend to messageListener and its children.
 */
using UnityEngine;
[ExecuteInEditMode]
public class GUI_BroadCastMessage : MonoBehaviour {

	//Program a message to send to a GameObjectSend when a GUI element is pressed
	public GameObject messageListener;
	public string messageToSend;
	public int valueToSend;
	public Vector2 sizePercent = new Vector2(10,10);
	public Vector2 positionPercent = new Vector2(50,50);
	
	private Vector2 sizePixels = new Vector2(0,0);
	private Vector2 positionPixels = new Vector2(0,0);
	
	public string textoBoton ="Boton";

	void OnGUI(){
		sizePixels.x = sizePercent.x * Screen.width/100.0f;
		sizePixels.y = sizePercent.y * Screen.height/100.0f;
		// Subtracting half the size centres the button on positionPercent instead of using it as
		// the corner.
		positionPixels.x = positionPercent.x * Screen.width/100.0f - sizePixels.x/2.0f;
		positionPixels.y = positionPercent.y * Screen.height/100.0f - sizePixels.y/2.0f;
		if (GUI.Button (new Rect (positionPixels.x, positionPixels.y, sizePixels.x, sizePixels.y), textoBoton)) {
			// DontRequireReceiver means nothing fails when no component handles the message.
			messageListener.BroadcastMessage(messageToSend,valueToSend, SendMessageOptions.DontRequireReceiver);
		}
	}
}
