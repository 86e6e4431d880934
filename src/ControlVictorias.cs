/*
 * Shows the first victory sheet at start and forwards a stop request to the application
 * controller's MainApp.
 */
using UnityEngine;

public class ControlVictorias : MonoBehaviour {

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

    public void StopVictorias() {
        mainAppController.GetComponent<MainApp>().SetStop_Victorias();
    }

    /// <summary>
    /// Only activates the sheet; sheets already shown are not hidden.
    /// </summary>
    public void ShowHoja(int indice)
    {
        Hojas[indice].SetActive(true);
    }


}
