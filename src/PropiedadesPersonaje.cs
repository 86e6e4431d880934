/*
 * Per-character data: playable object, intro and ending comics and music, fight music, and the two
 * textures MenuSeleccionJugador shows in its carousel and large image.
 */
using UnityEngine;

public class PropiedadesPersonaje : MonoBehaviour {
	
	public GameObject PersonajeJugable;
	public Texture2D intro_Comic;
	public string[] textoIntro1 = new string[2], textoIntro2 = new string[2], textoIntro3 = new string[2],
	  		textoIntro4 = new string[2], textoIntro5 = new string[2], textoIntro6 = new string[2]; 
	public AudioClip intro_Music;
	public Texture2D ending_Comic;
	public AudioClip ending_Music;
	public AudioClip fight_Music;
	public Texture2D Seleccion_FaceFlag;
	public Texture2D Seleccion_FighterArt;
}
