/*
 * Uses iTween to rock this object a quarter turn about x and back, again and again.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.RotateBy(gameObject,iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));
	}
}
