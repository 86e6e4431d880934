using UnityEngine;

public class MenuAnimaSubElementos : MonoBehaviour {
	
	public GameObject elem1, elem2, elem3, elem4;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// All four elements need an Animation component, and each plays its default clip.
	/// </summary>
	public void Animar(){
		elem1.animation.Play();
		elem2.animation.Play();
		elem3.animation.Play();
		elem4.animation.Play();
	}
}
