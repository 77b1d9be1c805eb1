using UnityEngine;

public class RotateUpdate: MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		// Swings between the starting rotation and 180 on X, 5 seconds each way, without end.
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(180,0,0), "time",5f, "looptype","pingPong", "easetype","linear"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
