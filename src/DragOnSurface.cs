/*
 * Moves this object over colliders on the SurfaceDraggable layer while a touch that first hit it
 * is held, and keeps a shadow under it. Each frame a ray cast straight down from the object places
 * blobShadow, then the six finger slots kept by the main camera's CameraTo3D are checked for one
 * that started on this object.
 */
using UnityEngine;
public class DragOnSurface : MonoBehaviour {
	public Transform blobShadow;
	public bool dragging;
	Camera sourceCamera;
	private CameraTo3D CameraManager;
	bool[] FingerTouching = new bool[6];
	// Use this for initialization
	void Start () {
		sourceCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		CameraManager = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraTo3D> ();
	}
	void Update () {
		Ray camRay = sourceCamera.ScreenPointToRay(Input.mousePosition);
		Ray normRay = new Ray(transform.position,-transform.up);
		Debug.DrawRay(camRay.origin, camRay.direction * 30,Color.yellow);
		RaycastHit hit;
		RaycastHit SurfHit;
		// Each mask has only the bit of its named layer set, so the raycasts below see only that
		// layer.
		LayerMask Draggeables = 1 << LayerMask.NameToLayer ("SurfaceDraggable");
		LayerMask NotDraggeables = 1 << LayerMask.NameToLayer ("SurfaceNotDraggable");
		if (Physics.Raycast (normRay, out SurfHit)) {
			Debug.DrawLine(normRay.origin, SurfHit.point , Color.red);
			// The shadow sits 0.1 units above the ground under the object and turns to face it.
			blobShadow.position = SurfHit.point + new Vector3(0,.1f,0);
			blobShadow.LookAt(transform.position);
			}
		for (int i=0;i<FingerTouching.Length;i++) {
			if(CameraManager.getTouchesInfo_enabled(i) && CameraManager.getTouchesInfo_firstHit(i) && CameraManager.getTouchesInfo_firstHitObject(i).gameObject.GetInstanceID()==gameObject.GetInstanceID()) {
				//Si hay un toque con el que iniciaste un arrastre, puede ser válido.
				Ray TocadoRay = sourceCamera.ScreenPointToRay (CameraManager.getTouchesInfo_touchPosition2D (i));
				if (Physics.Raycast (TocadoRay, out hit, 1000f, Draggeables.value)) { //Chocó con alguna superperfície válida
						// If the touch ray also meets a SurfaceNotDraggable collider within 1000
						// units, the object stays put.
						if(!Physics.Raycast (TocadoRay, out SurfHit, 1000f, NotDraggeables.value)){
							// The object rests 1.25 units above the touched point, with its up
							// axis along that surface's normal.
							transform.position = hit.point + new Vector3 (0, 1.25f, 0);
							transform.rotation = Quaternion.LookRotation (hit.normal + (hit.normal * .1f) - transform.position, hit.normal);
					}
				} 
			}

			}
		}	
	void OnMouseEnter() {
	}	
	void OnMouseOver(){
	}	
	void OnMouseExit(){
		
	}
	void OnMouseDown(){
	}	
	void OnMouseUp(){
	}	
	void OnMouseDrag(){
	}
	void BeginTouch(int fingerId){
	}
}
