/*
 * Tags a glove collider with its owning player object and arm, which ColisionCuerpo reads when
 * this glove enters a body trigger.
 */
using UnityEngine;

public class ColisionGuantes : MonoBehaviour {
	//Identificador de guantes
	public enum Brazo{
		Izquierdo,
		Derecho
	}

	public GameObject listenerPlayer;
	public Brazo brazo;

	void OnTriggerEnter(Collider cuerpo){

		if(cuerpo.CompareTag ("PuntoImpacto")){
	
			if(cuerpo.GetComponent<ColisionCuerpo>().listenerPlayer.GetInstanceID() != listenerPlayer.GetInstanceID()){
			}
		}
	}
}
