/*
 * Lets the player drag this object with the left mouse button and makes the orbit camera follow it
 * on click or while the right button is held. The drag keeps the object at its grab offset and
 * original screen depth, so it moves with the cursor without jumping.
 */
using UnityEngine;

public class ManualCameraScript : MonoBehaviour {
	
	TBDragOrbitAF cameraScrolling;
	Manager manager;
	LevelLogic levelLogic;
	
	// allow for camera panning
	private Vector3 screenPoint;
	private Vector3 offset;
	
	void Start() {
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		Camera mainCam = Camera.main;
		cameraScrolling = mainCam.GetComponent<TBDragOrbitAF>();
		manager = GameObject.Find("Manager").GetComponent<Manager>();
	}
	
	void LateUpdate() {
		// Calls SetTarget only when the camera is not already following this object.
		if (Input.GetMouseButton(1) && cameraScrolling.target != transform) {
			cameraScrolling.SetTarget(this.transform);
		}
	}

	void OnMouseDown() {
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Stores the gap between object and cursor so dragging does not snap the object's center
		// to the pointer.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		cameraScrolling.SetTarget(transform);
	}
	 
	void OnMouseDrag() {
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
	}
}
