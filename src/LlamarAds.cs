using UnityEngine;

public class LlamarAds : MonoBehaviour {

	public WindowsScript windowsScript;						//Recibe la informacion desde el otro script
	private string ID_Flynet="YOUR_FLYNET_ID";				//Esta es la Id para el banner

	//Fuera de esta funcion, puede acceder a los metodos de Admob para esconder y visualizar los ads.
	void Start(){
		// Creates a 320x50 banner at the top center when the object starts.
		AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.phone320x50, AdMobAdPlacement.TopCenter);
	}
}
