/*
 * Draws a combo count of up to two digits, using one object per digit, and plays an appear
 * animation chosen by side.
 */
using UnityEngine;

public class HitComboDisplay : MonoBehaviour {
	public GameObject[] num_0X;
	public GameObject[] num_X0;
	public AnimationClip ani_appearNeutral;
	public AnimationClip ani_appearP1;
	public AnimationClip ani_appearP2;

	public void ResetNumbers () {
		for (int i = 0; i < 10; i++) {
			num_0X[i].SetActive(false);
			num_X0[i].SetActive(false);
		}
	}

	public void SetNumber (int valor) {

		// 12 gives tens 1 and units 2; a zero tens digit stays hidden, so 7 shows a single digit.
		int decenas = Mathf.FloorToInt(valor/10);
		int unidades = valor - (decenas*10);
		
		if (decenas > 0) {
			num_X0[decenas].SetActive(true);
		}
		num_0X[unidades].SetActive(true);
	}

	public void Esconder () {
		gameObject.SetActive(false);
	}
	
	public void HitCombo (int valor, int tipo) {
		gameObject.SetActive(true);
		// Clears earlier digits before showing the new ones.
		ResetNumbers();
		SetNumber(valor);

		switch(tipo){
		case 0:
			animation.Play(ani_appearNeutral.name);
			break;
		case 1:
			animation.Play(ani_appearP1.name);
			break;
		case 2:
			animation.Play(ani_appearP2.name);
			break;
		}
	}
}
