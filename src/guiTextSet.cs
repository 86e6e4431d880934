using UnityEngine;

public class guiTextSet : MonoBehaviour {

	public GameObject mainAppController;
	private int victorias;
	// Use this for initialization
	void Awake () {
		mainAppController = GameObject.FindGameObjectWithTag("AppController");
		// Read once in Awake; later changes to victorias are not shown.
		victorias = mainAppController.GetComponent<MainApp>().GetVictorias();	
	}
	// Update is called once per frame
	void Update () {
		// Padded with spaces on both sides of the number.
		guiText.text = " " + (victorias) + " ";
	}
}
