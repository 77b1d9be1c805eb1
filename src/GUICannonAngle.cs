using UnityEngine;

public class GUICannonAngle : MonoBehaviour {
	public Transform cannon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The X angle is shown as 360 minus its value, rounded; for example, 350 is displayed as
		// 10.
		guiText.text = Mathf.Round(360 - cannon.eulerAngles.x).ToString();		
	}
}
