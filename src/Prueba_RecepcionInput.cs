/*
 * Receives button-down messages by name; the handler is empty, so nothing happens.
 */
using UnityEngine;

public class Prueba_RecepcionInput : MonoBehaviour {
	
	public Material colorUp;
	public Material colorDown;

	public void OnButtonDown( string buttonName )
	{
	}
}
