/*
 * Moves the comic camera along cameraPath with iTween at constant speed over duracionRecorrido
 * seconds. It reports to comicListener by broadcast: NuevoPanel and FinPanel as it enters and
 * leaves trigger zones, and TerminaRecorrido when the path is done.
 */
using UnityEngine;

public class ControlComicCamera : MonoBehaviour {


    public Transform[] cameraPath;
    public GameObject comicListener;

    public float duracionRecorrido;

    void Start ()
    {

    }

    void Update () {

    }


    public void StartTravel() {
        // onComplete targets this object, so iTween calls the private TravelCompleted here when
        // the path ends.
        iTween.MoveTo(this.gameObject, iTween.Hash("path", cameraPath, "time", duracionRecorrido, "easetype", iTween.EaseType.linear, "onComplete", "TravelCompleted", "onCompletetarget", this.gameObject));
    }

    public void StopTravel() {
        iTween.Stop(this.gameObject);
    }

    private void TravelCompleted() {


        comicListener.BroadcastMessage("TerminaRecorrido", SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerEnter(Collider zonaColision)
    {
        comicListener.BroadcastMessage("NuevoPanel", SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerExit(Collider zonaColision)
    {
        comicListener.BroadcastMessage("FinPanel", SendMessageOptions.DontRequireReceiver);
    }


}
