/*
 * Types the credits text into a UILabel one character at a time, spaced by updateSpeed seconds of
 * real time, playing typingClick for each character. At a newline it plays newLineSound and moves
 * the object up by lineBreakSize. Timing uses realtimeSinceStartup, and Start sets timeScale back
 * to 1.
 */
using UnityEngine;

public class GUICredits : MonoBehaviour {
    public float updateSpeed = 0.25f;
    public float lineBreakSize = 1.0f;
    public string credits;
    public AudioClip typingClick;
    public AudioClip newLineSound;
    private string _currString;
    private int _cnt = 0;
    private float _lastUpdate;
    private Manager manager;
	// Use this for initialization
	void Start () {
        _lastUpdate = Time.realtimeSinceStartup;
        Time.timeScale = 1.0f;
        manager = GameObject.Find("Manager").GetComponent<Manager>();
	}
	
	// Update is called once per frame
	void Update () {
		// Stops once every character of credits is shown.
		if (Time.realtimeSinceStartup - _lastUpdate > updateSpeed && _cnt < credits.Length) {
			// Matches a newline of either one or two characters, as Environment.NewLine can be;
			// Mathf.Min keeps the two-character Substring inside the string at its last character.
			if (credits.Substring(_cnt, Mathf.Min(2, credits.Length - _cnt)) == System.Environment.NewLine | credits.Substring(_cnt,1) == System.Environment.NewLine) {
				if (newLineSound) {
					manager.Audio.Play(transform.position, newLineSound);					
				}
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + lineBreakSize, gameObject.transform.position.z);
			}
			_lastUpdate = Time.realtimeSinceStartup;
			if (typingClick) {
				manager.Audio.Play(transform.position, typingClick);	
			}
			// Shows the first _cnt + 1 characters, so when _cnt is 4 the label holds five.
			gameObject.GetComponent<UILabel>().text = credits.Substring(0, _cnt + 1);
			_cnt++ ;
		}
	}
	void onGUI() {
	}
}
