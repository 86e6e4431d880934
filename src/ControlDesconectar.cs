/*
 * Ends the network session when its scene starts: it clears the master server host list,
 * unregisters this host and disconnects. When activar is raised, it shows one sheet chosen by
 * language.
 */
using UnityEngine;

public class ControlDesconectar : MonoBehaviour {


    public GameObject mainAppController;
    public GameObject[] Hojas;

    public bool victoria;
    public bool activar;

    private int idioma = 1;
	
	void Start ()
    {
        mainAppController = GameObject.FindGameObjectWithTag("AppController");

        if (!mainAppController)
        {
            Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
        }
        else
        {
            // Without a controller, the language stays 1.
            idioma = mainAppController.GetComponent<MainApp>().idiomaSeleccionado;
        }

        MasterServer.ClearHostList();
        MasterServer.UnregisterHost();

        // The argument is the timeout, in milliseconds, for notifying connected peers.
        Network.Disconnect(200);
    }

    void Update () {
        if (activar)
        {
            // Language 1 shows sheet 1 and any other shows sheet 0. activar is cleared, so this
            // runs once per raise, and sheets already shown stay active.
            if (idioma == 1)
            {
                ShowHoja(1);
            }
            else {
                ShowHoja(0);
            }
            
            activar = false;
        }
    }


    public void StopVictorias()
    {
        mainAppController.GetComponent<MainApp>().SetStop_Victorias();
    }

    public void ShowHoja(int indice)
    {
        Hojas[indice].SetActive(true);
    }

    public bool getVictoria() {
        return this.victoria;
    }

}
