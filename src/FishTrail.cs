using UnityEngine;

/// <summary>
/// Has no behaviour of its own; the class is only declared here.
/// </summary>
public class FishTrail : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
