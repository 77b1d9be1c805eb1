using UnityEngine;


// For Tutorial Script that shows at the top of the screen in levels
public class GUITutorial : MonoBehaviour {

	private Manager manager;
	private LevelLogic levelLogic;

	public bool disableWhenCompleted = true;
	// Use this for initialization
	void Start () {
		levelLogic = GameObject.Find ("Cannon-Controller").GetComponent<LevelLogic> ();
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		// Tutorial removes itself once the level is saved as completed, if disableWhenCompleted is
		// set.
		if(manager.Save.GetLevel(levelLogic.levelID).Completed && disableWhenCompleted){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
