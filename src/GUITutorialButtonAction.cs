/*
 * When ButtonClick runs with the Sprite action, it points the tutorial object's UISprite at
 * spriteName and rebuilds its UVs so the new image appears.
 */
using UnityEngine;

public enum TutorialAction {	Sprite};

public class GUITutorialButtonAction : MonoBehaviour {
	public TutorialAction buttonAction;
	public GameObject tutorialSprite;
	public string spriteName;
	
	private Manager manager;
	private LevelLogic levelLogic;

	// Use this for initialization
	void Start () {
		try{
			manager = GameObject.Find("Manager").GetComponent<Manager>();
			levelLogic = GameObject.Find ("Cannon-Controller").GetComponent<LevelLogic> ();
		}catch{}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	public void ButtonClick(){

		switch(buttonAction){
		case TutorialAction.Sprite :
			print(spriteName);
			tutorialSprite.GetComponent<UISprite>().spriteName = spriteName;
			tutorialSprite.GetComponent<UISprite>().UpdateUVs(true);
			break;
		}
	}
}
