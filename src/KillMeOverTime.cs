using UnityEngine;

public class KillMeOverTime : MonoBehaviour {
	float deathTime;
	public float life = 2;
	// Use this for initialization
	void Start () {
		// An absolute deadline is stored; with life 2 started at time 5, the object is destroyed
		// on the first frame after 7.
		deathTime = Time.time + life;
	}
	
	// Update is called once per frame
	void Update () {
		if ( Time.time > deathTime )
			Destroy(gameObject);
	}
}
