/*
 * Moves the camera toward a goal position that sits at a fixed offset from the target, pulled back
 * along z by distance, then pushed so the view stays inside the level bounds. LateUpdate eases
 * toward that goal each frame, while the SetTarget overloads switch what is followed and set the
 * horizontal offset. GetGoalPosition briefly moves the camera to measure the view and then puts it
 * back, so it only computes a result.
 */
using UnityEngine;

public class CameraScrolling : MonoBehaviour {

	public Transform target;
	public float distance;
	public float springiness = 4f;
	public float YOffset;
	public float XOffset;
	public float zoomMax = 7f;
	public float zoomMin = 3f;
	private LevelLogic levelAttributes;
	/// <summary>
	/// Rect is a struct, so this is a copy taken in Awake and later changes to the level's bounds
	/// are not seen.
	/// </summary>
	private Rect levelBounds;
	private bool targetLock;
	private LevelLogic levelLogic;
	private Manager manager;
	private float _runningXOffset;

	void Awake() {
		levelAttributes = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		levelBounds = levelAttributes.bounds;
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		manager = GameObject.Find("Manager").GetComponent<Manager>();
	}
	
	/// <summary>
	/// Restores interpolation on the previous target's rigidbody before switching; with snap the
	/// camera jumps straight to the goal instead of easing there.
	/// </summary>
	public void SetTarget(Transform newTarget, bool snap) {
		if (target && target.rigidbody) {
			target.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}
		target = newTarget;
		if (snap) {
			transform.position = GetGoalPosition();
		}
	}
	
	public void SetTarget(Transform newTarget) {
		_runningXOffset = XOffset;
		SetTarget(newTarget, false);
	}
	
	public void SetTarget(Transform newTarget, float xOff) {
		_runningXOffset = xOff;
		SetTarget(newTarget, false);
	}
	
	Transform GetTarget() {
		return target;
	}
	
	void LateUpdate() {
		Vector3 goalPos = GetGoalPosition();
    	// Closes a fixed fraction of the gap each frame, e.g. deltaTime 0.02 and springiness 4
    	// move 8% of the remaining distance.
    	transform.position = Vector3.Lerp(transform.position, goalPos, Time.deltaTime * springiness);
	}
	
	Vector3 GetGoalPosition() {
		if (!target)
			return transform.position;

		float yOffsetLocal = 0f;
		float velocityLookupDistanceMultiplier = 1f;
		float velocityCameraInfluence = 0;			// Strength of velocity-induced camera lead
		Vector2 maxDistanceFromCenter = new Vector2(0, 0);	
	
		Vector3 position = target.position + new Vector3(_runningXOffset, yOffsetLocal, -distance * velocityLookupDistanceMultiplier);

		Vector3 velocity = Vector3.zero;
		if (target.rigidbody)
			velocity = target.rigidbody.velocity;

		Vector3 delta = velocity * velocityCameraInfluence;
		delta.x = Mathf.Clamp(delta.x, -maxDistanceFromCenter.x, maxDistanceFromCenter.x);
		delta.y = Mathf.Clamp(delta.y, -maxDistanceFromCenter.y, maxDistanceFromCenter.y);
		delta.z = 0;

		position += delta;

		Vector3 correction = Vector3.zero;
	
		var oldPosition = transform.position;
		// The camera must sit at the candidate position so the viewport projections below measure
		// that view.
		transform.position = position;
		var targetViewportPoint = camera.WorldToViewportPoint(target.position);	
		var rightTop = camera.ViewportToWorldPoint(new Vector3(1, 1, targetViewportPoint.z));
		// Only a negative gap is kept, e.g. xMax 10 and a right edge at 12 give -2, shifting left;
		// an edge at 8 gives 0.
		correction.x = Mathf.Min(levelBounds.xMax - rightTop.x, 0);
		correction.y = Mathf.Min(levelBounds.yMax - rightTop.y, 0);
		
		position += correction;
		// Re-projects after the first correction so the bottom-left check sees the shifted view.
		transform.position = position;
		
		var leftBottom = camera.ViewportToWorldPoint(new Vector3(0, 0, targetViewportPoint.z));
		correction.x = Mathf.Max(levelBounds.xMin - leftBottom.x, 0);
		correction.y = Mathf.Max(levelBounds.yMin - leftBottom.y, 0);
		
		position += correction;
		// Restores the real position; only LateUpdate or a snap actually moves the camera.
		transform.position = oldPosition;
		return position;
	}
			
	void Start() {
		_runningXOffset = XOffset;
	}

	void Update() {
	}
}
