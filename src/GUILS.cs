/*
 * Animates a level-select panel: Start moves it to endLocation with iTween while the spin clip
 * plays, and Update plays the expand clip once when it arrives. For the Menu action, once the
 * expand clip has finished it shows LevelLogic's score panel a single time and pauses the level if
 * it is not already paused.
 */
using UnityEngine;

public class GUILS : MonoBehaviour {
	public LSAction levelSelectAction;
	public string spinAnimationName;
	public string expandAnimationName;
	public Vector3 endLocation;
	public float expandTime;
	private bool _expanded = false;
	private bool _panelShown = false;
	private LevelLogic levelLogic;
	// Use this for initialization
	void Start () {
		if (levelSelectAction == LSAction.Menu){
			levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		
		}
		if (transform.animation.GetClip(spinAnimationName) ) {
			iTween.MoveTo(gameObject, endLocation, expandTime);
			transform.animation.Play(spinAnimationName);
		}
	}
	
    
	// Update is called once per frame
	void Update () {
		// Unity's Vector3 equality allows a tiny tolerance, so this fires once iTween has placed
		// the object at endLocation.
		if (transform.position == endLocation && !_expanded) {
			if (transform.animation.GetClip(expandAnimationName) != null) {
				_expanded = true;
				transform.animation.Play(expandAnimationName);
			}
		}
		if (levelSelectAction == LSAction.Menu) {
			// Without an expand clip _expanded never becomes true, so the panel is never shown.
			if (!transform.animation.IsPlaying(expandAnimationName) && !_panelShown && _expanded) {
				levelLogic.showScorePanel();
				_panelShown = true;
				if (!levelLogic.IsPaused()) {
					levelLogic.TogglePause();	
				}
			}
		}
	}
	
	public void CloseMenu () {
		Destroy(this.gameObject);
	}
}
