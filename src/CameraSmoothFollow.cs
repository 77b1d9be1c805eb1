using UnityEngine;

/// <summary>
/// Simple smooth camera.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {
	public Transform target;
	public float smoothTime = 0.3f;
	
	private Transform thisTransform;
	private Vector2 velocity;
	
	//initialization
	void Start()
	{
		thisTransform = transform;
	}
	
	//executed each frame
	void Update()
	{
		if(target) {
			// Copies only x and y each frame, keeping the camera's own depth.
			thisTransform.position = new Vector3(target.position.x, target.position.y, thisTransform.position.z);
		}			
	}
}
