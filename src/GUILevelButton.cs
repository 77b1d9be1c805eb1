/*
 * Holds the scene name that GUIButtonAction.LoadLevel loads for this button, and turns the button
 * to 30 degrees about Y in 0.2 seconds on mouse enter, then back to 0 on exit.
 */
using UnityEngine;

public class GUILevelButton : MonoBehaviour {
	public string levelName;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown () {
		
	}
	
	void OnTap () {
		print ("We're here tapping");
		OnClick();
	}
	
	void OnClick() {
	
	}
	
	void OnMouseEnter() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 30f, 0f), "time", 0.2f, "looptype", "none", "easetype", "linear"));	
	}
	
	void OnMouseExit() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.2f, "looptype", "none", "easetype", "linear"));
	}
}
