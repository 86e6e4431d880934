using UnityEngine;

/// <summary>
/// Keeps this object behind and above its target, looking at it; the fight camera changes the
/// distance and height as the fighters move apart.
/// </summary>
public class SmoothFollow_cs : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	public void NuevaPerspectiva(float nuevaDistancia, float nuevaAltura)
	{
		distance = nuevaDistancia;
		height = nuevaAltura;
	}

	void LateUpdate()
	{
		if (!target) return;
		Vector3 atras = target.forward;
		atras.y = 0f;
		if (atras.sqrMagnitude < 0.0001f) atras = Vector3.forward;
		transform.position = target.position - atras.normalized * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
