/*
 * Drags an object with a touch that began on it, keeping it at the same depth from the camera.
 * When the touch begins, the object under it and the offset between the object and the touch's
 * point on a camera-facing plane are stored. Later phases project the touch onto a new plane
 * through the object and add that offset back, so the grabbed point stays under the finger.
 */
using UnityEngine;

public class DragRelativeToCameraTouch : MonoBehaviour {

	public bool dragging;
	public Camera sourceCamera;
	private CameraTo3D CameraManager;
	private bool tieneRigidBody;

	Plane PlanoDesplazamiento;
	private Transform currTarget;
	private Vector3 clickOffSet;
	private float hitDistance;
	private Ray dragRay;
	private RaycastHit draggingRayInfo;
	private bool[] FingerTouching = new bool[6];

	void Start () {
				if (gameObject.GetComponent<Rigidbody> ()) {
						tieneRigidBody = true;
				}
				if (!sourceCamera) {
						sourceCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
				}
				CameraManager = sourceCamera.GetComponent<CameraTo3D> ();
	}
	void Update () {
		for (int i=0;i<FingerTouching.Length;i++) {
			if (tieneRigidBody){
				// While the mouse is held on this collider the body is kinematic, so physics does
				// not push against the drag.
				collider.rigidbody.isKinematic = dragging;
			}
			if(CameraManager.getTouchesInfo_enabled(i) && CameraManager.getTouchesInfo_firstHit(i) && CameraManager.getTouchesInfo_firstHitObject(i).gameObject.GetInstanceID()==gameObject.GetInstanceID()){
				dragRay = sourceCamera.ScreenPointToRay(CameraManager.getTouchesInfo_touchPosition2D(i));
				
				if(CameraManager.getTouchesInfo_touchPhase(i)==TouchPhase.Began){
					Physics.Raycast(dragRay, out draggingRayInfo);
					currTarget = draggingRayInfo.transform;
					// The plane faces along the camera's forward axis, so points on it keep the
					// object's depth.
					PlanoDesplazamiento = new Plane(sourceCamera.transform.forward, currTarget.position);
					
					PlanoDesplazamiento.Raycast(dragRay, out hitDistance);
					clickOffSet = currTarget.position - dragRay.GetPoint(hitDistance);
				}
				else{
					// This needs currTarget, which is set only by a Began phase.
					PlanoDesplazamiento = new Plane(sourceCamera.transform.forward, currTarget.position);
					PlanoDesplazamiento.Raycast(dragRay, out hitDistance);
					currTarget.position = dragRay.GetPoint(hitDistance)+clickOffSet;
				}
			}
		}
	

	}
	void OnMouseDown(){
		dragging = true;
	}
	void OnMouseUp(){
		dragging = false;
	}
	void BeginTouch(int fingerId){
	}
}
