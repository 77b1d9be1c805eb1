using UnityEngine;

public class CatComponent : MonoBehaviour {

	private LevelLogic levelLogic;
	private Manager manager;
	// Use this for initialization
	void Start () {
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		manager = GameObject.Find("Manager").GetComponent<Manager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Counts toward the level's kill total whenever this object is destroyed, scene unload
	/// included.
	/// </summary>
	void OnDestroy() {
		++levelLogic._catsKilled;
	}
}
