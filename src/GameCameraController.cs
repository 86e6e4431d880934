/*
 * Turns on the assigned main camera and passes the twelve transforms given to ActivateCamera, in
 * the same order, to that camera's Camara_ControlTransiciones.ActivaCamara.
 */
using UnityEngine;

public class GameCameraController : MonoBehaviour {
		public GameObject mainCamera;

		public void ActivateCamera(	Transform pComboP1_A, Transform pComboP1_B,
									Transform pComboP2_A, Transform pComboP2_B,
									Transform tVs, 
									Transform tComboP1_A, Transform tComboP1_B,
									Transform tComboP2_A, Transform tComboP2_B, 
									Transform tOrbitRing, Transform tOrbitP1, Transform tOrbitP2) {
			mainCamera.SetActive (true);
			mainCamera.GetComponent<Camara_ControlTransiciones>().ActivaCamara (pComboP1_A, pComboP1_B, pComboP2_A, pComboP2_B, tVs, tComboP1_A, tComboP1_B, tComboP2_A, tComboP2_B, tOrbitRing, tOrbitP1, tOrbitP2);
	
		}
}
