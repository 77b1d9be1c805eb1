using UnityEngine;

public class GUIScore : MonoBehaviour {
	public Texture2D scoreBackdrop;
	public GUIText levelText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		// Centres the backdrop at half its size; integer division rounds down, e.g. a width of 301
		// is drawn 150 wide.
		GUI.DrawTexture(new Rect(Screen.width / 2 - (scoreBackdrop.width / 2) / 2, Screen.height / 2 - (scoreBackdrop.height / 2) / 2, scoreBackdrop.width / 2, scoreBackdrop.height / 2), scoreBackdrop);
		GUI.Label(new Rect(Screen.width / 2f - 50, Screen.height / 2f - 25, 100, 50), levelText.text);
	}
}
