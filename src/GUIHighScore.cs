using UnityEngine;

public class GUIHighScore : MonoBehaviour {
	Manager manager;
	// Use this for initialization
	void Start () {
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		// The high-score display exists only when the state says a high score was set.
		if (!manager.State.HighScore) {
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
