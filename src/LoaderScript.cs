/*
 * Loads a list of scenes additively, one per frame, while a GUITexture shows progress frames, then
 * tells Listener once with FinishLoad and LoaderID. StartLoading must be called to begin, and
 * Release hides the bar and disables this component.
 */
using UnityEngine;


public class LoaderScript : MonoBehaviour {
	public float EscalaDeseada = 10.0f;
	private float Escala;
	private float AreaDisponible;
	private float AreaMinima;
	private float AreaMaxima;
	
	/// <summary>
	/// Eleven frames: with ten levels, frame 0 is shown at start and frames 1 to 10 as levels load.
	/// </summary>
	public Texture2D[] LoaderFrames = new Texture2D[11];
	public int[] levelsToLoad = new int[10];

	private bool loading;
	public int LoaderID;
	public GameObject Listener;
	private float loadProgress;
	private int levelToLoadIndex;
	private bool justFinished;
	private bool Enabled;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Enabled){
		Debug.Log ("Loader Enabled");
		if (loading){
			Debug.Log ("Loader Loading");
			updateLoaderBar();
			// With N levels, frames 1 to N each load one, frame N+1 clears loading, and frame N+2
			// sends FinishLoad.
			if (levelToLoadIndex < levelsToLoad.Length) {
				Application.LoadLevelAdditive (levelsToLoad [levelToLoadIndex]);
				levelToLoadIndex++;
			} 
			else {
				loading=false;
			}
		}
		else if (justFinished) {
			Listener.BroadcastMessage("FinishLoad", LoaderID, SendMessageOptions.DontRequireReceiver);
			justFinished = false;

		}
		}
	}
	
	void OnGUI(){
		// EscalaDeseada is a percentage of screen width; 10 on an 800-pixel screen gives an
		// 80-pixel square centred on the screen.
		Escala = EscalaDeseada * Screen.width / 100;
		guiTexture.pixelInset = new Rect((Screen.width/2-Escala/2), (Screen.height/2-Escala/2),Escala,Escala);
	}
	public void StartLoading(){
		Debug.Log("------------ StartLoading() Loader ID: " + LoaderID);
		levelToLoadIndex = 0;
		Enabled = true;
		loadProgress = 0;
		gameObject.guiTexture.texture =LoaderFrames[0];
		loading = true;
		// Set now so FinishLoad goes out only once, after loading turns false.
		justFinished = true;
	}
	public void Release() {
		Enabled = false;
		gameObject.guiTexture.enabled = false;
		gameObject.GetComponent<LoaderScript>().enabled = false;
	}
	void updateLoaderBar() {
		if (levelToLoadIndex != 0) {
			Debug.Log ("-------------- Loader ID: " + LoaderID + " Level: " + levelsToLoad [levelToLoadIndex - 1] + " --------------------");
			// Integer division maps levels done to a frame; with 5 levels, index 3 gives frame 30
			// / 5 = 6.
			gameObject.guiTexture.texture = LoaderFrames [(levelToLoadIndex) * 10 / levelsToLoad.Length];
		}
	}
}
