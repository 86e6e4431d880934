/*
 * Loads a list of scenes additively, one per frame, after StartLoading, then broadcasts FinishLoad
 * with LoaderID to Listener once; it draws nothing.
 */
using UnityEngine;

public class LoaderScript_Simple : MonoBehaviour {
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
			if (loading){
				updateLoaderBar();
				// With N levels, frames 1 to N each load one, frame N+1 clears loading, and frame
				// N+2 sends FinishLoad.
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
	public void StartLoading(){
		levelToLoadIndex = 0;
		Enabled = true;
		loadProgress = 0;
		loading = true;
		// Set at start so the message is sent exactly once, after all levels are requested.
		justFinished = true;
	}
	public void Release() {
		Enabled = false;
	}
	void updateLoaderBar() {
		if (levelToLoadIndex != 0) {
		}
	}
}
