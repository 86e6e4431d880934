/*
 * Static language menu labels, Spanish listed first, then English.
 */
using UnityEngine;

public class Textos : MonoBehaviour {
	public static string[] Menu_Idiomas = {
		"Español",
		"Ingles"
	};
	
}
