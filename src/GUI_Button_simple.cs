/*
 * Draws a button laid out in screen percentages that loads the scene with build index indexToLoad
 * when it is clicked.
 */
using UnityEngine;
[ExecuteInEditMode]
public class GUI_Button_simple : MonoBehaviour {


	//Esto es el elemento ejecutable en el caso de Aplication.Loadlevel;
	public int indexToLoad;

	public Vector2 sizePercent = new Vector2(10,10);
	public Vector2 positionPercent = new Vector2(50,50);

	private Vector2 sizePixels = new Vector2(0,0);
	private Vector2 positionPixels = new Vector2(0,0);

	public string textoBoton ="Boton";

	void OnGUI(){
		sizePixels.x = sizePercent.x * Screen.width/100.0f;
		sizePixels.y = sizePercent.y * Screen.height/100.0f;
		// Subtracting half the size centres the button on positionPercent.
		positionPixels.x = positionPercent.x * Screen.width/100.0f - sizePixels.x/2.0f;
		positionPixels.y = positionPercent.y * Screen.height/100.0f - sizePixels.y/2.0f;
		if (GUI.Button (new Rect (positionPixels.x, positionPixels.y, sizePixels.x, sizePixels.y), textoBoton)) {
			// LoadLevel replaces the current scene, so this object goes too unless it is kept
			// elsewhere.
			Application.LoadLevel(indexToLoad);
		}
	}

	


}
