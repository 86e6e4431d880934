using UnityEngine;

public class ColisionCuerpo : MonoBehaviour {
	
	//Identificador de partes del cuerpo
	public enum ParteCuerpo{
		Cabeza,
		Torso
	}
	
	public GameObject listenerPlayer;
	public ParteCuerpo parteCuerpo;//Identificador de la parte del cuerpo
		
	/// <summary>
	/// A glove from the other player counts as a hit; the first argument is 1 for head and 2 for
	/// torso, the second 1 for left glove and 2 for right.
	/// </summary>
	void OnTriggerEnter(Collider golpe){

		if(golpe.CompareTag("Guantes")){

			ColisionGuantes col = golpe.gameObject.GetComponent<ColisionGuantes> (); //Dependencia

			// Recibe el evento del ataque en la parte del cuerpo {Cabeza,Torso} y el brazo que golpea
			if(col.listenerPlayer.GetInstanceID() != listenerPlayer.GetInstanceID()){//Comprueba las colisiones del oponente hacia el player
				//Un super golpe rompe la defensa
				if(col.listenerPlayer.GetComponent<Control_Player>().EnSuperGolpe()){
					listenerPlayer.GetComponent<Control_Player>().RompeDefensa();
				}
				if(parteCuerpo == ParteCuerpo.Cabeza){
					if(col.brazo == ColisionGuantes.Brazo.Izquierdo){
						listenerPlayer.GetComponent<Control_Player>().OnGolpeEnter(1, 1, golpe.transform.position, col.listenerPlayer.GetComponent<Control_Player>().fuerzaGolpe);
					} else {
						listenerPlayer.GetComponent<Control_Player>().OnGolpeEnter(1, 2, golpe.transform.position, col.listenerPlayer.GetComponent<Control_Player>().fuerzaGolpe);
					}
				} else if(col.brazo == ColisionGuantes.Brazo.Izquierdo){
					listenerPlayer.GetComponent<Control_Player>().OnGolpeEnter(2, 1, golpe.transform.position, col.listenerPlayer.GetComponent<Control_Player>().fuerzaGolpe);
				} else {
					listenerPlayer.GetComponent<Control_Player>().OnGolpeEnter(2, 2, golpe.transform.position, col.listenerPlayer.GetComponent<Control_Player>().fuerzaGolpe);
				}
			}
		}
	}
}
