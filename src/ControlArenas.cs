/*
 * Spawns one arena prefab at arenaSpawnPoint, either picked at random or chosen by index, and
 * keeps it in arenaCreada so the next spawn or EliminarEscenario can destroy it.
 */
using UnityEngine;

public class ControlArenas : MonoBehaviour {
	public GameObject[] arenas;
	public GameObject arenaCreada;
	public Transform arenaSpawnPoint;

	public Transform centroArena;
	public Transform spawnPointPlayer1;
	public Transform spawnPointPlayer2;
	public Transform spawnCornerPointPlayer1;
	public Transform spawnCornerPointPlayer2;
	public Transform limiteInferiorDerecho;
	public Transform limiteSuperiorIzquierdo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so with 4 arenas it returns 0 to 3.
	/// </summary>
	public int ElegirEscenarioRandom()
	{
		return Random.Range (0, arenas.Length);
	}
	
	public void InstanciarEscenario()
	{
		if(arenaCreada != null)
			Destroy (arenaCreada);

		arenaCreada = (GameObject)Instantiate (arenas [ElegirEscenarioRandom ()], arenaSpawnPoint.position, Quaternion.identity);

		// Parenting under arenaSpawnPoint makes the arena follow that transform.
		arenaCreada.transform.parent = arenaSpawnPoint;
	}

	public void InstanciarEscenario(int escenario)
	{
		if(arenaCreada != null)
			Destroy (arenaCreada);

		// escenario must be a valid index into arenas.
		arenaCreada = (GameObject)Instantiate (arenas [escenario], arenaSpawnPoint.position, Quaternion.identity);
		
		arenaCreada.transform.parent = arenaSpawnPoint;
	}

	public void EliminarEscenario(){
		Destroy (arenaCreada);
	}
}
