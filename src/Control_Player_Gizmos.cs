using UnityEngine;

/// <summary>
/// Holds the same ring-limit and look-at references as Control_Player, with no behaviour of its
/// own.
/// </summary>
public class Control_Player_Gizmos : MonoBehaviour {

	//  ----------  Limitadores de movimiento multifunción dentro del ring.
	public Transform p_Camera_Top_Right;
	public Transform p_Camera_Top_Left;
	public Transform p_Camera_Buttom_Right;
	public Transform p_Camera_Buttom_Left;
	public Transform t_YouLookAtMe;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
