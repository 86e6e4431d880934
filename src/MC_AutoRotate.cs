/*
 * Spins the object by rotation, in degrees per second per axis.
 */
using UnityEngine;

public class MC_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;
	void Update ()
	{
		transform.Rotate(rotation*Time.deltaTime);
	}
}
