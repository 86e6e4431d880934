/*
 * Draws a text box sized and placed as percentages of the screen, centred on positionPercent;
 * Mostrar replaces its text.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUI_Box : MonoBehaviour {
	public Vector2 sizePercent = new Vector2(10,10);
	public Vector2 positionPercent = new Vector2(50,50);
	
	private Vector2 sizePixels = new Vector2(0,0);
	private Vector2 positionPixels = new Vector2(0,0);

	public string textoBoton ="Boton";

	void OnGUI(){
		// With an 800-pixel-wide screen, 10 percent gives 80 pixels, and a position of 50 gives a
		// left edge of 400 - 40 = 360.
		sizePixels.x = sizePercent.x * Screen.width/100.0f;
		sizePixels.y = sizePercent.y * Screen.height/100.0f;
		positionPixels.x = positionPercent.x * Screen.width/100.0f - sizePixels.x/2.0f;
		positionPixels.y = positionPercent.y * Screen.height/100.0f - sizePixels.y/2.0f;
		GUI.Box (new Rect (positionPixels.x, positionPixels.y, sizePixels.x, sizePixels.y), textoBoton);
		}

	public void Mostrar(string texto){
		textoBoton = texto;

	}
}
