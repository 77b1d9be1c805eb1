using UnityEngine;

public class ChangePosition : MonoBehaviour {
	
	public float x;
	public float y;
	public float z;

	// Use this for initialization
	void Start () {
		// Overrides the scene placement with the inspector x, y, z once at start.
		gameObject.transform.position = new Vector3(x,y,z);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
