using UnityEngine;

public class Camera_OrbitHelper : MonoBehaviour {
	public int objetivoActual;
	private int objetivoAnterior;
	//CX, CY, Velocidad
	public Vector3[] referenciaRotacion = new Vector3[3] { new Vector3(3,2,.33f), new Vector3(.5f,1.5f,.33f), new Vector3(.5f,1.5f,.33f)};
	public Transform[] centros = new Transform[3];
	private bool rotar = true;
	
	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (referenciaRotacion [objetivoActual].x, referenciaRotacion [objetivoActual].y, 0);
	}//Fin de start
	
	// Update is called once per frame
	void Update () 
	{
		if(rotar == true)
		{
			// Orbits around the current centre at the rate set in the z component of its
			// reference.
			transform.RotateAround(centros[objetivoActual].position, Vector3.up, referenciaRotacion[objetivoActual].z * 360 * Time.deltaTime);

			// When the centre changes, the object jumps to that centre plus its offset before
			// continuing to orbit.
			if(objetivoActual!=objetivoAnterior)
			{
				transform.position = centros[objetivoActual].position +referenciaRotacion[objetivoActual];
			}//Fin de if(objetivoActual!=objetivoAnterior

			objetivoAnterior = objetivoActual;
		}//Checando si debe rotar
	}//Fin de Update

	public void activarRotacion(int nuevoObjetivo)
	{
		objetivoActual = nuevoObjetivo;
		rotar = true;
	}//Fin de activarRotacion(int nuevoObjetivo)

	public void desactivarRotacion()
	{
		rotar = false;
	}//Fin de desactivarRotacion()
}
