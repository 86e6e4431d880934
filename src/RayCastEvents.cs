/*
 * Gives mouse feedback: the child shifts up 2 units while hovered and right 2 units while pressed,
 * and this object changes material while dragged.
 */
using UnityEngine;

public class RayCastEvents : MonoBehaviour {
	public Transform Child;
	public Material[] materiales = new Material[3];
	void OnMouseDown() {
	//Mover 
		Child.Translate(2, 0, 0,Space.World);
	}
	void OnMouseDrag() {
		renderer.material = materiales[1];
	}
	void OnMouseUp() {
		renderer.material = materiales[0];
		// Undoes the shift made in OnMouseDown, so the two calls must stay paired.
		Child.Translate(-2, 0, 0,Space.World);
	}
	void OnMouseEnter() {
		Child.Translate(0, 2, 0,Space.World);
	}
	void OnMouseExit() {
		Child.Translate(0, -2, 0,Space.World);
	}
}
