/*
 * Plays a character's intro or ending comic. Start takes the selected character from the tagged
 * application controller, applies that comic's texture and music, starts the comic camera's path
 * and shows the first caption. As the camera passes panel triggers, ControlComicCamera broadcasts
 * NuevoPanel and FinPanel here to show the next caption or hide the caption box. When the path
 * ends, or the accept button is pressed, TerminaRecorrido reports back to the controller.
 */
using UnityEngine;

public class ControlComic : MonoBehaviour {

    /// <summary>
    /// Selects the ending set (ending texture and music, textoIntro5 and 6) instead of the intro
    /// set (textoIntro1 to 4). It is reported to the controller inverted.
    /// </summary>
    public bool isComicFinal;

    public GameObject mainAppController;
    public GameObject comic_Camera;
    public GameObject GUI_Camera;
    public GameObject GUI_Interface;
    public GameObject GUI_Text;


    public GameObject comicHolder;

    private MainApp miPrincipal;
    private PropiedadesPersonaje misPropiedadesPersonaje;

    private int miIdioma;

    private int panelCount;

    public string boton_Aceptar = "A";
    public string boton_Regresar = "B";

    private int maximoCaracteres;

	void Start () {
        mainAppController = GameObject.FindGameObjectWithTag("AppController");

        if (!mainAppController) {
            Debug.Log("No hay controlador de la Aplicacion, correr desde la escena _MainApp");
        }

        if (isComicFinal)
        {
            comicHolder.renderer.material.mainTexture = mainAppController.GetComponent<MainApp>().Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>().ending_Comic;

            panelCount = 0;
            comic_Camera.GetComponent<ControlComicCamera>().StartTravel();
            comic_Camera.GetComponent<ControlComicCamera>().GetComponent<AudioSource>().clip = mainAppController.GetComponent<MainApp>().Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>().ending_Music;
            comic_Camera.GetComponent<ControlComicCamera>().GetComponent<AudioSource>().Play();

            miPrincipal = mainAppController.GetComponent<MainApp>();
            misPropiedadesPersonaje = miPrincipal.Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>();
            // The controller counts languages from 1, while the text arrays are indexed from 0.
            miIdioma = miPrincipal.getIdioma() - 1;
            // The first caption is set here, so the first NuevoPanel call (panelCount 0) changes
            // only the counter.
            GUI_Text.GetComponent<TextMesh>().text = AdaptaTexto(misPropiedadesPersonaje.textoIntro5[miIdioma]);
        }
        else
        {

            comicHolder.renderer.material.mainTexture = mainAppController.GetComponent<MainApp>().Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>().intro_Comic;

            panelCount = 0;
            comic_Camera.GetComponent<ControlComicCamera>().StartTravel();
            comic_Camera.GetComponent<ControlComicCamera>().GetComponent<AudioSource>().clip = mainAppController.GetComponent<MainApp>().Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>().intro_Music;
            comic_Camera.GetComponent<ControlComicCamera>().GetComponent<AudioSource>().Play();

            miPrincipal = mainAppController.GetComponent<MainApp>();
            misPropiedadesPersonaje = miPrincipal.Historia_PersonajeSeleccionado.GetComponent<PropiedadesPersonaje>();
            miIdioma = miPrincipal.getIdioma() - 1;
            GUI_Text.GetComponent<TextMesh>().text = AdaptaTexto(misPropiedadesPersonaje.textoIntro1[miIdioma]);
        }
	}

    //se llama desde el controlador del comic
    public void TerminaRecorrido() {
        // Sends true after the intro comic and false after the ending one; without a receiver
        // nothing happens.
        mainAppController.SendMessage("TerminoComic", !isComicFinal, SendMessageOptions.DontRequireReceiver);
    }


    public void OnButtonDown(string boton)
    {

        // Accept skips straight to the end, just as if the camera had finished its path.
        if (boton == boton_Aceptar)
        {
            Debug.Log("<color=\"#00FF00\"> Aceptar </color> \n");
            TerminaRecorrido();
        }


        if (boton == boton_Regresar)
        {
            Debug.Log("<color=\"#FF0000\"> Regresar </color> \n");

        }




    }

    /// <summary>
    /// The caption box reappears on each trigger. panelCount counts triggers, so the caption
    /// changes on the second, third and fourth trigger for the intro, and only on the second for
    /// the ending.
    /// </summary>
    public void NuevoPanel() {
        GUI_Interface.SetActive(true);
        if (isComicFinal)
        {
            switch (panelCount)
            {
                case 1:
                    GUI_Text.GetComponent<TextMesh>().text = AdaptaTexto(misPropiedadesPersonaje.textoIntro6[miIdioma]);
                    break;

            }
        }
        else {
            switch (panelCount)
            {
                case 1:
                    GUI_Text.GetComponent<TextMesh>().text = AdaptaTexto(misPropiedadesPersonaje.textoIntro2[miIdioma]);
                    break;
                case 2:
                    GUI_Text.GetComponent<TextMesh>().text = AdaptaTexto(misPropiedadesPersonaje.textoIntro3[miIdioma]);
                    break;
                case 3:
                    GUI_Text.GetComponent<TextMesh>().text = AdaptaTexto(misPropiedadesPersonaje.textoIntro4[miIdioma]);
                    break;
            }
        }
        panelCount += 1;
    }

    public void FinPanel()
    {
        GUI_Interface.SetActive(false);
    }

    public string AdaptaTexto(string textoBase)
    {
        // Splits on single spaces, so repeated spaces give empty words that still count one
        // character each.
        string[] words = textoBase.Split(" ".ToCharArray());
        int longitud = textoBase.Length;

        // Longer texts get more characters per line and a smaller font. For example, a
        // 250-character text falls in the middle band: 70 per line at size 25.
        int medidaTexto = (longitud < 210) ? 1 : (longitud < 300) ? 2 : 3;
        switch (medidaTexto) { 
            case 1:
                maximoCaracteres = 55;
                GUI_Text.GetComponent<TextMesh>().fontSize = 28;
                break;
            case 2:
                maximoCaracteres = 70;
                GUI_Text.GetComponent<TextMesh>().fontSize = 25;
                break;
            case 3:
                maximoCaracteres = 80;
                GUI_Text.GetComponent<TextMesh>().fontSize = 20;
                break;
        }

        string resultado = string.Empty;
        int contador = 0;

        foreach (string word in words)
        {
            // Each word counts its length plus one space. For example, with 55 allowed, a count of
            // 50 plus a 6-letter word reaches 57, so that word starts a new line.
            contador = contador + word.Length + 1;
            if (contador > maximoCaracteres)
            {
                // If the very first word alone is over the limit, the result begins with a line
                // break. Every word, the last included, is followed by a space.
                resultado = resultado + "\n" + word + " ";
                // The new line already holds the word just moved down.
                contador = word.Length + 1;
            }
            else {
                resultado = resultado + word + " ";
            }
        }
        return resultado;
    }

}
