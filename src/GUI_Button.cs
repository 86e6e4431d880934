using UnityEngine;

public class GUI_Button : MonoBehaviour {

	// A texture to replace with the object's material's main texture
	public Texture2D buttonUp;
	public Texture2D buttonDown;

	// A listener to whom events will be broadcasted RECOMENDADO QUE SEA ASIGNADO EN EL CÓDIGO NO EN EL INSPECTOR
	public GameObject listener;
	
	public string listener_Tag = "comboSystem"; //Vacío = no intentar auto-asignarlo
	
	public string buttonName;
	
	bool isTouched;
	bool isDown;
	
	// Use this for initialization
	void Start () {
		if(listener_Tag != string.Empty)
		{
			listener = GameObject.FindGameObjectWithTag(listener_Tag);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Recomputed each frame: any touch over the button this frame keeps it pressed.
		isTouched = false;
		if (Input.touchCount > 0)
		{
	        foreach (Touch touch in Input.touches)
	        {
				if (touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position)) 
				{
					// Sent if the finger is over the button when it lifts; a finger that slides
					// off first, or a cancelled touch, gets its SetButtonUp below instead.
					listener.BroadcastMessage("SetButtonUp", buttonName, SendMessageOptions.DontRequireReceiver);
					isDown = false;
				}
				
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position)) 
				{
					listener.BroadcastMessage("SetButtonDown", buttonName, SendMessageOptions.DontRequireReceiver);
					isTouched = true;
				}
				
				// A finger sliding onto the button without Began sends SetButtonDown first, then
				// SetButton once isDown is set from the previous frame.
				if((touch.phase ==  TouchPhase.Moved || touch.phase ==  TouchPhase.Stationary))
				{
					if (guiTexture.HitTest(touch.position)) 
					{
						if(isDown)
						{
						listener.BroadcastMessage("SetButton", buttonName, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
						listener.BroadcastMessage("SetButtonDown", buttonName, SendMessageOptions.DontRequireReceiver);
						}
						isTouched = true;
					}
				}
				
			}
		}
		
		// isDown carries this frame's result into the next frame's Moved/Stationary check.
		if (isTouched)
		{
			guiTexture.texture = buttonDown;
			isDown = true;
		}
		else
		{
			if(isDown)
			{
				listener.BroadcastMessage("SetButtonUp", buttonName, SendMessageOptions.DontRequireReceiver);
			}
			guiTexture.texture = buttonUp;
			isDown = false;
		}
	}
}
