/*
 * Each GUI pass writes the final level score into the attached GUIText and draws the level high
 * score, high stars and earned stars as black labels from Manager state.
 */
using UnityEngine;

public class GUILevelScore : MonoBehaviour {
	private Manager manager;
	Rect guiPosition;
	// Use this for initialization
	void Start () {
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		// BeginGroup reads this rectangle in pixels, so the group sits at the top-left corner and
		// clips its labels to 100 by 100.
		guiPosition = new Rect(0.5f, 0.5f, 100, 100);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		GUI.color = Color.black;
		guiText.text = "Score:" + manager.State.PlayerLevelScoreFinal.ToString();
		GUI.BeginGroup(guiPosition);
		GUI.color = Color.black;
		GUI.Label(new Rect(0, 0, 100, 100), "HighScore:" + manager.State.LevelHighScore.ToString());
		GUI.Label(new Rect(0, 20, 100, 100), "HighStars:" + manager.State.LevelHighStars.ToString());
		GUI.Label(new Rect(0, 40, 100, 100), "Stars:" + manager.State.PlayerLevelStars.ToString());
		GUI.EndGroup();
	}
}
