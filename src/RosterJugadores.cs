/*
 * Holds an array of character objects set in the inspector.
 */
using UnityEngine;

public class RosterJugadores : MonoBehaviour {
	
	public GameObject[] roster;
}
