/*
 * Shows the first credit sheet at start and hands the stop request to the application controller's
 * MainApp.
 */
using UnityEngine;

public class ControlCreditos : MonoBehaviour {


    public GameObject mainAppController;
    public GameObject[] Hojas;
	
	void Start () {
        mainAppController = GameObject.FindGameObjectWithTag("AppController");

        if (!mainAppController)
        {
            Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
        }

        ShowHoja(0);

    }

    void Update () {}


    public void StopCredits() {
        mainAppController.GetComponent<MainApp>().SetStop_Creditos();
    }

    public void ShowHoja(int indice) {

        // Only the first three sheets are hidden, so Hojas needs at least three entries, and any
        // later sheet stays as it was.
        for (int a = 0; a < 3; a++)
        {
            Hojas[a].SetActive(false);
        }
        Hojas[indice].SetActive(true);
    }
}
