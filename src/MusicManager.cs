/*
 * Switches one AudioSource between menu music and per-character fight tracks, remembering the
 * loaded clip in clipActual.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	public AudioClip musicaMenu;
	public AudioClip clipActual;
	public AudioClip[] musicaJugador = new AudioClip[10];
	
	// Use this for initialization
	void Start () {
		clipActual = audio.clip;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayMenu(){			
		// Restarts only when another clip is loaded; a stopped menu clip just resumes below.
		if (clipActual != musicaMenu){
			audio.Stop();
			audio.clip = clipActual = musicaMenu;
			audio.Play();
		}
		if (!audio.isPlaying){
			audio.Play();
		}
	}
	
	public void StopAudio(){
		audio.Stop();
	}
	
	public void PlayFighterBG(int numeroJugador){
		audio.Stop();
		audio.clip = clipActual = musicaJugador[numeroJugador];
		audio.Play();
	}
		
}
