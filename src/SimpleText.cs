/*
 * Draws a text box at fixed pixel position and size instead of screen percentages.
 */
using UnityEngine;
[ExecuteInEditMode]
public class SimpleText : MonoBehaviour {
	public string texto;
	public Vector2 posicion;
	public Vector2 tamano;
	void OnGUI(){
		GUI.Box (new Rect (posicion.x, posicion.y, tamano.x, tamano.y),texto);
	}
}
